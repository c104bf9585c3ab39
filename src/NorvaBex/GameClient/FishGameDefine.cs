namespace NorvaBex.GameClient
{
    /// <summary>
    /// Fish game constants.
    /// </summary>
    public class FishGameDefine
    {
        /// <summary>
        /// Desk kinds, as the desk object's "Type" property holds them.
        /// </summary>
        public enum TableType
        {
            TABLE_SNAILRACE = 6,
        }
    }
}
