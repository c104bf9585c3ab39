/*
 * Spawns and despawns "Qipao" objects from the "QiPaoPool" spawn pool. The pool is looked up in
 * Start, and spawned objects are set up through QiPaoBehaviour.OnSpawn with a fish, a text and an
 * order.
 */
using UnityEngine;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using PathologicalGames;

public class QiPaoMgr : MonoBehaviour
{
    private static QiPaoMgr instance;
    private SpawnPool QiPaoPool;

    public static QiPaoMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Until Start runs, the pool is null and SpawnQiPao does nothing.
        QiPaoPool = PoolManager.Pools["QiPaoPool"];
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SpawnQiPao(FishBehaviour fish, string wenzi, int order)
    {
        if(QiPaoPool == null)
        {
            return;
        }
        var prefab = QiPaoPool.prefabs["Qipao"];

        var trans = this.QiPaoPool.transform;
        // New objects are parented under the pool's own transform.
        var qipao = this.QiPaoPool.Spawn(prefab, trans);
        // The order passed in is raised by one before it reaches OnSpawn.
        qipao.GetComponent<QiPaoBehaviour>().OnSpawn(fish, wenzi, order + 1);
    }

    public void Despawn(QiPaoBehaviour qipao)
    {
        if (qipao != null)
            this.QiPaoPool.Despawn(qipao.transform);
    }

    public void DespawnAll()
    {
        this.QiPaoPool.DespawnAll();
    }
}
