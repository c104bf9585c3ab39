/*
 * Shows a skill's Spine title animation under this transform. Play maps a skill id to a prefab
 * path and loads each prefab once, caching it. It then spawns an instance from the pool named
 * Effect and plays its appear animation. A coroutine returns the instance to that pool two seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorvaBex;
using Spine.Unity;

public class SkillName : MonoBehaviour
{
    private GunBehaviour gunBehaviour;

    /// <summary>
    /// This is fetched lazily in Play. It stays null, and Play does nothing, until a pool named
    /// Effect exists.
    /// </summary>
    private PathologicalGames.SpawnPool effectPool = null;

    private static Dictionary<string, string> skillImagePathDic = new Dictionary<string, string>()
    {
        { "skill_summon", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_01.prefab"},
        { "skill_double", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_02.prefab"},
        { "skill_speed", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_03.prefab"},
        { "skill_rage", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_04.prefab"},
        { "skill_frozen", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_05.prefab"},
        { "skill_lock", "Assets/DevHere/Prefabs/UI/Skill/SkillSpine_06.prefab"}
    };
    /// <summary>
    /// Caches loaded prefabs by skill id, so each path is loaded at most once per component.
    /// </summary>
    private Dictionary<string, GameObject> skillItemDic = new Dictionary<string, GameObject>();

    private Transform effectPoolRoot;
    public void Play(string skillId, GunBehaviour gunBehaviour)
    {
        if (effectPool == null)
        {
            if (!PathologicalGames.PoolManager.Pools.ContainsKey("Effect"))
                return;

            effectPool = PathologicalGames.PoolManager.Pools["Effect"];
            effectPoolRoot = effectPool.transform;
        }

        // Moves this object to the end of its siblings so it draws over the other UI children.
        transform.SetAsLastSibling();

        if (!skillImagePathDic.ContainsKey(skillId))
        {
            Debug.LogError("Can not find skill: " + skillId);
            return;
        }
        this.gunBehaviour = gunBehaviour;

        Transform newSkillName = null;
        if (!skillItemDic.ContainsKey(skillId))
        {
            GameObject prefabGo = NorvaBex.GameClient.Context.Game.Loader.LoadAsset<GameObject>(skillImagePathDic[skillId], false);
            skillItemDic.Add(skillId, prefabGo);
        }

        newSkillName = effectPool.Spawn(skillItemDic[skillId].transform, transform);
        newSkillName.localScale = new Vector3(0.9f, 0.9f, 1.0f);
        newSkillName.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        Utilss.SetActive(newSkillName, true);
        newSkillName.GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "appear", false);
        StartCoroutine(SpineAniComple(newSkillName));
    }

    private IEnumerator SpineAniComple(Transform tf)
    {
        yield return new WaitForSeconds(2);
        // Reparents the instance to the pool's root before despawning, so it leaves this
        // transform.
        tf.SetParent(effectPoolRoot);
        PathologicalGames.PoolManager.Pools["Effect"].Despawn(tf);

    }

}
