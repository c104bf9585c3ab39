namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Colours log lines with Unity's rich-text tags.
    /// </summary>
    public static class LogHelper
    {
        public static string Orange(string format, params object[] args)
        {
            return "<color=orange>" + string.Format(format, args) + "</color>";
        }
    }
}
