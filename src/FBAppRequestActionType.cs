/// <summary>
/// Kinds of Facebook app request, with Undefined last at 3.
/// </summary>
public enum FBAppRequestActionType
{
    Send = 0,
    AskFor = 1,
    Turn = 2,
    Undefined = 3
}
