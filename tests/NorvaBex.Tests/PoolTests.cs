/*
 * Checks two pooled game objects under PathologicalGames' SpawnPool: ShootFireMgr placing a muzzle
 * flash and despawning it after a few frames, and DropAwardItem clearing its despawned flag when
 * it is spawned again. Each test resets the engine loop and builds its pool with Pool, which fills
 * in the prefab while the pool object is inactive.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace NorvaBex.Tests
{
    [Collection("Engine")]
    public class PoolTests
    {
        // A pool object as the scene holds it, with one prefab.
        static GameObject Pool(string poolName, GameObject prefab)
        {
            var go = new GameObject(poolName);
            go.SetActive(false);
            prefab.SetActive(false);
            go.AddComponent<SpawnPool>().perPrefabPoolOptions.Add(new PrefabPool(prefab.transform));
            go.SetActive(true);
            return go;
        }

        [Fact]
        public void ShootFireShowsTheFlashAtTheMuzzleAndReturnsIt()
        {
            EngineLoop.Reset();
            // At 0.05 s a frame, the four frames run below advance 0.2 s.
            EngineLoop.FrameTime = 0.05f;
            var prefab = new GameObject("VFX_paoKouParent");
            new GameObject("VFX_paoKou").AddComponent<ParticleSystem>().transform.SetParent(prefab.transform);
            var pool = Pool("ShootFire", prefab);
            new GameObject("ShootFireMgr").AddComponent<ShootFireMgr>();
            // One frame lets the newly added components start before the first spawn.
            EngineLoop.Tick();
            ShootFireMgr.Get().SpawnShootFire(new Vector3(1, 2, 0), 30);
            // The spawned flash is the pool's only child, since nothing was preloaded.
            var flash = pool.transform.GetChild(0);
            Assert.True(flash.gameObject.activeSelf);
            Assert.Equal(new Vector3(1, 2, 0), flash.position);
            Assert.Equal(30f, flash.localEulerAngles.z, 3);
            Assert.True(flash.Find("VFX_paoKou").GetComponent<ParticleSystem>().isPlaying);
            EngineLoop.Run(4);
            Assert.False(flash.gameObject.activeSelf);
            ShootFireMgr.Get().SpawnShootFire(Vector3.zero, 0);
            // Still one child after the second spawn, so the despawned flash was reused rather
            // than a new one created.
            Assert.Equal(1, pool.transform.childCount);
        }

        [Fact]
        public void DropAwardItemIsMarkedLiveAgainWhenRespawned()
        {
            EngineLoop.Reset();
            var prefab = new GameObject("DropAwardItem");
            prefab.AddComponent<DropAwardItem>();
            var pool = Pool("RedPagePool", prefab).GetComponent<SpawnPool>();
            var item = pool.Spawn(pool.prefabs["DropAwardItem"], null).GetComponent<DropAwardItem>();
            // The flag is set by hand to see whether the next spawn clears it.
            item.hasBeenDespawned = true;
            pool.Despawn(item.transform);
            // The same transform coming back proves the item was taken from the pool, not
            // instantiated afresh.
            Assert.Same(item.transform, pool.Spawn(prefab.transform, null));
            Assert.False(item.hasBeenDespawned);
        }
    }
}
