/*
 * Loads the gun mall JSON config once, on the first Get. It then builds two lookups between skin
 * id and gun index, where the index is the entry's position in the config array.
 */
using System.Collections.Generic;
using JsonFx.Json;
using NorvaBex.GameClient;
using UnityEngine;

public class GunInfo
{
    public GunMall[] gunMall;
}

public class GunMall
{
    // 皮肤id，索引等价于炮台id
    public int skinId;
    // 所需vip等级
    public int vip;
    // 炮台的水平位置
    public float posX;
    // 炮管长度
    public float distance;
    // 炮管倾斜角度
    public float angle;
}

public class SkinIndexMgr
{
    private static SkinIndexMgr instance;
    /// <summary>
    /// Filled in the constructor. Calling the Get methods again rewrites the same entries.
    /// </summary>
    public Dictionary<int, int> GunIndexBySkinId = new Dictionary<int, int>();
    public Dictionary<int, int> SkinIdByGunIndex = new Dictionary<int, int>();
    public GunMall[] gunMall;

    public static SkinIndexMgr Get()
    {
        // Created lazily. The constructor loads the config and fills both dictionaries, so the
        // first Get does the asset load.
        if (instance == null) instance = new SkinIndexMgr();

        return instance;
    }

    public SkinIndexMgr()
    {
        InitGunMallConfig();
        GetIndexByPiFuId();
        GetPiFuIdIndexByIndex();
    }

    public void InitGunMallConfig()
    {
        var configAsset = Context.Game.Loader.LoadAsset("Assets/VelroLor/Datas/GunMallConfig.json", typeof(TextAsset), false) as TextAsset;

        var gunInfo = JsonReader.Deserialize<GunInfo>(configAsset.text);

        gunMall = gunInfo.gunMall;
    }

    public Dictionary<int, int> GetIndexByPiFuId()
    {
        for (var i = 0; i < gunMall.Length; i++)
        {
            // If two entries share a skinId, the later index wins.
            GunIndexBySkinId[gunMall[i].skinId] = i;
        }
        return GunIndexBySkinId;
    }

    public Dictionary<int, int> GetPiFuIdIndexByIndex()
    {
        for (var i = 0; i < gunMall.Length; i++)
        {
            // Keys run from 0 to gunMall.Length - 1.
            SkinIdByGunIndex[i] = gunMall[i].skinId;
        }
        return SkinIdByGunIndex;
    }
}
