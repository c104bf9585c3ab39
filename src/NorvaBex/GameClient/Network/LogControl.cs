namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Switches for the network log: one per kind of output.
    /// </summary>
    [System.Serializable]
    public class LogControl
    {
        // Connection steps.
        public bool Debug;
        // Every message sent.
        public bool Send;
        // Every read and decoded frame.
        public bool Recv;
        // Login steps.
        public bool Basic;
        // Message contents.
        public bool Verbose;
    }
}
