/// <summary>
/// State of a Facebook app request: pending 0 or deleted 1.
/// </summary>
public enum FBAppRequestState
{
    Pending = 0,
    Deleted = 1
}
