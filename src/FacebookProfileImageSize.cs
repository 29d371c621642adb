/// <summary>
/// Facebook profile picture sizes, numbered from 0 in declared order.
/// </summary>
public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square
}
