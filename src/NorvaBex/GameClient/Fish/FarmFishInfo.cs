/*
 * Holds public fields with no behaviour: an owner id and name, a fish name, type and id, value,
 * cost and cost type, put time, duration, catch counts, size and a reward flag.
 */
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
	public class FarmFishInfo 
	{
        public int fishValue;
        public int costType;
        public int Cost;
        public string masterId;
        public string masterName;
        public string fishName;
        public int fishType;
        public int fishId;
        public long fishPutTime;
        public long fishDuration;
        public int fishAllTimes;
        public int fishCatchTimes;
        public int fishSize;
        public bool canGetReward;
    }
}
