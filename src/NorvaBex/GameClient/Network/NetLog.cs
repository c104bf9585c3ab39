namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Kinds of NetLogMsg.
    /// </summary>
    public class NetLog
    {
        public enum Type
        {
            Log = 0,
            Error = 1,
            Warning = 2,
        }
    }
}
