namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// State of NetManager's connection.
    /// </summary>
    public enum NetStatus
    {
        None,
        Connecting,
        ConnectSuccess,
        DisConnect,
    }
}
