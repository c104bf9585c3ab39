namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Custom message ids (CustomMsg.Msgid) of the fish skill cannon.
    /// </summary>
    public enum MSGhead
    {
        SkillInit = 95,
        SkillCommit = 96,
    }
}
