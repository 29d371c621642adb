/// <summary>
/// Game-services connection states, from unconfigured 0 to connected 3.
/// </summary>
public enum GPConnectionState {
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}
