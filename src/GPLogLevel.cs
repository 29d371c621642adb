/// <summary>
/// Log levels from verbose 0, the most detail, up to error 3.
/// </summary>
public enum GPLogLevel {
    VERBOSE = 0,
    INFO,
    WARNING,
    ERROR
}
