namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Custom message ids (CustomMsg.Msgid) of the fish skill cannon; BaseFunctionCannon sends the
    /// same messages with the literals 95 and 96.
    /// </summary>
    public enum MSGhead
    {
        SkillInit = 95,
        SkillCommit = 96,
    }
}
