/*
 * Fires, tracks and recycles bullets for four seats. LaunchBullet builds the velocity, takes a
 * bullet from the "Bullet" pool through SpawnBullet and records it in bulletMapByPlayer; for the
 * local seat it also sends a Fire message. BulletBehaviour calls Despawn on impact to return the
 * bullet. Seats are one-based in calls and zero-based as list keys, and each seat's list length
 * sets the 13-bullet fire cap and the point where generated ids restart.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using System.IO;
using NorvaBex.GameClient.Fish;
using System.Runtime;
using Google.Protobuf;

public class BulletMgr : MonoBehaviour {

    private static BulletMgr instance;
    [HideInInspector]
    public int bulletIndex;
    [HideInInspector]
    public bool bIsFireEnable = true;
    [HideInInspector]
    public Dictionary<int, List<BulletBehaviour>> bulletMapByPlayer = new Dictionary<int, List<BulletBehaviour>>();

    SpawnPool bulletPool;

    public static BulletMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        bulletPool = PoolManager.Pools["Bullet"];
        for(int i = 0; i < 4; i++)
        {
            bulletMapByPlayer[i] = new List<BulletBehaviour>();
        }
	}

    public void LaunchBullet(int playerIndex, float angle, bool isBackRow, FishBehaviour lockFish, bool selfClick, int gunPiFuIndex, NetObject uidObj, int bulletid = -1, int m_rageState = 0)
    {
        if (bulletid == -1)
        {
            // Without a given id, ids count up per launch and restart at 1 once the seat has 13
            // live bullets: with 13 listed the new bullet gets 1, otherwise bulletIndex 5 becomes
            // 6. The counter is shared by all seats.
            bulletid = bulletIndex = bulletMapByPlayer[playerIndex - 1].Count >= 13 ? 1 : ++bulletIndex;
        }

        bool isConstantShot = GunMgr.Get().panelGunList[playerIndex - 1].bIsEnergy;
        // Back-row seats face the other way, so their angle is turned 180 degrees before use.
        angle = isBackRow ? angle + 180f : angle; 
        Vector3 firePos = GunMgr.Get().panelGunList[playerIndex - 1].firePosition.transform.position;
        firePos = new Vector3(firePos.x, firePos.y, 0);

        // Bullet speed: faster while the seat's energy is on.
        int speed = (isConstantShot) ? 7 : 6;
        int gunValue = uidObj.GetInt("BulletValue");
        Vector3 dir = GetSpeedVec(speed, angle, isBackRow);
        BulletBehaviour bullet = SpawnBullet(playerIndex, bulletid, isConstantShot, gunValue, angle, firePos, dir, lockFish, gunPiFuIndex, m_rageState);
        bullet.Overtaker = uidObj.GetLong("Overtaker");
        bullet.Owner = uidObj.m_objid;
        bulletMapByPlayer[playerIndex - 1].Add(bullet);
        

        
        // Only the local seat's launches are sent; SeatID 0 matches playerIndex 1.
        if(playerIndex == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            FireToService(bulletid, angle);
        }
    }

    /// <summary>
    /// Front row at angle 0 with speed 6 gives (0,6,0). A back-row shot at raw angle 0 arrives here
    /// as 180: down turned 180 degrees is up, and the negation yields (0,-6,0), so it flies
    /// downward.
    /// </summary>
    public Vector3 GetSpeedVec(int speed, float angle, bool isBackRow)
    {
        Vector3 dir = isBackRow ? Vector3.down: Vector3.up;  //默认子弹朝上 方向向量为（0，1，0）
        dir = new Quaternion() { eulerAngles = new Vector3(0,0, angle) } * dir;
        return isBackRow == false ? speed * dir.normalized : -speed * dir.normalized;
    }

    public BulletBehaviour SpawnBullet(int playerIndex, int bulletIndex, bool bIsEnergy, int gunValue, float angle, Vector3 pos, Vector3 speed, FishBehaviour lockFish
        , int gunPiFuIndex, int m_rageState)
    {
        Transform prefab = null;

         // Gun skin index 16 uses its own prefab; every other index uses the normal one.
         if (gunPiFuIndex == 16)
        {
            prefab = bulletPool.prefabs["GaoDa_Bullet"];
        }
        else
        {
            prefab = bulletPool.prefabs["Normal_Bullet"];
        }

        Transform parent = bulletPool.transform;
        BulletBehaviour bullet = (bulletPool.Spawn(prefab, parent)).GetComponent<BulletBehaviour>();
        bullet.OnSpawn(playerIndex, bulletIndex, bIsEnergy, gunValue, angle, pos, speed, lockFish, gunPiFuIndex, m_rageState);
        return bullet;
    }

    public void Despawn(BulletBehaviour bulletBehaviour)
    {
        if (bulletBehaviour != null)
        {
            // Removing it from the seat list frees a slot under CheckFireEnable's cap at once.
            bulletMapByPlayer[bulletBehaviour.playerIndex - 1].Remove(bulletBehaviour);
            bulletPool.Despawn(bulletBehaviour.transform);
        }   
    }

    public void DespawnAllBullet()
    {
        foreach(KeyValuePair<int, List<BulletBehaviour>> kvp in bulletMapByPlayer)
        {
            List<BulletBehaviour> list = kvp.Value;
            for (int i = 0; i < list.Count; i++)
            {
                // Pools each bullet directly, then empties the list in one step instead of
                // removing entries while iterating.
                bulletPool.Despawn(list[i].transform);
            }
            list.Clear();
        }
    }

    /// <summary>
    /// The same 13 limit at which LaunchBullet restarts generated ids.
    /// </summary>
    public bool CheckFireEnable(int playerIndex)
    {
        bool bEnable = false;
        int maxNumber = 13;
        if (bulletMapByPlayer[playerIndex - 1].Count < maxNumber)//子弹可以发射
        {
            bEnable = true;
        }
        return bEnable;
    }

    public void FireToService(int bulletid, float angle)
    {
        Fire fire = new Fire();
        fire.Bulletid = bulletid;
        fire.Angle = angle;

        // Serialises the protobuf Fire message to a byte array and hands it to NetManager with
        // code 3.
        MemoryStream stream = new MemoryStream();
        CodedOutputStream output = new CodedOutputStream(stream);
        fire.WriteTo(output);
        output.Flush();
        byte[] bytes = stream.ToArray();
        MB_Singleton<NetManager>.Get().SendMsg(3, bytes);
    
    }

}
