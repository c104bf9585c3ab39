/*
 * Plain data types describing fish and the paths, formations and groups they follow. FishInfo is
 * built in code through its constructor. The path, formation and group classes are marked
 * serializable and nest into one another. Path and group tables map string keys to entries holding
 * PointInfo arrays, and each formation entry holds an array of sub-entries that carry their own
 * PointInfo arrays.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    public class FishInfo
    {
        public string name;
        public FishType contactFishType;
        public int groupIndex;
        public int belongType;
        public int sortLayer;
        public int rate;
        Vector2 scale;
        public Vector2 limit;
        public float speed;
        public string attackAudio;
        public string dieAudio;
        public string comePrefab;
        public float outScreenOffset;
        public string[] speakInfo;

        /// <summary>
        /// Every field except scale is copied from the arguments. The last five parameters are
        /// optional, so a caller that omits them gets empty audio and prefab strings, a zero offset
        /// and a null speakInfo, which any reader of speakInfo has to allow for.
        /// </summary>
        public FishInfo(string name, FishType contactFishType, int groupIndex, int belongType, int sortLayer, int rate, Vector2 limit, float speed, string attackAudio = "", string dieAudio = "", string comePrefab = "", float outScreenOffset = 0, string[] speak = null)
        {
            this.name = name;
            this.contactFishType = contactFishType;
            this.groupIndex = groupIndex;
            this.belongType = belongType;
            this.sortLayer = sortLayer;
            this.rate = rate;
            this.limit = limit;
            this.speed = speed;
            this.attackAudio = attackAudio;
            this.dieAudio = dieAudio;
            this.comePrefab = comePrefab;
            this.outScreenOffset = outScreenOffset;
            this.speakInfo = speak;
        }
    }

    [System.Serializable]
    public class PathPointInfo
    {
        public string file;
        public string description;
        public string createDate;
        public string modeXYZ;
        public int count;
        /// <summary>
        /// Entries are found by string key; count is a separate field, and nothing here keeps it
        /// equal to the dictionary's size.
        /// </summary>
        public Dictionary<string, PathPointData> data;
    }
    [System.Serializable]
    public class PathPointData
    {
        public string name;
        public int count;
        public float length;
        public float rotationZ;
        public PointInfo[] points;
    }
    [System.Serializable]
    public class PointInfo
    {
        public int type;
        public float[] point;
        /// <summary>
        /// A jagged array, so each inner array may have a different length from the others and from
        /// point.
        /// </summary>
        public float[][] control;
    }
    [System.Serializable]
    public class PathFormationInfo
    {
        public string file;
        public string description;
        public string createData;
        public int count;
        public PathFormationData[] data;
    }

    [System.Serializable]
    public class PathFormationData
    {
        public string id;
        public string description;
        public int[] randomList;
        public int fishCount;
        public int[] combines;
        public float totalTime;
        public int subCount;
        /// <summary>
        /// subCount and fishCount are stored apart from subs and the fishes arrays, and this type
        /// does not check that they agree.
        /// </summary>
        public PathFormationSub[] subs;
    }

    [System.Serializable]
    public class PathFormationSub
    {
        public float delay;
        public int fishCount;
        public float interval;
        public int[] fishes;
        public float lifetime;
        public float moveSpeed;
        public float moveStartDelay;
        public string description;
        public float rotationZ;
        public PointInfo[] points;
        public int pastFishCount;
    }

    [System.Serializable]
    public class GroupInfo
    {
        public Dictionary<string, GroupData> data;
    }
   
    [System.Serializable]    
    public class GroupData
    {
        public int index;
        public int count;
        public PointInfo[] points;
    }
}
