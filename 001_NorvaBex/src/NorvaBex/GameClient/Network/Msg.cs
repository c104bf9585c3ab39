namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Message ids NetCtrl sends; its login is the gate's login message.
    /// </summary>
    public enum Msg
    {
        Login = (int)InnerMsgDef.MT_LOGIN,
    }
}
