using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Fishing net opened where a bullet hits, one prefab per cannon skin ("FishNet_{skin}") in the
/// "FishNet" pool; the net closes after a short time.
/// </summary>
public class FishNetMgr : MonoBehaviour
{
    private static FishNetMgr instance;
    private SpawnPool netPool;
    public float netTime = 0.5f;

    public static FishNetMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        netPool = PoolManager.Pools["FishNet"];
    }

    public void SpawnNet(Vector3 pos, int bulletType)
    {
        Transform net = netPool.Spawn(netPool.prefabs["FishNet_" + bulletType], netPool.transform);
        net.position = pos;
        StartCoroutine(DespawnLater(net));
    }

    IEnumerator DespawnLater(Transform net)
    {
        yield return new WaitForSeconds(netTime);
        netPool.Despawn(net);
    }
}
