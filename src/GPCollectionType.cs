/// <summary>
/// Score collection scope: global 0 or friends only 1.
/// </summary>
public enum GPCollectionType {
    GLOBAL = 0,
    FRIENDS
}
