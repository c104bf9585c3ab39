namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// A log line from a network thread, queued as MT_NETLOG and printed on the main thread.
    /// </summary>
    public class NetLogMsg
    {
        // A NetLog.Type value; 0 is a plain log line.
        public int type;
        public string msg;
    }
}
