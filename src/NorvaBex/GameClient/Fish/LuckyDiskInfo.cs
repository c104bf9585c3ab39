namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// One entry of a seat's lucky disk queue: the score shown, the description index (desType)
    /// and the crit mark.
    /// </summary>
    public class LuckyDiskInfo
    {
        public long score;
        public int desType;
        public bool isBaoji;

        public LuckyDiskInfo(long score, int desType, bool isBaoji = false)
        {
            this.score = score;
            this.desType = desType;
            this.isBaoji = isBaoji;
        }
    }
}
