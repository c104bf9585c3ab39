using NorvaBex.GameClient.Fish;
using UnityEngine;

/// <summary>
/// Fishing net opened where a bullet hits, one prefab per cannon skin ("FishNet_{skin}") in the
/// "FishNet" pool; the net closes after a short time.
/// </summary>
public class FishNetMgr : PoolSpawnMgr<FishNetMgr>
{
    public float netTime = 0.5f;

    protected override string PoolName { get { return "FishNet"; } }

    public void SpawnNet(Vector3 pos, int bulletType)
    {
        Transform net = Spawn("FishNet_" + bulletType);
        net.position = pos;
        DespawnAfter(net, netTime);
    }
}
