namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Kinds of start-up and login notices; the name is what is reported.
    /// </summary>
    public enum NotifyType
    {
        APP_START,
        APP_LOGIN_START,
    }
}
