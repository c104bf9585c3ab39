/*
 * Spawns and recycles visual effects from the "Effect" pool. Start fetches the pool, and Init caps
 * four prefab pools so that the oldest instance is reused once a cap is reached. CreateEffect
 * turns an EffectType into a prefab name and spawns it; the Effect component on the spawned object
 * then returns it through DespawnEffect after 2 s. CreatePrefab instead schedules the despawn with
 * a coroutine on this manager. The rabbit-bomb flow goes from CreatRobbitBombs, which reports
 * positions to the server for the local seat, to RobbitEffect, which spawns bombs one after
 * another. ShowTinder stacks one to four fire effects along the y axis.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using NorvaBex.GameClient.Network;

namespace NorvaBex.GameClient.Fish
{
	/// <summary>
	/// 特效管理
	/// </summary>
	public class EffectMgr : MB_Singleton<EffectMgr>
	{
	    /// <summary>
	    /// Assigned in Start. Init and every spawn or despawn call depend on it.
	    /// </summary>
	    PathologicalGames.SpawnPool effectPool;

        void Awake()
	    {
	       SetInstance(this,false);
        }

        // Use this for initialization
        void Start () 
		{
		    effectPool = PathologicalGames.PoolManager.Pools["Effect"];
            Init();
		}

        /// <summary>
        /// Caps instances per prefab: VFX_fish_die 5, VFX_HuoZhong_Boom_1 4, VFX_hedan_boom 1 and
        /// RobbitBomb 5. With FIFO set, spawning past a cap reuses the oldest instance, so a second
        /// VFX_hedan_boom cuts the first one short. Other prefabs keep their pool's own settings.
        /// </summary>
        public void Init()
        {
            //配置初始化
            var effect = this.effectPool.prefabs["VFX_fish_die"];
            var pool = this.effectPool.GetPrefabPool(effect);
            this.SetPoolPara(pool, true, 5, true);

            effect = this.effectPool.prefabs["VFX_HuoZhong_Boom_1"];
            pool = this.effectPool.GetPrefabPool(effect);
            this.SetPoolPara(pool, true, 4, true);

            effect = this.effectPool.prefabs["VFX_hedan_boom"];
            pool = this.effectPool.GetPrefabPool(effect);
            this.SetPoolPara(pool, true, 1, true);

            effect = this.effectPool.prefabs["RobbitBomb"];
            pool = this.effectPool.GetPrefabPool(effect);
            this.SetPoolPara(pool, true, 5, true);
        }

        private void SetPoolPara(PathologicalGames.PrefabPool pool, bool limitInstances, int limitAmount, bool limitFIFO)
        {
            pool.limitInstances = limitInstances;
            pool.limitAmount = limitAmount;
            pool.limitFIFO = limitFIFO;
        }

        /// <summary>
        /// Prefabs spawned here must carry an Effect component, because SetInfo is what positions
        /// them and schedules their removal. EFFECT_HEDAN_BOM_1 to _5 all map to the same prefab,
        /// "VFX_hedan_boom_01".
        /// </summary>
        public void CreateEffect(Vector3 pos, EffectType effectType)
        {
            string prefabName = "";
            switch (effectType)
            {
                case EffectType.BossBonusFishDieEffect:
                    prefabName = "VFX_fish_die";
                    break;
                case EffectType.EFFECT_HUOZHONG:
                    prefabName = "VFX_HuoZhong_Boom_1";
                    break;
                case EffectType.EFFECT_HEDAN_BOM:
                    prefabName = "VFX_hedan_boom";
                    break;
                case EffectType.EFFECT_TONGBAOGUI_DEAD:
                    prefabName = "Tongbaogui_siwangeffect";
                    break;
                case EffectType.EFFECT_TONGBAOGUI_HITFISH:
                    prefabName = "Tongbaogui_jishaeffect";
                    break;
                case EffectType.EFFECT_TONGBAOGUI_PENGZHUANG:
                    prefabName = "Tongbaogui_pengzhuangeffect";
                    break;
                case EffectType.EFFECT_ROBBITYAN:
                    prefabName = "Baopotu_yidongeffect";
                    break;
                case EffectType.EFFECT_HEDAN_BOM_1:
                    prefabName = "VFX_hedan_boom_01";
                    break;
                case EffectType.EFFECT_HEDAN_BOM_2:
                    prefabName = "VFX_hedan_boom_01";
                    break;
                case EffectType.EFFECT_HEDAN_BOM_3:
                    prefabName = "VFX_hedan_boom_01";
                    break;
                case EffectType.EFFECT_HEDAN_BOM_4:
                    prefabName = "VFX_hedan_boom_01";
                    break;
                case EffectType.EFFECT_HEDAN_BOM_5:
                    prefabName = "VFX_hedan_boom_01";
                    break;
                case EffectType.EFFECT_YULEI_BOOM:
                    prefabName = "VFX_yulei_boom";
                    break;
                default:
                    prefabName = "";
                    break;
            }

            if (prefabName == "")
            {
                Debug.LogError(string.Format("effectType[{0}] not found", effectType.ToString()));
            }


            // The prefab is looked up by name in the pool's prefabs table, so the name must match
            // one registered in the "Effect" pool.
            Transform prefab = this.effectPool.prefabs[prefabName];
            Transform t = this.effectPool.transform;
            var effect = this.effectPool.Spawn(prefab, t);
            effect.GetComponent<Effect>().SetInfo(pos);
        }

        /// <summary>
        /// Spawns without using the Effect component and returns the transform so the caller can
        /// move or parent it. It is despawned after destoryTime seconds by a coroutine on this
        /// manager, which Unity stops if this object is deactivated or destroyed first.
        /// </summary>
        public Transform CreatePrefab(Vector3 pos, EffectType effectType , float destoryTime)
        {
            string prefabName = "";
            switch (effectType)
            {
                case EffectType.EFFECT_ROBBITYAN:
                    prefabName = "Baopotu_yidongeffect";
                    break;
                case EffectType.HUOZHONG_DIEFISH:
                    prefabName = "HuoZhongDieFish";
                    break;
                default:
                    prefabName = "";
                    break;
            }

            if (prefabName == "")
            {
                Debug.LogError(string.Format("effectType[{0}] not found", effectType.ToString()));
            }

            Transform prefab = this.effectPool.prefabs[prefabName];
            Transform t = this.effectPool.transform;
            var effect = this.effectPool.Spawn(prefab, t);

            // Spawn returns a Transform, so effect.transform is the same object.
            effect.transform.position = pos;

            StartCoroutine(DelayDespawnEffect(effect, destoryTime));

            return effect;
        }

        public IEnumerator DelayDespawnEffect(Transform trans, float time)
        {
            yield return new WaitForSeconds(time);
            this.effectPool.Despawn(trans);
        }

        //播报跑跑兔特效
        public void CreatRobbitBombs(string data , int seatId)
        {
            // data is expected to be a JSON array of objects with x, y and z fields. The `as` cast
            // yields null for any other JSON shape.
            JsonArray ja = SimpleJson.SimpleJson.DeserializeObject(data) as JsonArray;

            bool mine = seatId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0);

            // panelGunList is indexed directly by seatId, so the gun's fire coroutine starts for
            // every seat, not only the local one.
            StartCoroutine(GunMgr.Get().panelGunList[seatId].RobbitFashe());

            if ( mine )
            {
                // Only the local player sends the payload {posList, seatId}, so the server
                // receives one report per throw.
                var jo = new SimpleJson.JsonObject();
                jo["posList"] = ja;
                jo["seatId"] = NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0);
                MB_Singleton<NetManager>.Get().FishSkillInitToS(3, jo);
            }
            StartCoroutine(RobbitEffect(ja, mine));

        }

        /// <summary>
        /// After a 3 s wait, spawns one bomb per array entry with 0.5 s between them, playing
        /// "tuzi02" after each one. For 4 entries the bombs appear at 3, 3.5, 4 and 4.5 s.
        /// </summary>
        public IEnumerator RobbitEffect(JsonArray ja, bool mine)
        {
            yield return new WaitForSeconds(3);

            int index = 0;
            while (index < ja.Count)
            {
                // Each entry is turned back into a string and parsed again to get a JsonObject
                // that Utilss.GetFloat can read.
                JsonObject jo = SimpleJson.SimpleJson.DeserializeObject(ja[index].ToString()) as JsonObject;
                Transform robbitBomb = this.effectPool.prefabs["RobbitBomb"];
                Transform t = this.effectPool.transform;
                Component robbit = this.effectPool.Spawn(robbitBomb, t);
                // x and y are stored relative to the screen centre, so half the screen size is
                // added back. On a 1920×1080 screen, x = -960 and y = 0 give the screen point (0,
                // 540), the middle of the left edge. z is the depth in front of the camera.
                robbit.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Utilss.GetFloat(jo, "x", 0f) + Screen.width * 0.5f,
                    Utilss.GetFloat(jo, "y", 0f) + Screen.height * 0.5f,
                    Utilss.GetFloat(jo, "z", 0f)));
                robbit.GetComponent<RobbitBomb>().StartAni(mine, jo.ToString());
                yield return new WaitForSeconds(0.5f);
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi02");
                index++;
            }
  
        }

        /// <summary>
        /// Plays a smoke puff at startPos lasting 2 s, then 1.5 s later a puff at targetPos lasting
        /// 0.8 s. After another 0.5 s it places the cannon at targetPos, and after a further 0.5 s
        /// it opens the position selector for the local player only, 2.5 s after the start.
        /// </summary>
        public IEnumerator CreateRobbitYan( Vector3 startPos , Vector3 targetPos, GunBehaviour gunB, bool mine)
        {
            CreatePrefab(startPos, EffectType.EFFECT_ROBBITYAN, 2f);
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi01");
            yield return new WaitForSeconds(1.5f);
            CreatePrefab(targetPos, EffectType.EFFECT_ROBBITYAN, 0.8f);
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi01");
            yield return new WaitForSeconds(0.5f);
            gunB.InstantiateRobbitCannon(3, targetPos);

            yield return new WaitForSeconds(0.5f);
            if (mine)
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().OpenUI("RobbitSelectPos", false, false);
            }
        }

        /// <summary>
        /// Called by Effect.HideEffect. The transform must have come from effectPool.
        /// </summary>
        public void DespawnEffect(Transform trans)
        {
            this.effectPool.Despawn(trans);
        }

        /// <summary>
        /// The skill id decides how many fire effects appear and where: "skill_tinder1" places 1 at
        /// the origin, 2 places them at y = ±1, 3 places them at -1, 0 and 1, and 4 places them at
        /// ±1 and ±3. Each count has its own sound, and an unknown id shows nothing.
        /// </summary>
        public void ShowTinder(OnStartTinder InStartTinder)
        {
            int inSeatid = InStartTinder.Seatid;
            var skillId = InStartTinder.Skill;
            switch (skillId)
            {
                case "skill_tinder1":
                    CreateEffect(Vector3.zero, EffectType.EFFECT_HUOZHONG);
                    MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong1");
                    break;
                case "skill_tinder2":
                    CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                    MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong2");
                    break;
                case "skill_tinder3":
                    CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.zero, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                    MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong3");
                    break;
                case "skill_tinder4":
                    CreateEffect(Vector3.up * 3, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                    CreateEffect(Vector3.up * -3, EffectType.EFFECT_HUOZHONG);
                    MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong4");
                    break;
            }
        }

        void TestHuoZhong()
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                CreateEffect(Vector3.zero , EffectType.EFFECT_HUOZHONG);
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong1");
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong2");
            }

            if (Input.GetKeyDown(KeyCode.F))
            {
                CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.zero, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong3");
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                CreateEffect(Vector3.up * 3, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.up * -1, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.up * 1, EffectType.EFFECT_HUOZHONG);
                CreateEffect(Vector3.up * -3, EffectType.EFFECT_HUOZHONG);
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("huozhong4");
            }
        }

        void TestHeDan()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                CreateEffect(Vector3.zero, EffectType.EFFECT_HEDAN_BOM);
            }
        }

        // Update is called once per frame
		void Update () 
		{
		}
	}
}
