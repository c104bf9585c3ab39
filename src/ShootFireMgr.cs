/*
 * Shows the muzzle flash: SpawnShootFire takes a "VFX_paoKouParent" object from the "ShootFire"
 * pool, places and rotates it, plays its "VFX_paoKou" particle system, and returns it to the pool
 * 0.15 seconds later.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;


public class ShootFireMgr : MonoBehaviour {
    private static ShootFireMgr instance;
    SpawnPool shootFirePool;

    public static ShootFireMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        shootFirePool = PathologicalGames.PoolManager.Pools["ShootFire"];
    }

    // Update is called once per frame
    void Update () {

    }

    public void SpawnShootFire(Vector3 pos, float angle)
    {
        Transform prefab = shootFirePool.prefabs["VFX_paoKouParent"];
        Transform parent = shootFirePool.transform;
        Transform shootFire = shootFirePool.Spawn(prefab, parent);
        OnSpawn(shootFire, pos, angle);
    }

    public void OnSpawn(Transform tras, Vector3 pos, float angle)
    {
        tras.position = pos;
        tras.localEulerAngles = new Vector3(0, 0, angle);
        tras.gameObject.SetActive(true);
        tras.Find("VFX_paoKou").GetComponent<ParticleSystem>().Play();
        StartCoroutine(OnDespawn(tras));
    }

    /// <summary>
    /// The coroutine runs on the manager, not on the pooled flash, so it keeps counting whatever
    /// happens to the flash.
    /// </summary>
    IEnumerator OnDespawn(Transform tras)
    {
        yield return new WaitForSeconds(.15f);
        shootFirePool.Despawn(tras);
    }
}
