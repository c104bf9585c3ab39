namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Message ids of the client/server framing (16 bits on the wire). The entry server's gate
    /// request is the raw id 17. The ids from 1000 on never go on the wire: NetManager queues them
    /// for itself. NETOBJTYPE_DESK is a LoadObject.Type and MSG_SERVERTIME a RequestMsg.Msgid.
    /// </summary>
    public enum InnerMsgDef
    {
        MT_LOGIN = 1,
        MT_RECONNECTGATE = 2,
        MT_HEARTBEAT = 3,
        MT_CLIENTKEY = 4,
        MT_CUSTOM = 5,
        MT_Request = 6,
        MT_RESPONSE = 7,
        MT_RESPONSE_IP = 18,

        MT_LOADOBJECT = 20,
        MT_DELETEOBJECT = 21,
        MT_SYNCPROPERTY = 22,
        MT_ADDVIEWPORT = 23,
        MT_REMOVEVIEWPORT = 24,
        MT_LOADVPITEM = 25,
        MT_REMOVEVPITEM = 26,
        MT_SYNCVPITEMPRO = 27,

        MT_REC_ADDROW = 30,
        MT_REC_DELROW = 31,
        MT_REC_SETVAL = 32,
        MT_REC_CLEARREC = 33,
        MT_REC_SETVALMORE = 34,

        MT_NETEX = 1001,
        MT_CONNECT_RESULT = 1002,
        MT_NETLOG = 1003,

        NETOBJTYPE_DESK = 2,
        MSG_SERVERTIME = 1,
    }
}
