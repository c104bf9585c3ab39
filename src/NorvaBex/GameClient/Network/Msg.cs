namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Message ids NetCtrl sends through NetManager.SendInnerMsg; the login is the gate's MT_LOGIN.
    /// </summary>
    public enum Msg
    {
        Login = InnerMsgDef.MT_LOGIN,
    }
}
