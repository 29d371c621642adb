/// <summary>
/// Outcome codes for an in-app purchase resolution; 0 means success.
/// </summary>
public enum GADInAppResolution {
    RESOLUTION_SUCCESS     = 0,
    RESOLUTION_FAILURE     = 1,
    RESOLUTION_INVALID_PRODUCT = 2,
    RESOLUTION_CANCELLED       = 3
}
