/*
 * Keeps the client's set of live fish and drives their spawning, movement, search and death from
 * server messages. Handlers registered in Start create single fish, group swarms and whole
 * formations; each spawn takes a prefab from the pool, attaches a movement from FishPathMgr and
 * records the fish in two maps, one keyed by id and one by GameObject. The static fishInfoMap
 * supplies each type's prefab name, speed, sort layer and group data, and every spawn path reads
 * it. FishDie turns a server kill list into shakes, drop tips, lucky disks, boss animations, drop
 * items and floating scores. Skill methods gather fish ids by circle, cone or strip, and the
 * despawn methods return fish and their movements to their pools and remove them from both maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using NorvaBex.GameClient.UI;
using NorvaBex.GameClient.Network;
using PathologicalGames;
using NorvaBex.GameClient;


namespace NorvaBex.GameClient.Fish
{
	public class FishMgr : MonoBehaviour {
		/// <summary>
		/// The spawn methods add each fish to both maps, and the despawn methods remove it from
		/// both. The key is the server's fish index, so ids from different spawn sources share one
		/// key space.
		/// </summary>
		Dictionary<int, FishBehaviour> fishMapWithId = new Dictionary<int, FishBehaviour>(); // 按唯一Id
		/// <summary>
		/// Lets a GameObject that was hit be turned back into its FishBehaviour through
		/// GetFishByObj.
		/// </summary>
		Dictionary<GameObject, FishBehaviour> fishMapWithObj = new Dictionary<GameObject, FishBehaviour>(); // 用于射击
		/// <summary>
		/// Static, so every instance and the static GetFishNameByType share it. InitFishInfoMap
		/// fills it once. A type missing from it makes each spawn method return without spawning
		/// anything.
		/// </summary>
		static Dictionary<FishType, FishInfo> fishInfoMap = new Dictionary<FishType, FishInfo>();
		/// <summary>
		/// Per-type counter read and advanced by GetFishOrder, so fish of the same type get
		/// different sort orders.
		/// </summary>
		Dictionary<FishType, int> fishOrderDic = new Dictionary<FishType, int>();
		/// <summary>
		/// Get returns null until Awake has run. Several network handlers check it before touching
		/// the pool.
		/// </summary>
		private static FishMgr instance;

		public static FishMgr Get() {
			return instance;
		}

		/// <summary>
		/// Null until Start runs. Every spawn and despawn here goes through it, with prefabs looked
		/// up by FishInfo.name.
		/// </summary>
		private PathologicalGames.SpawnPool fishPool;

		/// <summary>
		/// Fish-tide flag. CreateFormation and FishTideCome raise it, and any CreateFish batch
		/// whose flag isn't 6 clears it. Its value is also pushed to the local gun panel's mask.
		/// </summary>
		[HideInInspector]
		public bool isYuChaoCome = false;

		private Transform popUIRoot;
		private Transform bgUIRoot;
		/// <summary>
		/// Parent for the summon effect that CreateFish creates.
		/// </summary>
		private Transform effectRoot;

		void Awake () {

			// Set in Awake so that other components can use Get from their Start.
			instance = this;

			// GameObject.Find returns null for a missing or inactive object, and reading
			// .transform on null throws. The scene must therefore hold these three paths, active,
			// when Awake runs.
			popUIRoot = GameObject.Find ("CanvasTop/PopUIRoot/PopUI").transform;
			bgUIRoot = GameObject.Find ("CanvasGS/BGUIRoot").transform;
			effectRoot = GameObject.Find ("CanvasGS/EffectRoot").transform;

			// Filled here, before any handler is registered, so the first spawn message always
			// finds the type table ready. Later calls return at once.
			InitFishInfoMap();
		}

		void Start() {
			// The pool is looked up in Start, after every Awake has run.
			fishPool = PathologicalGames.PoolManager.Pools ["FishXuLie"];

			// Handlers are registered only after fishPool is assigned, so no fish message can
			// reach a spawn method while the pool is still null.
			RegisterNetMsg();
		}

		/// <summary>
		/// Set true by the formation handler together with isYuChaoCome.
		/// </summary>
		public bool isLock = false;
		
		// 网络推送
		private void RegisterNetMsg() {
			// Each server message id is bound to its handler here and released in OnDestroy.
			NetManager.Get().RegMsg((int)NetManager.S2CMsgDef.S2C_OUT_FISH, CreateFish);
			NetManager.Get().RegMsg((int)NetManager.S2CMsgDef.S2C_FORMATION, CreateFormation);
			NetManager.Get().RegMsg((int)NetManager.S2CMsgDef.S2C_FISH_DEAD, FishDie);
			// Some ids are bound by raw number rather than through S2CMsgDef. OnDestroy must
			// release exactly the same list, so any handler added here needs a matching UnRegMsg
			// there.
			NetManager.Get().RegMsg(29, FishDieBySkill);
			NetManager.Get().RegMsg(62, EnterInSyncFish);
            NetManager.Get().RegMsg(63, FroenOver);

            NetManager.Get().RegMsg(65, CreateFarmFish);
            NetManager.Get().RegMsg(66, FarmFishDie);
            NetManager.Get().RegMsg(68, ClearAllFarmFish);
        }

        void OnDestroy()
        {
			// Releases the nine ids bound in RegisterNetMsg, so a destroyed manager stops
			// receiving fish messages.
			NetManager.Get().UnRegMsg((int)NetManager.S2CMsgDef.S2C_OUT_FISH);
            NetManager.Get().UnRegMsg((int)NetManager.S2CMsgDef.S2C_FORMATION);
            NetManager.Get().UnRegMsg((int)NetManager.S2CMsgDef.S2C_FISH_DEAD);
            NetManager.Get().UnRegMsg(29);
            NetManager.Get().UnRegMsg(62);
            NetManager.Get().UnRegMsg(63);
            NetManager.Get().UnRegMsg(65);
            NetManager.Get().UnRegMsg(66);
            NetManager.Get().UnRegMsg(68);
        }

        //冰霜灵狐群冻结关闭
        private void FroenOver(byte[] data)
        {
            // Unfreezes every fish in the id map, then resets the Lua-side frozen effect by
            // passing 0.
            SetFrozen(false);
            GlobalCSharpCallLua.Get().SetFrozenEffect(0);
        }

        public Transform GetFishTfById(int fishId)
        {
            // An unknown id returns null instead of throwing the way a direct dictionary index
            // would.
            if(fishMapWithId.ContainsKey(fishId))
            {
                return fishMapWithId[fishId].transform;
            }
            return null;
        }

        public void FarmFishGetReward(int fishIndex)
        {
            // The fish index is sent as a decimal string inside a JsonMessage, with message id
            // 110.
            var json = new JsonMessage();
            json.Value = fishIndex.ToString();
            // Flush writes the stream's buffered bytes into the MemoryStream. It must come before
            // ToArray, or the array could miss the tail of the message.
            var strm = new System.IO.MemoryStream();
            var output = new Google.Protobuf.CodedOutputStream(strm);
            json.WriteTo(output);
            output.Flush();
            var bytes = strm.ToArray();
            NetManager.Get().SendMsg(110, bytes);
        }


        #region 登录进游戏，登录服同步鱼
        private void EnterInSyncFish(byte[] data)
        {
            // Type 1 asks this client to upload its fish, and type 2 carries fish to recreate.
            var syncInfo = SimpleJson.SimpleJson.DeserializeObject(JsonMessage.Parser.ParseFrom(data).Value);
            // A missing type field yields -1, and then neither branch runs.
            int code = Utilss.GetInt((JsonObject)syncInfo, "type", -1);
            Debug.Log("EnterInSyncFish ==>> " + syncInfo.ToString());
            if (code == 1)//上传
            {
                int uid = Utilss.GetInt((JsonObject)syncInfo, "uid", -1);
                JsonObject reply = new JsonObject();
                 
                reply.Add("uid", uid);

                // Each live fish reports its id, type, path and current distance along the path.
                // These are the same fields the type-2 branch below reads back to rebuild the
                // fish.
                JsonArray infos = new JsonArray();
                foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
                {
                    FishBehaviour fish = pair.Value;
                    // A destroyed Unity object compares equal to null, so such entries are left
                    // out of the upload.
                    if (fish == null)
                        continue;

                    int pathId = fish.PathId;
                    // The cursor distance is the fish's progress along its path. CreateSingleFish
                    // sets it back on the cursor when it recreates the fish.
                    float distance = fish.fishMovement.cursor.Distance;

                    JsonObject fishInfo = new JsonObject();
                    fishInfo.Add("id", pair.Key);
                    fishInfo.Add("type", fish.fishType);
                    fishInfo.Add("path", pathId);
                    fishInfo.Add("distance", distance);

                    infos.Add(fishInfo);
                }
                reply.Add("infos", infos);

                var json = new JsonMessage();
                json.Value = reply.ToString();
                var strm = new System.IO.MemoryStream();
                var output = new Google.Protobuf.CodedOutputStream(strm);
                json.WriteTo(output);
                output.Flush();
                var bytes = strm.ToArray();
                NetManager.Get().SendMsg(102, bytes);
            }
            else if(code == 2)//下发
            {
                var fishInfos = Utilss.GetArray((JsonObject)syncInfo, "fishs");
                // The froze flag applies to the whole message, so every fish rebuilt from it gets
                // the same frozen state.
                bool isFroze = Utilss.GetBool((JsonObject)syncInfo, "froze", false);
                for (int i = 0; i < fishInfos.Count; i++)
                {
                    JsonObject jobj = (JsonObject)fishInfos[i];
                    int id = Utilss.GetInt(jobj, "id", -1);
                    int fishType = Utilss.GetInt(jobj, "type", -1);
                    int pathId = Utilss.GetInt(jobj, "path", -1);
                    // Fish without a path are skipped.
                    if (pathId == -1)
                        continue;
                    float distance = Utilss.GetFloat(jobj, "distance", 0);

                    // An id already in the map makes CreateSingleFish return null, so a resync
                    // leaves existing fish as they are and doesn't freeze them a second time.
                    FishBehaviour fish = CreateSingleFish(fishType, id, pathId, distance, false);
                    if(fish != null && isFroze)
                    {
                        // A frozen sync stops each fish and turns on the frozen effect.
                        fish.fishMovement.SetSpeed(isFroze);
                        GlobalCSharpCallLua.Get().SetFrozenEffect(1);
                    }
               }
            }
        }
        #endregion

        #region 创建牧场的鱼
        /// <summary>
        /// Reads a JSON array of farm fish and passes each entry to CreateSingleFarmFish, which
        /// either spawns a new fish or refreshes the info of one it already holds.
        /// </summary>
        private void CreateFarmFish(byte[] data)
        {
            if (instance == null)
                return;
            var msg = JsonMessage.Parser.ParseFrom(data);
            Debug.Log("CreateFarmFishs!!!!!!!!! ==>> " + msg.Value);
            // The payload must be a JSON array, and each of its elements is cast to JsonObject
            // below.
            var fishes = SimpleJson.SimpleJson.DeserializeObject(msg.Value);
            for (int i = 0; i < ((JsonArray)fishes).Count; i++)
            {
                var fishJson = (JsonObject)((JsonArray)fishes)[i];
                FarmFishInfo farmInfo = new FarmFishInfo();
                farmInfo.fishId = Utilss.GetInt(fishJson, "id", -1);
                // A missing numeric field falls back to -1 and a missing string to an empty
                // string, so half-filled entries still reach CreateSingleFarmFish.
                farmInfo.fishType = Utilss.GetInt(fishJson, "fishId", -1);
                farmInfo.fishValue = Utilss.GetInt(fishJson, "curValue", -1);
                farmInfo.fishName = Utilss.GetString(fishJson, "fishName", "");
                farmInfo.Cost = Utilss.GetInt(fishJson, "catchCost", -1);
                farmInfo.costType = Utilss.GetInt(fishJson, "costType", -1);
                farmInfo.masterId = Utilss.GetString(fishJson, "pusherUid", "");
                farmInfo.masterName = Utilss.GetString(fishJson, "pusherName", "");
                farmInfo.fishAllTimes = Utilss.GetInt(fishJson, "maxCatchTimes", -1);
                farmInfo.fishCatchTimes = Utilss.GetInt(fishJson, "catchFailTimes", -1);
                farmInfo.fishSize = Utilss.GetInt(fishJson, "size", -1);
                // True only when the field equals 1. A missing field gives -1, which reads as
                // false.
                farmInfo.canGetReward = (Utilss.GetInt(fishJson, "canGetReward", -1) == 1 ? true : false);
                int pathId = Utilss.GetInt(fishJson, "path", -1);
                // A missing path gives -1, and that value is passed to FishPathMgr unchanged.
                CreateSingleFarmFish(farmInfo, pathId);
            }
        }



        public FishBehaviour CreateSingleFarmFish(FarmFishInfo _info, int pathId)
        {
            // A known id only refreshes the info and returns null, so callers see null for updates
            // as well as for unknown types.
            if (fishMapWithId.ContainsKey(_info.fishId))
            {
                // The mapped fish is assumed to carry FarmFishBehaviour. Only value, name, size,
                // fail count and reward flag are refreshed, so cost, cost type, master and maximum
                // catch count keep the values from the first message.
                FarmFishBehaviour fish = fishMapWithId[_info.fishId].transform.GetComponent<FarmFishBehaviour>();
                fish.m_farmFishInfo.fishValue = _info.fishValue;
                fish.m_farmFishInfo.fishName = _info.fishName;
                fish.m_farmFishInfo.fishSize = _info.fishSize;
                fish.m_farmFishInfo.fishCatchTimes = _info.fishCatchTimes;
                fish.m_farmFishInfo.canGetReward = _info.canGetReward;
                fish.UpdateFarmFishInfo();
                return null;
            }

            FishInfo info = null;
            // The farm fishId field holds the fish type, and an unknown type spawns nothing.
            fishInfoMap.TryGetValue((FishType)_info.fishType, out info);
            if (info == null)
            {
                return null;
            }
            // Prefabs are found by the table's name, not by the type. Entries that repeat a name
            // share one prefab.
            Transform prefab = fishPool.prefabs[info.name];
            Transform parent = fishPool.transform;
            Transform tran = fishPool.Spawn(prefab, parent);
            FarmFishBehaviour fishCS = tran.GetComponent<FarmFishBehaviour>();
            fishCS.SetInfo(_info, info, pathId);
            FishMovement movement = FishPathMgr.Get().SetFishMovement(fishCS, pathId);
            // When FishPathMgr gives no movement, the fish is still registered in both maps, but
            // it has no movement and is never started.
            if (movement != null)
            {
                fishCS.SetFishMovement(movement);
                movement.StartMove(info.speed);
            }
            // Dictionary.Add throws on a duplicate key. The refresh branch at the top keeps that
            // from happening for the id map.
            fishMapWithId.Add(_info.fishId, fishCS);
            fishMapWithObj.Add(tran.gameObject, fishCS);
            return fishCS;
        }




        //刷新牧场鱼的方式，场上只创建自己牧场的鱼
        public void RefreshFarmFishPool()
        {
            // A copy is iterated because entries are removed from fishMapWithId inside the loop.
            Dictionary<int, FishBehaviour> tempDictionary = new Dictionary<int, FishBehaviour>();


            foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
            {
                tempDictionary[pair.Key] = pair.Value;
            }

            foreach (KeyValuePair<int, FishBehaviour> pair in tempDictionary)
            {
                FarmFishBehaviour fish = pair.Value.transform.GetComponent<FarmFishBehaviour>();
                // Every entry is taken to carry FarmFishBehaviour. Fish whose master isn't the
                // main role are despawned.
                if (fish.m_farmFishInfo.masterId != NetObjMgr.Instance.GetMainRole().GetString("Uid"))
                {
                    if (fish.m_fishStatusTf)
                    {
                        // The status marker belongs to FishScoreMgr's pool and goes back there
                        // before the fish itself is despawned.
                        FishScoreMgr.Get().DespawnPrefab(fish.m_fishStatusTf);
                    }
                    fishPool.Despawn(pair.Value.transform);
                    // The fish's movement is handed back to FishPathMgr along with the fish.
                    FishPathMgr.Get().DespawnSingleMovement(pair.Value.fishMovement);
                    fishMapWithId.Remove(fish.fishIndex);
                    fishMapWithObj.Remove(pair.Value.gameObject);
                }
            }
        }

        private void FarmFishDie(byte[] data)
        {
            if (instance == null)
                return;
            var msg = JsonMessage.Parser.ParseFrom(data);
            Debug.Log("FarmFishDie!!!!!!!!! ==>> " + msg.Value);
            var caughtFishes = SimpleJson.SimpleJson.DeserializeObject(msg.Value);
            for (int i = 0; i < ((JsonArray)caughtFishes).Count; i++)
            {
                var caught = (JsonObject)((JsonArray)caughtFishes)[i];
                int fishId = Utilss.GetInt(caught, "id", -1);
                FishBehaviour fish = GetFishById(fishId);
                // An unknown id is logged and skipped, and the rest of the array is still
                // processed.
                if (fish == null)
                {
                    Debug.LogError("鱼池没有此id：" + fishId);
                    continue;
                }
                fish.Die();
            }
        }

        /// <summary>
        /// The payload is ignored. The refresh despawns every fish whose master is not the main
        /// role.
        /// </summary>
        private void ClearAllFarmFish(byte[] data)
        {
            // Note that the farm masters' own fish stay on the field after this message.
            RefreshFarmFishPool();
        }

        //点击牧场的鱼
        public void LuaCatchFarmFish(int fishId)
        {
            // A known id opens the catch panel through Lua, with the farm data passed as parm1. An
            // unknown id shows the reconnect panel with a message instead.
            if (fishMapWithId.ContainsKey(fishId))
            {
                FarmFishBehaviour fish = fishMapWithId[fishId].transform.GetComponent<FarmFishBehaviour>();
                JsonObject data = new JsonObject();
                data["uiName"] = "CatchFishInfoPanel";
                data["parm1"] = FarmFishGameMgr.Get().GetFarmFishData(fish.m_farmFishInfo);
                GlobalCSharpCallLua.Get().CLOpenUIAsyncOfS(data.ToString());
            }
            else
            {
                Util.ShowReconnectPanel(true, "这条鱼已经被其他人捕捞或主人回收啦");
            }
        }
        #endregion



        /// <summary>
        /// Restarts a fish from the beginning of its own path. A new movement for the same path id
        /// is taken and started before the old one is returned, so the fish always holds a
        /// movement. The speed comes from fishInfo.speed, which GetFishNameByType can overwrite.
        /// </summary>
        public void RestCirculatePath(FishBehaviour fishCS)
        {
            int pathId = fishCS.PathId;
            FishMovement oldMovement = fishCS.fishMovement;
            FishMovement newMovement = FishPathMgr.Get().SetFishMovement(fishCS, pathId);
            fishCS.SetFishMovement(newMovement);
            newMovement.StartMove(fishCS.fishInfo.speed);
            FishPathMgr.Get().DespawnSingleMovement(oldMovement);
        }


        /// <summary>
        /// Handles a batch of server-spawned fish. Group types fan out into coroutine-driven
        /// swarms, and every other type spawns singly at the head of its path. Summons and the
        /// listed special types get extra handling.
        /// </summary>
        private void CreateFish(byte[] data) {
			if (instance == null)
				return;

			// Fishtype, Fishindex and Pathid are parallel lists read at the same index, and
			// msg.Count sets how many entries are read.
			var msg = OutFish.Parser.ParseFrom(data);

            for (int i = 0; i < msg.Count; i++) {
                
                // Types 51-78 and 208-235 are group fish. They are spawned through group data, so
                // the path id in the message is not used for them.
                if (msg.Fishtype[i] >= 51 && msg.Fishtype[i] <= 78 || (msg.Fishtype[i] >= 208 && msg.Fishtype[i] <= 235))		// Type 51 -78 多Fish
                {
                    CreateGroupFish(msg.Fishtype[i], msg.Fishindex[i]);
                } 			
                else {
					// The flag belongs to the whole message, not to each fish, so a summon message
					// treats all of its single fish as summoned.
					int flag = msg.Flag;
					// Distance 0 starts the fish at the head of its path. showArrival keeps its
					// default of true, so boss types run their arrival sequence.
					FishBehaviour fishCS = CreateSingleFish(msg.Fishtype[i], msg.Fishindex[i], msg.Pathid[i], 0);
					if (fishCS == null)
						continue;

					// Flag 6 marks a summoned fish. It plays the summon buff at the fish's screen
					// position.
					if (flag == 6)
                    {
                        Debug.Log("summon fish type:" + msg.Fishtype[i] + " ,path id:" + msg.Pathid[i]);
                        Transform fishTf = fishCS.transform;
                        fishCS.OnSummon();
						string resPath = "Assets/DevHere/ZZPrefabs/Skills/SummonBuff.prefab";

						// The effect prefab is loaded synchronously for each summon. The instance
						// is parented under effectRoot and placed in screen space.
						GameObject summonBuff = Context.Game.Loader.LoadAsset<GameObject>(resPath, false);
						Vector3 screenPos = Camera.main.WorldToScreenPoint(fishTf.position);
						GameObject skillEffect = GameObject.Instantiate(summonBuff, effectRoot);
						skillEffect.GetComponent<SkillEffect>().SetUIPos(screenPos);
                    }

					if (fishCS != null) {
						int specialIdBegin = 141;	// 特殊鱼开始id
						
						int specialIdEnd = 147;	// 特殊鱼结束id
						if (msg.Fishtype[i] >= specialIdBegin && msg.Fishtype[i] <= specialIdEnd || msg.Fishtype[i] == 241)
						{
							// Types 141-147 map to indexes 1-7, and type 241 maps to 14.
							int index = msg.Fishtype[i] - specialIdBegin + 1;
							if (msg.Fishtype[i] == 241)
							{
								index = 14;
							}
							GlobalCSharpCallLua.Get().ShowFuncFishAppear(index);
						}
					}
                }
            }

			// Any batch that isn't a summon ends the fish-tide state and clears the tide mask on
			// the local gun.
			if (msg.Flag != 6)
			{
				isYuChaoCome = false;
				var gunMgr = GunMgr.Get();
				// myGun 0 means there is no local gun. Otherwise the number is 1-based, so the
				// panel index is myGun - 1.
				if (gunMgr != null && gunMgr.myGun != 0)
					gunMgr.panelGunList[gunMgr.myGun - 1].HuoZHongMask(isYuChaoCome);
			}

        }

		/// <summary>
		/// Clears every fish except belongType 4 and all bubbles before the formation starts. Then
		/// it raises the tide and lock flags and builds the formation named in the message.
		/// </summary>
		private void CreateFormation(byte[] data) {
			DespawnAllFish2();
			QiPaoMgr.Get().DespawnAll();
			Debug.Log("鱼潮来袭！！！！！！！！！！！！！！！！！！！！！");
			isYuChaoCome = true;
			isLock = true;
			var f = Formation.Parser.ParseFrom(data);
            CreateFormation(f.Fmt);
        }

		/// <summary>
		/// The public FishDie overload below does all the death work. This handler only parses the
		/// message.
		/// </summary>
		private void FishDie(byte[] data) {
			var msg = FishDead.Parser.ParseFrom(data);
			if(msg != null)
				FishDie(msg);
		}

		/// <summary>
		/// Kills each listed fish that still exists, shows the prize text for the local seat, and
		/// queues a lucky disk on the killer's gun panel after 0.8 seconds.
		/// </summary>
		public void FishDieBySkill(byte[] data)
		{
            var skillInfo = SkillKillFish.Parser.ParseFrom(data);
			// gunId is 1-based, and ZhuanFan subtracts 1 to index the gun panels.
			int gunId = skillInfo.Seatid + 1;
			for (int i = 0; i < skillInfo.DeadFish.Count; i++)
			{
				FishBehaviour fishCS = GetFishById(skillInfo.DeadFish[i]);
                if (fishCS == null)
                    continue;
                fishCS.Die();
			}

			// Both sides add 1 to the 0-based seat, so this checks whether the local player used
			// the skill.
			if (gunId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
			{
				// Bet 0 and no boss are passed. The zero-second wait only moves the text out of
				// the current call.
				StartCoroutine(CreatePrizeFont(0, false, skillInfo.Score));
			}

			StartCoroutine(ZhuanFan(gunId, skillInfo.Score));
		}
       
        /// <summary>
        /// Takes the same bet, boss flag and score that PrizeFontMgr.CreatePrizeFont expects, after
        /// the given wait.
        /// </summary>
        private IEnumerator CreatePrizeFont(int bet, bool hasBoss,int score)
        {
            yield return new WaitForSeconds(0f);

            PrizeFontMgr.Get().CreatePrizeFont(bet, hasBoss, score);
        }

		private IEnumerator ZhuanFan(int seatid, int score)
		{
			yield return new WaitForSeconds(0.8f);
			// A disk with style 10 is queued for the seat after 0.8 seconds.
			GunMgr.Get().panelGunList[seatid - 1].AddLuckyDisk(new LuckyDiskInfo(score, 10), 0);
			// When a disk is already showing, the new one only stays queued on the panel.
			if (GunMgr.Get().panelGunList[seatid - 1].isShowingLuckyDisk == false)
			{
				GunMgr.Get().panelGunList[seatid - 1].ShowLuckyDisk();
			}
		}

		/// <summary>
		/// Rebuilds a formation as if it had started pastTime seconds ago. Each sub either waits
		/// less or resumes partway through its fish, and ids match those CreateFormation would have
		/// given.
		/// </summary>
		public void RecoveryFromation(int fishFormationId, float pastTime)
		{
			// Formation ids arrive 1-based and the table is 0-based. The subs are changed in place
			// here.
			PathFormationSub[] subs = FishPathMgr.GetPathFormationData(fishFormationId - 1).subs;

            for (int i = 0; i < subs.Length; ++i) {
				// The sub has not started yet. Only its remaining delay shrinks, and pastFishCount
				// keeps whatever value the shared sub data already holds.
				if (pastTime <= subs[i].delay) {
					// Example: a delay of 3.0 and pastTime of 1.0 leave 2.0 seconds to wait before
					// that sub spawns.
					subs[i].delay -= pastTime;
				} else {
					// A non-positive interval would make the division below infinite or NaN, so it
					// falls back to 0.75 seconds.
					if(subs[i].interval <= 0)
                        subs[i].interval = 0.75f;
                    
					// The fish already spawned in the time since the sub's delay ended. Example:
					// pastTime 2.0, delay 0 and interval 0.75 give ceil(2.67) = 3.
					subs[i].pastFishCount = (int)Mathf.Ceil((pastTime - subs[i].delay) /  subs[i].interval);
					subs[i].delay = 0;

					// Clamped so a sub whose fish have all passed spawns nothing on recovery.
					if (subs[i].pastFishCount > subs[i].fishCount) {
						subs[i].pastFishCount = subs[i].fishCount;
					}
				}
			}

			// The ids run on across all subs, skipped or not, so each resumed fish lands on the
			// same id it would have had in a full run.
			int startIndex = 0;
			for (int i = 0; i < subs.Length; ++i) {
				// Only subs with fish left are resumed; ids run on across all subs as in CreateFormation.
				if (subs[i].pastFishCount >= 0 && subs[i].pastFishCount < subs[i].fishCount) {
					StartCoroutine(RecoverySub(subs[i], startIndex));
				}
				startIndex += subs[i].fishCount;
			}
		}
		
		private IEnumerator RecoverySub(PathFormationSub subInfo, int startIndex) {

			// A resumed sub had its delay set to 0 above, so it starts spawning at once. A delayed
			// sub waits out what is left.
			yield return new WaitForSeconds(subInfo.delay);
            int fishIndex = startIndex;
            // Spawning resumes at pastFishCount, and each id is startIndex + i, so a fish keeps
            // the id it has at that place in the sub.
            for (int i = subInfo.pastFishCount; i < subInfo.fishCount; i++) {
                CreateFormationFish(subInfo.fishes[0], fishIndex + i, subInfo);
                yield return new WaitForSeconds(subInfo.interval);
            }

			yield return null;
		}



		///////////////
		
		// 获得鱼名字
		public static String GetFishNameByType(int fishType, float speed) 
		{
			// 初始化鱼数据
			InitFishInfoMap();
			FishInfo info = null;
            // An unknown type gives an empty name and leaves the table unchanged.
            if (!fishInfoMap.TryGetValue((FishType)fishType, out info))
            {
                return "";
            }
			// A positive speed overwrites the shared info, so later spawns of this type use it
			// too.
			if (speed > 0)
				info.speed = speed;
			return info.name;
		}

		private List<GameObject> YuLeiBoomEffect = new List<GameObject>();
		/// <summary>
		/// Every entry is a separate FishInfo object. A speed change through GetFishNameByType
		/// therefore affects only that one type.
		/// </summary>
		private static void InitFishInfoMap()
		{

			// The map is static and filled once, and it is shared by all instances and the static
			// name lookup.
			if (fishInfoMap.Count > 0)
			{
				return;
			}
			//coin
			fishInfoMap[FishType.小刺豚] = new FishInfo("小刺豚", FishType.Unknown,0, 1, 0, 2, new Vector2(6.6f, 5f), 1.2f, "", "","");
			fishInfoMap[FishType.黄鳊鱼] = new FishInfo("黄鳊鱼", FishType.Unknown,0, 1, 1, 3, new Vector2(6.68f, 5.07f), 1.2f, "", "","");
			fishInfoMap[FishType.蓝鳊鱼] = new FishInfo("蓝鳊鱼", FishType.Unknown,0, 1, 2, 4, new Vector2(6.68f, 5.08f), 1.2f, "", "","");
			fishInfoMap[FishType.大耳鱼] = new FishInfo("大耳鱼", FishType.Unknown,0, 1, 3, 5, new Vector2(6.77f, 5.19f), 1.2f, "", "","");
			fishInfoMap[FishType.小丑鱼] = new FishInfo("小丑鱼", FishType.Unknown,0, 1, 4, 6, new Vector2(6.68f, 5.09f), 1.1f, "", "","");
			fishInfoMap[FishType.紫鳊鱼] = new FishInfo("紫鳊鱼", FishType.Unknown,0, 1, 5, 8, new Vector2(6.71f, 5.1f), 1.1f, "", "","");
			fishInfoMap[FishType.孔雀鱼] = new FishInfo("孔雀鱼", FishType.Unknown,0, 1, 6, 10, new Vector2(6.79f, 5.18f), 1.1f, "", "","");
			// The 秘境 entries reuse the base names and numbers, so they spawn the same prefabs as
			// their base types.
			fishInfoMap[FishType.秘境小刺豚] = new FishInfo("小刺豚", FishType.Unknown,0, 1, 0, 2, new Vector2(6.6f, 5f), 1.2f, "", "","");
			fishInfoMap[FishType.秘境黄鳊鱼] = new FishInfo("黄鳊鱼", FishType.Unknown,0, 1, 1, 3, new Vector2(6.68f, 5.07f), 1.2f, "", "","");
			fishInfoMap[FishType.秘境蓝鳊鱼] = new FishInfo("蓝鳊鱼", FishType.Unknown,0, 1, 2, 4, new Vector2(6.68f, 5.08f), 1.2f, "", "","");
			fishInfoMap[FishType.秘境大耳鱼] = new FishInfo("大耳鱼", FishType.Unknown,0, 1, 3, 5, new Vector2(6.77f, 5.19f), 1.2f, "", "","");
			fishInfoMap[FishType.秘境小丑鱼] = new FishInfo("小丑鱼", FishType.Unknown,0, 1, 4, 6, new Vector2(6.68f, 5.09f), 1.1f, "", "","");
			fishInfoMap[FishType.秘境紫鳊鱼] = new FishInfo("紫鳊鱼", FishType.Unknown,0, 1, 5, 8, new Vector2(6.71f, 5.1f), 1.1f, "", "","");
			fishInfoMap[FishType.秘境孔雀鱼] = new FishInfo("孔雀鱼", FishType.Unknown,0, 1, 6, 10, new Vector2(6.79f, 5.18f), 1.1f, "", "","");

			fishInfoMap[FishType.蓝鲷鱼] = new FishInfo("蓝鲷鱼", FishType.Unknown,0, 2, 7, 12, new Vector2(6.97f, 5.36f), 1f, "", "","");
			fishInfoMap[FishType.熊猫鱼] = new FishInfo("熊猫鱼", FishType.Unknown,0, 2, 8, 14, new Vector2(7.03f, 5.43f), 1f, "", "","");
			fishInfoMap[FishType.河豚] = new FishInfo("河豚", FishType.Unknown,0, 2, 9, 16, new Vector2(6.96f, 5.33f), 1f, "", "","");
			fishInfoMap[FishType.马夫鱼] = new FishInfo("马夫鱼", FishType.Unknown,0, 2, 10, 18, new Vector2(7.05f, 5.45f), 1f, "", "","");
			fishInfoMap[FishType.飞鱼] = new FishInfo("飞鱼", FishType.Unknown,0, 2, 11, 20, new Vector2(7.05f, 5.46f), 1f, "", "","");
			fishInfoMap[FishType.鲇鱼] = new FishInfo("鲇鱼", FishType.Unknown,0, 2, 12, 25, new Vector2(7.13f, 5.52f), 1f, "", "","");
			fishInfoMap[FishType.长嘴鱼] = new FishInfo("长嘴鱼", FishType.Unknown,0, 2, 13, 30, new Vector2(7.08f, 5.49f), 1f, "", "","");
			fishInfoMap[FishType.秘境蓝鲷鱼] = new FishInfo("蓝鲷鱼", FishType.Unknown,0, 2, 7, 12, new Vector2(6.97f, 5.36f), 1f, "", "","");
			fishInfoMap[FishType.秘境熊猫鱼] = new FishInfo("熊猫鱼", FishType.Unknown,0, 2, 8, 14, new Vector2(7.03f, 5.43f), 1f, "", "","");
			fishInfoMap[FishType.秘境河豚] = new FishInfo("河豚", FishType.Unknown,0, 2, 9, 16, new Vector2(6.96f, 5.33f), 1f, "", "","");
			fishInfoMap[FishType.秘境马夫鱼] = new FishInfo("马夫鱼", FishType.Unknown,0, 2, 10, 18, new Vector2(7.05f, 5.45f), 1f, "", "","");
			fishInfoMap[FishType.秘境飞鱼] = new FishInfo("飞鱼", FishType.Unknown,0, 2, 11, 20, new Vector2(7.05f, 5.46f), 1f, "", "","");
			fishInfoMap[FishType.秘境鲇鱼] = new FishInfo("鲇鱼", FishType.Unknown,0, 2, 12, 25, new Vector2(7.13f, 5.52f), 1f, "", "","");
			fishInfoMap[FishType.秘境长嘴鱼] = new FishInfo("长嘴鱼", FishType.Unknown,0, 2, 13, 30, new Vector2(7.08f, 5.49f), 1f, "", "","");

			fishInfoMap[FishType.剑鱼] = new FishInfo("剑鱼", FishType.Unknown,0, 3, 14, 60, new Vector2(7.7f, 6.1f), 0.6f, "", "","");
			fishInfoMap[FishType.魔鬼鱼] = new FishInfo("魔鬼鱼", FishType.Unknown,0, 3, 15, 60, new Vector2(7.41f, 5.81f), 0.6f, "", "","");
			fishInfoMap[FishType.海豚] = new FishInfo("海豚", FishType.Unknown,0, 3, 16, 60, new Vector2(7.82f, 6.23f), 0.6f, "", "","");
			fishInfoMap[FishType.美人鱼] = new FishInfo("美人鱼", FishType.Unknown,0, 3, 17, 80, new Vector2(7.9f, 6.31f), 0.6f, "", "","");
			fishInfoMap[FishType.锯鳐] = new FishInfo("锯鳐", FishType.Unknown,0, 3, 18, 100, new Vector2(8.24f, 6.65f), 0.6f, "", "","");
			fishInfoMap[FishType.鲨鱼] = new FishInfo("鲨鱼", FishType.Unknown,0, 3, 19, 120, new Vector2(8.22f, 6.63f), 0.6f, "", "","");
			fishInfoMap[FishType.章鱼] = new FishInfo("章鱼", FishType.Unknown,0, 3, 19, 120, new Vector2(8.22f, 6.63f), 0.6f, "", "","");
			fishInfoMap[FishType.水母] = new FishInfo("水母", FishType.Unknown,0, 3, 19, 120, new Vector2(8.22f, 6.63f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境剑鱼] = new FishInfo("剑鱼", FishType.Unknown,0, 3, 14, 60, new Vector2(7.7f, 6.1f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境魔鬼鱼] = new FishInfo("魔鬼鱼", FishType.Unknown,0, 3, 15, 60, new Vector2(7.41f, 5.81f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境海豚] = new FishInfo("海豚", FishType.Unknown,0, 3, 16, 60, new Vector2(7.82f, 6.23f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境美人鱼] = new FishInfo("美人鱼", FishType.Unknown,0, 3, 17, 80, new Vector2(7.9f, 6.31f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境锯鳐] = new FishInfo("锯鳐", FishType.Unknown,0, 3, 18, 100, new Vector2(8.24f, 6.65f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境鲨鱼] = new FishInfo("鲨鱼", FishType.Unknown,0, 3, 19, 120, new Vector2(8.22f, 6.63f), 0.6f, "", "","");

			// Boss-like entries here add two voice keys, a skeleton name and a trailing float that
			// the smaller fish above leave empty or omit.
			fishInfoMap[FishType.安康鱼] = new FishInfo("安康鱼", FishType.Unknown,0, 4, 20, 300, new Vector2(9.65f, 8.03f), 0.3f, "", "","ankangSkelet", 3f);
			fishInfoMap[FishType.海马将军] = new FishInfo("海马将军", FishType.Unknown,0, 4, 21, 500, new Vector2(9.25f, 7.6f), 0.3f, "voice_05", "voice_06","haimaSkelet",1.65f);
			fishInfoMap[FishType.朱雀] = new FishInfo("朱雀", FishType.Unknown,0, 4, 22, 600, new Vector2(8.6f, 7f), 0.3f, "voice_29", "voice_30", "ZhuqueSkelet",1.9f);
			fishInfoMap[FishType.沉船舰长] = new FishInfo("沉船舰长", FishType.Unknown,0, 4, 23, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_03", "voice_04", "chenchuangjianzhangSkelet", 1.1f);
			//二代
			fishInfoMap[FishType.至尊海马将军] = new FishInfo("至尊海马将军", FishType.Unknown,0, 4, 21, 500, new Vector2(9.25f, 7.6f), 0.3f, "voice_05", "voice_06", "haimaSkelet", 1.65f);
			fishInfoMap[FishType.至尊朱雀] = new FishInfo("至尊朱雀", FishType.Unknown,0, 4, 22, 600, new Vector2(8.6f, 7f), 0.3f, "voice_29", "voice_30", "ZhuqueSkelet", 1.9f);
			fishInfoMap[FishType.至尊沉船舰长] = new FishInfo("至尊沉船舰长", FishType.Unknown,0, 4, 23, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_03", "voice_04", "chenchuangjianzhangSkelet", 1.1f);
			//特殊
			fishInfoMap[FishType.螃蟹] = new FishInfo("螃蟹", FishType.Unknown,0, 4, 24, 1000, new Vector2(8.25f, 6.59f), 0.3f, "", "","");

			fishInfoMap[FishType.冰霜灵狐] = new FishInfo("冰霜灵狐", FishType.Unknown,0, 4, 41, 2, new Vector2(8.25f, 6.59f), 0.3f, "voice_23", "voice_24", "",2.5f);
			fishInfoMap[FishType.烈焰灵狐] = new FishInfo("烈焰灵狐", FishType.Unknown,0, 4, 42, 3, new Vector2(8.25f, 6.59f), 0.3f, "voice_07", "voice_08", "",2.5f);
			fishInfoMap[FishType.雷霆灵狐] = new FishInfo("雷霆灵狐", FishType.Unknown,0, 4, 43, 4, new Vector2(8.25f, 6.59f), 0.3f, "voice_13", "voice_14", "",2.5f);
			//二代
			fishInfoMap[FishType.至尊冰霜灵狐] = new FishInfo("至尊冰霜灵狐", FishType.Unknown,0, 4, 41, 2, new Vector2(8.25f, 6.59f), 0.3f, "voice_23", "voice_24", "", 2.5f);
			fishInfoMap[FishType.至尊烈焰灵狐] = new FishInfo("至尊烈焰灵狐", FishType.Unknown,0, 4, 42, 3, new Vector2(8.25f, 6.59f), 0.3f, "voice_07", "voice_08", "", 2.5f);
			fishInfoMap[FishType.至尊雷霆灵狐] = new FishInfo("至尊雷霆灵狐", FishType.Unknown,0, 4, 43, 4, new Vector2(8.25f, 6.59f), 0.3f, "voice_13", "voice_14", "", 2.5f);

			//蟹王
			fishInfoMap[FishType.霸王蟹] = new FishInfo("霸王蟹", FishType.Unknown, 0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "", "", "");

			fishInfoMap[FishType.金猪] = new FishInfo("金猪", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "", "","");
			fishInfoMap[FishType.银龙] = new FishInfo("银龙", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_25", "voice_26", "yinlongSkelet", 5f);
			fishInfoMap[FishType.银龙加强版] = new FishInfo("银龙加强版", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_25", "voice_26", "yinlongSkelet", 5f);
			fishInfoMap[FishType.金龙] = new FishInfo("金龙", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_11", "voice_12", "jinglongSkelet", 5f);
			fishInfoMap[FishType.金龙加强版] = new FishInfo("金龙加强版", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_11", "voice_12", "jinglongSkelet", 5f);
			fishInfoMap[FishType.金龙最强版] = new FishInfo("金龙最强版", FishType.Unknown,0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_11", "voice_12", "jinglongSkelet", 5f);
			fishInfoMap[FishType.机甲狂鲨] = new FishInfo("机甲狂鲨", FishType.Unknown,0, 4, 41, 800, new Vector2(8f, 6.4f), 0.3f, "voice_09", "voice_10", "jijiakuangshaSkelet", 2.5f);
			fishInfoMap[FishType.章鱼博士] = new FishInfo("章鱼博士", FishType.Unknown,0, 4, 42, 300, new Vector2(9.65f, 8.03f), 0.3f, "voice_27", "voice_28", "zhangyuboshiSkelet", 2f);
			fishInfoMap[FishType.人鱼女皇] = new FishInfo("人鱼女皇", FishType.Unknown,0, 4, 43, 500, new Vector2(9.25f, 7.6f), 0.3f, "voice_19", "voice_20", "renyunvhuangSkelet", 1.6f);
			fishInfoMap[FishType.玄武] = new FishInfo("玄武", FishType.Unknown,0, 4, 44, 600, new Vector2(8.6f, 7f), 0.3f, "voice_21", "voice_22", "xuanwuSkelet", 1.6f);
			fishInfoMap[FishType.牛魔王] = new FishInfo("牛魔王", FishType.Unknown,0, 4, 45, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_15", "voice_16", "niumowangSkelet", 2.4f);
			fishInfoMap[FishType.雷龙] = new FishInfo("雷龙", FishType.Unknown, 0, 4, 46, 800, new Vector2(9.4f, 7.81f), 0.3f, "", "", "");
			fishInfoMap[FishType.秘境章鱼博士] = new FishInfo("章鱼博士", FishType.Unknown,0, 4, 42, 300, new Vector2(9.65f, 8.03f), 0.3f, "voice_27", "voice_28", "zhangyuboshiSkelet", 2f);
			fishInfoMap[FishType.秘境人鱼女皇] = new FishInfo("人鱼女皇", FishType.Unknown,0, 4, 43, 500, new Vector2(9.25f, 7.6f), 0.3f, "voice_19", "voice_20", "renyunvhuangSkelet", 1.6f);
			fishInfoMap[FishType.秘境玄武] = new FishInfo("玄武", FishType.Unknown,0, 4, 44, 600, new Vector2(8.6f, 7f), 0.3f, "voice_21", "voice_22", "xuanwuSkelet", 1.6f);
			fishInfoMap[FishType.秘境牛魔王] = new FishInfo("牛魔王", FishType.Unknown,0, 4, 45, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_15", "voice_16", "niumowangSkelet", 2.4f);
			fishInfoMap[FishType.秘境神龙] = new FishInfo("金龙", FishType.Unknown, 0, 4, 90, 9999, new Vector2(9.65f, 8.03f), 0.3f, "voice_11", "voice_12", "shenlongSkelet", 5f);

			fishInfoMap[FishType.金安康鱼] = new FishInfo("金安康鱼", FishType.Unknown,0, 6, 29, 120, new Vector2(7.8f, 6.2f), 0.6f, "", "","");
			fishInfoMap[FishType.金魔鬼鱼] = new FishInfo("金魔鬼鱼", FishType.Unknown,0, 6, 30, 120, new Vector2(8.02f, 6.42f), 0.6f, "", "","");
			fishInfoMap[FishType.黄金锯鳐] = new FishInfo("黄金锯鳐", FishType.Unknown,0, 6, 31, 120, new Vector2(8.17f, 6.58f), 0.5f, "", "","");
			fishInfoMap[FishType.黄金鲨鱼] = new FishInfo("黄金鲨鱼", FishType.Unknown,0, 6, 32, 150, new Vector2(8.21f, 5.585f), 0.5f, "", "","");
			fishInfoMap[FishType.远古神龟] = new FishInfo("远古神龟", FishType.Unknown,0, 6, 33, 200, new Vector2(8f, 6.4f), 0.5f, "", "","");
			fishInfoMap[FishType.秘境金安康鱼] = new FishInfo("金安康鱼", FishType.Unknown,0, 6, 29, 120, new Vector2(7.8f, 6.2f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境金魔鬼鱼] = new FishInfo("金魔鬼鱼", FishType.Unknown,0, 6, 30, 120, new Vector2(8.02f, 6.42f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境黄金锯鳐] = new FishInfo("黄金锯鳐", FishType.Unknown,0, 6, 31, 120, new Vector2(8.17f, 6.58f), 0.5f, "", "","");
			fishInfoMap[FishType.秘境黄金鲨鱼] = new FishInfo("黄金鲨鱼", FishType.Unknown,0, 6, 32, 150, new Vector2(8.21f, 5.585f), 0.5f, "", "","");
			fishInfoMap[FishType.秘境远古神龟] = new FishInfo("远古神龟", FishType.Unknown,0, 6, 33, 200, new Vector2(8f, 6.4f), 0.5f, "", "","");
			
			fishInfoMap[FishType.机甲安康鱼] = new FishInfo("机甲安康鱼", FishType.Unknown,0, 3, 34, 35, new Vector2(7.8f, 6.2f), 0.6f, "", "","");
			fishInfoMap[FishType.机甲魔鬼鱼] = new FishInfo("机甲魔鬼鱼", FishType.Unknown,0, 3, 35, 40, new Vector2(8.02f, 6.42f), 0.6f, "", "","");
			fishInfoMap[FishType.机甲锯鳐] = new FishInfo("机甲锯鳐", FishType.Unknown, 0, 3, 36, 80, new Vector2(8.17f, 6.58f), 0.5f, "", "", "");
			fishInfoMap[FishType.机甲鲨鱼] = new FishInfo("机甲鲨鱼", FishType.Unknown, 0, 3, 37, 100, new Vector2(8.21f, 5.585f), 0.5f, "", "", "");			
			fishInfoMap[FishType.秘境机甲安康鱼] = new FishInfo("机甲安康鱼", FishType.Unknown,0, 3, 34, 35, new Vector2(7.8f, 6.2f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境机甲魔鬼鱼] = new FishInfo("机甲魔鬼鱼", FishType.Unknown,0, 3, 35, 40, new Vector2(8.02f, 6.42f), 0.6f, "", "","");
			fishInfoMap[FishType.秘境机甲锯鳐] = new FishInfo("机甲锯鳐", FishType.Unknown,0, 3, 36, 80, new Vector2(8.17f, 6.58f), 0.5f, "", "","");
			fishInfoMap[FishType.秘境机甲鲨鱼] = new FishInfo("机甲鲨鱼", FishType.Unknown,0, 3, 37, 100, new Vector2(8.21f, 5.585f), 0.5f, "", "","");

			// Apart from the group entries, the 同类 entries are the only ones whose second argument
			// is a real type instead of Unknown. Each names the base fish it belongs to.
			fishInfoMap[FishType.同类小刺豚] = new FishInfo("同类小刺豚", FishType.小刺豚,0, 8, 34, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类黄鳊鱼] = new FishInfo("同类黄鳊鱼", FishType.黄鳊鱼,0, 8, 35, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类蓝鳊鱼] = new FishInfo("同类蓝鳊鱼", FishType.蓝鳊鱼, 0, 8, 36, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类大耳鱼] = new FishInfo("同类大耳鱼", FishType.大耳鱼, 0, 8, 37, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类小丑鱼] = new FishInfo("同类小丑鱼", FishType.小丑鱼, 0, 8, 38, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类紫鳊鱼] = new FishInfo("同类紫鳊鱼", FishType.紫鳊鱼, 0, 8, 39, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.同类孔雀鱼] = new FishInfo("同类孔雀鱼", FishType.孔雀鱼, 0, 8, 40, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");

			fishInfoMap[FishType.秘境同类小刺豚] = new FishInfo("同类小刺豚", FishType.小刺豚, 0, 8, 34, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类黄鳊鱼] = new FishInfo("同类黄鳊鱼", FishType.黄鳊鱼, 0, 8, 35, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类蓝鳊鱼] = new FishInfo("同类蓝鳊鱼", FishType.蓝鳊鱼, 0, 8, 36, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类大耳鱼] = new FishInfo("同类大耳鱼", FishType.大耳鱼, 0, 8, 37, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类小丑鱼] = new FishInfo("同类小丑鱼", FishType.小丑鱼, 0, 8, 38, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类紫鳊鱼] = new FishInfo("同类紫鳊鱼", FishType.紫鳊鱼, 0, 8, 39, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "","");
			fishInfoMap[FishType.秘境同类孔雀鱼] = new FishInfo("同类孔雀鱼", FishType.孔雀鱼, 0, 8, 40, 50, new Vector2(7.44f, 4.64f), 0.8f, "", "", "");

			fishInfoMap[FishType.大三元小刺豚] = new FishInfo("大三元小刺豚", FishType.Unknown, 0, 7, 41, 9, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大三元大耳鱼] = new FishInfo("大三元大耳鱼", FishType.Unknown, 0, 7, 42, 18, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大三元蓝鲷鱼] = new FishInfo("大三元蓝鲷鱼", FishType.Unknown, 0, 7, 43, 30, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大三元马夫鱼] = new FishInfo("大三元马夫鱼", FishType.Unknown, 0, 7, 44, 54, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");

			fishInfoMap[FishType.大四喜小刺豚] = new FishInfo("大四喜小刺豚", FishType.Unknown, 0, 9, 45, 12, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大四喜大耳鱼] = new FishInfo("大四喜大耳鱼", FishType.Unknown, 0, 9, 46, 24, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大四喜蓝鲷鱼] = new FishInfo("大四喜蓝鲷鱼", FishType.Unknown, 0, 9, 47, 40, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.大四喜马夫鱼] = new FishInfo("大四喜马夫鱼", FishType.Unknown, 0, 9, 48, 72, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");

			fishInfoMap[FishType.秘境大三元小刺豚] = new FishInfo("大三元小刺豚", FishType.Unknown, 0, 7, 41, 9, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大三元大耳鱼] = new FishInfo("大三元大耳鱼", FishType.Unknown, 0, 7, 42, 18, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大三元蓝鲷鱼] = new FishInfo("大三元蓝鲷鱼", FishType.Unknown, 0, 7, 43, 30, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大三元马夫鱼] = new FishInfo("大三元马夫鱼", FishType.Unknown, 0, 7, 44, 54, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");

			fishInfoMap[FishType.秘境大四喜小刺豚] = new FishInfo("大四喜小刺豚", FishType.Unknown, 0, 9, 45, 12, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大四喜大耳鱼] = new FishInfo("大四喜大耳鱼", FishType.Unknown, 0, 9, 46, 24, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大四喜蓝鲷鱼] = new FishInfo("大四喜蓝鲷鱼", FishType.Unknown, 0, 9, 47, 40, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境大四喜马夫鱼] = new FishInfo("大四喜马夫鱼", FishType.Unknown, 0, 9, 48, 72, new Vector2(7.9f, 5.2f), 0.7f, "", "", "");

			fishInfoMap[FishType.能量鱼] = new FishInfo("能量鱼", FishType.Unknown,0, 11, 48, 72, new Vector2(7.9f, 5.2f), 0.8f, "", "","");

			// Each group entry passes its own type as the second argument and its number, 1 to 28,
			// as the third. CreateGroupFish reads info.groupIndex and subtracts 1 to index the
			// group table.
			fishInfoMap[FishType.鱼组1] = new FishInfo("鱼组1", FishType.鱼组1, 1, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组2] = new FishInfo("鱼组2", FishType.鱼组2, 2, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组3] = new FishInfo("鱼组3", FishType.鱼组3, 3, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组4] = new FishInfo("鱼组4", FishType.鱼组4, 4, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组5] = new FishInfo("鱼组5", FishType.鱼组5, 5, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组6] = new FishInfo("鱼组6", FishType.鱼组6, 6, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组7] = new FishInfo("鱼组7", FishType.鱼组7, 7, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组8] = new FishInfo("鱼组8", FishType.鱼组8, 8, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组9] = new FishInfo("鱼组9", FishType.鱼组9, 9, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组10] = new FishInfo("鱼组10", FishType.鱼组10, 10, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组11] = new FishInfo("鱼组11", FishType.鱼组11, 11, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组12] = new FishInfo("鱼组12", FishType.鱼组12, 12, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组13] = new FishInfo("鱼组13", FishType.鱼组13, 13, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组14] = new FishInfo("鱼组14", FishType.鱼组14, 14, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组15] = new FishInfo("鱼组15", FishType.鱼组15, 15, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组16] = new FishInfo("鱼组16", FishType.鱼组16, 16, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组17] = new FishInfo("鱼组17", FishType.鱼组17, 17, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组18] = new FishInfo("鱼组18", FishType.鱼组18, 18, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组19] = new FishInfo("鱼组19", FishType.鱼组19, 19, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组20] = new FishInfo("鱼组20", FishType.鱼组20, 20, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组21] = new FishInfo("鱼组21", FishType.鱼组21, 21, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组22] = new FishInfo("鱼组22", FishType.鱼组22, 22, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组23] = new FishInfo("鱼组23", FishType.鱼组23, 23, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组24] = new FishInfo("鱼组24", FishType.鱼组24, 24, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组25] = new FishInfo("鱼组25", FishType.鱼组25, 25, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组26] = new FishInfo("鱼组26", FishType.鱼组26, 26, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组27] = new FishInfo("鱼组27", FishType.鱼组27, 27, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.鱼组28] = new FishInfo("鱼组28", FishType.鱼组28, 28, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");

			// The 秘境 groups repeat the numbers 1 to 28 and the base names, so they share prefabs
			// with 鱼组1 to 鱼组28.
			fishInfoMap[FishType.秘境鱼组1] = new FishInfo("鱼组1", FishType.秘境鱼组1, 1, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组2] = new FishInfo("鱼组2", FishType.秘境鱼组2, 2, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组3] = new FishInfo("鱼组3", FishType.秘境鱼组3, 3, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组4] = new FishInfo("鱼组4", FishType.秘境鱼组4, 4, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组5] = new FishInfo("鱼组5", FishType.秘境鱼组5, 5, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组6] = new FishInfo("鱼组6", FishType.秘境鱼组6, 6, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组7] = new FishInfo("鱼组7", FishType.秘境鱼组7, 7, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组8] = new FishInfo("鱼组8", FishType.秘境鱼组8, 8, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组9] = new FishInfo("鱼组9", FishType.秘境鱼组9, 9, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组10] = new FishInfo("鱼组10", FishType.秘境鱼组10, 10, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组11] = new FishInfo("鱼组11", FishType.秘境鱼组11, 11, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组12] = new FishInfo("鱼组12", FishType.秘境鱼组12, 12, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组13] = new FishInfo("鱼组13", FishType.秘境鱼组13, 13, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组14] = new FishInfo("鱼组14", FishType.秘境鱼组14, 14, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组15] = new FishInfo("鱼组15", FishType.秘境鱼组15, 15, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组16] = new FishInfo("鱼组16", FishType.秘境鱼组16, 16, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组17] = new FishInfo("鱼组17", FishType.秘境鱼组17, 17, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组18] = new FishInfo("鱼组18", FishType.秘境鱼组18, 18, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组19] = new FishInfo("鱼组19", FishType.秘境鱼组19, 19, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组20] = new FishInfo("鱼组20", FishType.秘境鱼组20, 20, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组21] = new FishInfo("鱼组21", FishType.秘境鱼组21, 21, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组22] = new FishInfo("鱼组22", FishType.秘境鱼组22, 22, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组23] = new FishInfo("鱼组23", FishType.秘境鱼组23, 23, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组24] = new FishInfo("鱼组24", FishType.秘境鱼组24, 24, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组25] = new FishInfo("鱼组25", FishType.秘境鱼组25, 25, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组26] = new FishInfo("鱼组26", FishType.秘境鱼组26, 26, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组27] = new FishInfo("鱼组27", FishType.秘境鱼组27, 27, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");
			fishInfoMap[FishType.秘境鱼组28] = new FishInfo("鱼组28", FishType.秘境鱼组28, 28, 10, 41, 9, new Vector2(8f, 5.2f), 0.7f, "", "", "");

			// The 龙珠 and 至尊 龙珠 entries share every number except their name, so they differ only
			// in prefab.
			fishInfoMap[FishType.一星龙珠] = new FishInfo("一星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.二星龙珠] = new FishInfo("二星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.四星龙珠] = new FishInfo("四星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.三星龙珠] = new FishInfo("三星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.五星龙珠] = new FishInfo("五星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.六星龙珠] = new FishInfo("六星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");
			fishInfoMap[FishType.七星龙珠] = new FishInfo("七星龙珠", FishType.Unknown,0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "","");

			//二代
			fishInfoMap[FishType.至尊一星龙珠] = new FishInfo("至尊一星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊二星龙珠] = new FishInfo("至尊二星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊四星龙珠] = new FishInfo("至尊四星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊三星龙珠] = new FishInfo("至尊三星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊五星龙珠] = new FishInfo("至尊五星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊六星龙珠] = new FishInfo("至尊六星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊七星龙珠] = new FishInfo("至尊七星龙珠", FishType.Unknown, 0, 12, 0, 40, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			//骰子
			fishInfoMap[FishType.骰子] = new FishInfo("骰子", FishType.Unknown, 0, 13, 0, 50, new Vector2(7.02f, 5.42f), 0.6f, "", "", "");
			fishInfoMap[FishType.至尊骰子] = new FishInfo("至尊骰子", FishType.Unknown, 0, 13, 0, 50, new Vector2(7.02f, 5.42f), 0.6f, "", "", "");
			//火种
			fishInfoMap[FishType.火种] = new FishInfo("火种", FishType.Unknown, 0, 14, 0, 60, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			fishInfoMap[FishType.至尊火种] = new FishInfo("至尊火种", FishType.Unknown, 0, 14, 0, 60, new Vector2(7.02f, 5.42f), 1.2f, "", "", "");
			//深海鱼雷
			fishInfoMap[FishType.深海鱼雷] = new FishInfo("深海鱼雷", FishType.Unknown, 0, 15, 60, 120, new Vector2(7.44f, 4.64f), 0.5f, "", "","");
			//宝藏轮盘
			fishInfoMap[FishType.宝藏轮盘] = new FishInfo("宝藏轮盘", FishType.Unknown, 0, 16, 48, 56, new Vector2(7.9f, 5.2f), 0.5f, "", "","");
			fishInfoMap[FishType.星辉魔女] = new FishInfo("星辉魔女", FishType.Unknown, 0, 16, 48, 60, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");
			fishInfoMap[FishType.幸运贝壳] = new FishInfo("幸运贝壳", FishType.Unknown, 0, 16, 48, 124, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");
			fishInfoMap[FishType.欢乐套鱼] = new FishInfo("欢乐套鱼", FishType.Unknown, 0, 16, 48, 49, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");
			fishInfoMap[FishType.通宝龟] = new FishInfo("通宝龟", FishType.Unknown, 0, 16, 48, 125, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");
			fishInfoMap[FishType.虚空之眼] = new FishInfo("虚空之眼", FishType.Unknown, 0, 16, 48, 125, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");
			fishInfoMap[FishType.爆破兔] = new FishInfo("爆破兔", FishType.Unknown, 0, 16, 48, 125, new Vector2(7.9f, 5.2f), 0.5f, "", "", "");

			//海神新增灵狐
			fishInfoMap[FishType.火狐] = new FishInfo("火狐", FishType.Unknown, 0, 4, 41, 800, new Vector2(8f, 6.4f), 0.3f, "voice_07", "voice_08", "huohuSkelet", 2.5f);
			fishInfoMap[FishType.雷狐] = new FishInfo("雷狐", FishType.Unknown, 0, 4, 42, 800, new Vector2(8f, 6.4f), 0.3f, "voice_13", "voice_14", "leihuSkelet", 2.5f);
			fishInfoMap[FishType.雪狐] = new FishInfo("雪狐", FishType.Unknown, 0, 4, 43, 800, new Vector2(8f, 6.4f), 0.3f, "voice_23", "voice_24", "xuehuhuSkelet", 2.5f);
			//海神新增BOSS
			fishInfoMap[FishType.海神章鱼博士] = new FishInfo("章鱼博士", FishType.Unknown, 0, 4, 44, 800, new Vector2(9.65f, 8.03f), 0.3f, "voice_27", "voice_28", "zhangyuboshiSkelet", 2f);
			fishInfoMap[FishType.海神人鱼女皇] = new FishInfo("人鱼女皇", FishType.Unknown, 0, 4, 45, 800, new Vector2(9.25f, 7.6f), 0.3f, "voice_19", "voice_20", "renyunvhuangSkelet", 1.6f);
			fishInfoMap[FishType.海神玄武] = new FishInfo("玄武", FishType.Unknown, 0, 4, 46, 800, new Vector2(8.6f, 7f), 0.3f, "voice_21", "voice_22", "xuanwuSkelet", 1.6f);
			fishInfoMap[FishType.海神牛魔王] = new FishInfo("牛魔王", FishType.Unknown, 0, 4, 47, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_15", "voice_16", "niumowangSkelet", 2.4f);
			fishInfoMap[FishType.海神银龙] = new FishInfo("银龙", FishType.Unknown, 0, 4, 90, 2000, new Vector2(9.65f, 8.03f), 0.3f, "voice_25", "voice_26", "yinlongSkelet", 5f);
			fishInfoMap[FishType.海神金龙] = new FishInfo("金龙", FishType.Unknown, 0, 4, 90, 2000, new Vector2(9.65f, 8.03f), 0.3f, "voice_11", "voice_12", "jinglongSkelet", 5f);
			fishInfoMap[FishType.白虎] = new FishInfo("白虎", FishType.Unknown, 0, 4, 37 , 800, new Vector2(9.4f, 7.81f), 0.3f, "voice_01", "voice_02", "baihuSkelet", 2f);
			//新二代老boss
			fishInfoMap[FishType.至尊人鱼女皇] = new FishInfo("人鱼女皇", FishType.Unknown, 0, 4, 35, 500, new Vector2(9.25f, 7.6f), 0.3f, "voice_19", "voice_20", "renyunvhuangSkelet", 1.6f);
			fishInfoMap[FishType.至尊玄武] = new FishInfo("玄武", FishType.Unknown, 0, 4, 36, 600, new Vector2(8.6f, 7f), 0.3f, "voice_21", "voice_22", "xuanwuSkelet", 1.6f);
			fishInfoMap[FishType.至尊牛魔王] = new FishInfo("牛魔王", FishType.Unknown, 0, 4, 37, 800, new Vector2(9.4f, 7.81f), 0.2f, "voice_15", "voice_16", "niumowangSkelet", 2.4f);

			//奖券鱼
			string[] lotterySpeak = new string[]{
			"溜了溜了，回去进货，等我哟","啊~我还会回来的！！！","不要打我了，感觉身体被掏空~"};

			// The pond entries and 奖券鱼 share one set of numbers. Only 奖券鱼 receives the
			// lotterySpeak lines as its extra argument.
			fishInfoMap[FishType.养鱼池金币鱼] = new FishInfo("养鱼池金币鱼", FishType.Unknown, 0, 15, 2, 120, new Vector2(7.24f, 4.8f), 0.5f, "", "", "");
			fishInfoMap[FishType.养鱼池魔晶鱼1] = new FishInfo("养鱼池魔晶鱼1", FishType.Unknown, 0, 15, 6, 120, new Vector2(7.24f, 4.8f), 0.5f, "", "", "");
			fishInfoMap[FishType.养鱼池魔晶鱼2] = new FishInfo("养鱼池魔晶鱼2", FishType.Unknown, 0, 15, 10, 120, new Vector2(7.24f, 4.8f), 0.5f, "", "", "");
			fishInfoMap[FishType.奖券鱼] = new FishInfo("奖券鱼", FishType.Unknown, 0, 15, 10, 120, new Vector2(7.24f, 4.8f), 0.5f, "", "", "", 0f, lotterySpeak);
        }





        /// <summary>
        /// Moves a boss onto the desk's current BossPath, starting from the head of that path. The
        /// new movement starts before the old one is returned.
        /// </summary>
        public void RestBossAttackPath(FishBehaviour boss)
		{
            // With no desk, the boss keeps its current movement.
            if (NetObjMgr.Instance.GetDesk() == null)
                return;

            int pathId = NetObjMgr.Instance.GetDesk().GetInt("BossPath");
			FishMovement oldMovement = boss.fishMovement;
			FishMovement newMovement = FishPathMgr.Get().SetFishMovement(boss, pathId);
			boss.SetFishMovement(newMovement);
			newMovement.StartMove(boss.fishInfo.speed);
			FishPathMgr.Get().DespawnSingleMovement(oldMovement);	
		}
		
		public FishBehaviour CreateBossFish(float route)
		{
			// The boss type is 20 plus the desk's BossType, and its id is always 1.
			int fishType = 20 + NetObjMgr.Instance.GetDesk().GetInt("BossType");
			int fishIndex = 1;
			int pathId = NetObjMgr.Instance.GetDesk().GetInt("BossPath");
			FishInfo info = null;
			fishInfoMap.TryGetValue((FishType)fishType, out info);
            if (info == null)
            {
                return null;
            }
			Transform prefab = fishPool.prefabs[info.name];
			Transform parent = fishPool.transform;
			Transform tran = fishPool.Spawn( prefab, parent );
			FishBehaviour fishCS = tran.GetComponent<FishBehaviour>();
			// Kept hidden for one second, then ShowBossBattleBoss shows it.
			fishCS.gameObject.SetActive(false);
			// The desk's path id is stored on the fish along with id 1 and the table info.
			fishCS.SetInfo(fishType, fishIndex, info, pathId);
			FishMovement movement = FishPathMgr.Get().SetFishMovement(fishCS, pathId);
			fishCS.SetFishMovement(movement);
			movement.StartMove(info.speed);
			// Id 1 must be free in both maps, because Dictionary.Add throws on a duplicate key.
			fishMapWithId.Add(fishIndex, fishCS);
			fishMapWithObj.Add(tran.gameObject, fishCS);
			// The path length must be positive. A float modulo by 0 gives NaN, which would then
			// reach SetMove.
			PathPointData pathData = FishPathMgr.Get().GetPathPointData(pathId);
			float length = pathData.length;
			
			// The route wraps to the path length. Example: route 250 on a path of length 100
			// starts at 50.
			movement.SetMove(route % length);
			StartCoroutine(ShowBossBattleBoss(fishCS));
			return fishCS;
		}
		
		private IEnumerator ShowBossBattleBoss(FishBehaviour fish)
		{
			yield return new WaitForSeconds(1.0f);
			fish.gameObject.SetActive(true);
		}
		
		public FishBehaviour CreateSingleFish(int fishType, int fishIndex, int pathId, float distance, bool showArrival = true) {
			// A duplicate id returns null, and callers skip it.
			if (fishMapWithId.ContainsKey(fishIndex)) {
				return null;
			}
			FishInfo info = null;
            fishInfoMap.TryGetValue((FishType)fishType, out info);
            if (info == null)
            {
                return null;
            }

			// The prefab is chosen by the table's name, so the 秘境 and other name-sharing types
			// reuse one prefab.
			Transform prefab = fishPool.prefabs[info.name];
			Transform parent = fishPool.transform;
			Transform tran = fishPool.Spawn( prefab, parent );
			FishBehaviour fishCS = tran.GetComponent<FishBehaviour>();
			fishCS.SetInfo(fishType, fishIndex, info, pathId);
			FishMovement movement = FishPathMgr.Get().SetFishMovement(fishCS, pathId);

			// With no movement, the fish is still registered in both maps, but it never moves and
			// ignores distance.
			if(movement != null)
            {
				fishCS.SetFishMovement(movement);
				// StartMove runs before the cursor is set, so the resume distance replaces the
				// start position instead of being reset by it.
				movement.StartMove(info.speed);
                // Only a positive distance resumes mid-path. Zero starts from the path start.
                if (distance > 0)
                    movement.cursor.Distance = distance;
            }
			
			fishMapWithId.Add(fishIndex, fishCS);
			fishMapWithObj.Add(tran.gameObject, fishCS);

			// Sync spawns pass false, so they skip the boss intro and transporter setup.
			if(showArrival)
            {
				// These fish types trigger the boss arrival sequence.
				if((fishType >= 21 && fishType <= 25) || fishType == 131 || (fishType >= 102 && fishType <= 109) || (fishType >= 135 && fishType <= 138) || fishType >= 148 && fishType <= 160 || fishType == 240)
				{
					GlobalCSharpCallLua.Get().BossCome(fishCS.fishType,0, info);
				}

				// Types 79 to 81 and 119 to 121 show the transporter. Every other type passes
				// false.
				fishCS.showTransporter(fishType == 79 || fishType == 80 || fishType == 81 || fishType == 119 || fishType == 120 || fishType == 121);
			}
			return fishCS;
		}
		
		// 创建集群 = fish class
		public void CreateGroupFish(int fishType, int fishIndex) {
			// Unlike the single spawn, a group has no duplicate-id check of its own. Its members
			// go through CreateFormationFish, which adds ids directly.
			FishInfo info = null;
			fishInfoMap.TryGetValue((FishType)fishType, out info);
            if (info == null)
            {
                return;
            }
			// A group with no table data spawns nothing at all.
			PathFormationData groupData = FishPathMgr.GetGroupData(info.groupIndex-1);
            if (groupData == null)
            {
                return;
            }
			PathFormationSub[] subs = groupData.subs;
			// Group members take ids right after the group's own index, fishCount consecutive ids
			// per sub. Example: index 100 with subs of 5 and 3 gives ids 101-105 and 106-108.
			int startIndex = fishIndex + 1;
			for (int i = 0; i < subs.Length; ++i) {
				// Each sub runs as its own coroutine, so the subs spawn in parallel, each on its
				// own delay and interval.
				StartCoroutine(GenerateSub(subs[i], startIndex));
				startIndex += subs[i].fishCount;
			}
		}
		
		// 在路径上创建固定阵型 = 路径ID
		public void CreateFormation(int formationIndex) {
			// 配置表下标从0开始
			PathFormationSub[] subs = FishPathMgr.GetPathFormationData(formationIndex-1).subs;

			// Formation ids start at 0 and run on across subs in order. A sub of 10 followed by a
			// sub of 6 uses 0-9, then 10-15.
			int startIndex = 0;
			// The subs are started in table order. Their start ids depend on that order, not on
			// when each sub actually spawns.
			for (int i = 0; i < subs.Length; ++i) {
				// Called once per sub, just before that sub's coroutine starts.
				GunMgr.Get().SelfUnLockFish();
				StartCoroutine(GenerateSub(subs[i], startIndex));
				startIndex += subs[i].fishCount;
			}
		}
		
		// 生成子群 = 在一条路径内批量创建（每条路径可创建多条子群）
		private IEnumerator GenerateSub(PathFormationSub subInfo, int startIndex) {
			// Each sub waits its own delay, then spawns one fish per interval.
			yield return new WaitForSeconds(subInfo.delay);

			// All of a sub's fish share startIndex as a base. The loop counter adds 0, 1, 2 and so
			// on.
			int fishIndex = startIndex;
			for (int i = 0; i < subInfo.fishCount; ++i) {
				// Only the first entry of fishes sets the type, so every fish in a sub is the same
				// type.
				CreateFormationFish(subInfo.fishes[0], fishIndex + i, subInfo);
				// The wait comes after each spawn, so after the last fish the coroutine still
				// waits one interval before it ends. StopAllCoroutines in DespawnAllFish cuts any
				// of these short.
				yield return new WaitForSeconds(subInfo.interval);
			}
			
			yield return null;
		}
		
		// 创建单个阵型鱼
		public FishBehaviour CreateFormationFish(int fishType, int fishIndex, PathFormationSub pathFormationSub) {
			// Formation fish skip the duplicate-id check. Any id used here must be free, since
			// Dictionary.Add throws on a duplicate.
			FishInfo info = null;
			fishInfoMap.TryGetValue((FishType)fishType, out info);
            if (info == null)
            {
                return null;
            }
			Transform prefab = fishPool.prefabs[info.name];
			Transform parent = fishPool.transform;
			Transform tran = fishPool.Spawn( prefab, parent );
			FishBehaviour fishCS = tran.GetComponent<FishBehaviour>();
			// Path id -1 is stored because these fish follow the sub's own path data, passed to
			// FishPathMgr below, rather than a numbered path.
			fishCS.SetInfo(fishType, fishIndex, info, -1);
			FishMovement movement = FishPathMgr.Get().SetFishMovement(fishCS, pathFormationSub);
			fishCS.SetFishMovement(movement);
			movement.StartMove(pathFormationSub.moveSpeed);
			// The speed is the sub's moveSpeed, not the type's table speed, so a formation sets
			// its own pace.
			fishMapWithId.Add(fishIndex, fishCS);
			fishMapWithObj.Add(tran.gameObject, fishCS);
			return fishCS;
		}

        #region 搜鱼函数
		public List<String> temp = new List<String>();
		/// <summary>
		/// Collects every fish within radius of a screen point. Each one plays hit feedback, and
		/// all their ids go to the server as skill 3.
		/// </summary>
		public void CircleCollider(String data, float radius)
		{
			// Example: on a 1920 by 1080 screen, x 0 and y 0 become pixel (960, 540), the screen
			// centre, before the world conversion.
			JsonObject posJson = SimpleJson.SimpleJson.DeserializeObject(data) as JsonObject;
			// The x and y in the JSON are offsets from the screen centre and are converted to
			// world space.
			Vector3 center = Camera.main.ScreenToWorldPoint(new Vector3(Utilss.GetFloat(posJson, "x", 0) + Screen.width * 0.5f, Utilss.GetFloat(posJson, "y", 0) + Screen.height * 0.5f));
		
			List<FishBehaviour> list = new List<FishBehaviour>();
			List<int> fishIds = new List<int>();

			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
            {
				Vector3 pos = pair.Value.gameObject.transform.position;
				pos.z = 0;
				// Only the 2D distance counts, since both z values are zeroed.
				center.z = 0;
				// The test is strict, so a fish exactly at the radius is left out.
				if (Vector3.Distance(center, pos) < radius)
				{
					list.Add(pair.Value);
					fishIds.Add(pair.Value.fishIndex);
					// Each fish in range shows hit feedback locally before the ids are sent.
					pair.Value.TakeDamage(false);
				}
            }

			NorvaBex.GameClient.Network.NetManager.Get().FishSkillCommitToS(3, fishIds);
		}


		/// <summary>
		/// Picks the fish inside a cone from gunPos toward firePos. The cone's length and
		/// half-angle come from the seat's gunMall entry, and the result is reported through
		/// HitFishToService with fish id -1 and the given owner.
		/// </summary>
		public void ShanXingCoiilder(int seatid, Vector3 gunPos, Vector3 firePos, long owner = -1)
		{
			List<FishBehaviour> fishList = new List<FishBehaviour>();
			List<int> fishIds = new List<int>();

			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				Vector3 pos = pair.Value.gameObject.transform.position;
				pos.z = 0;
				// Only the fish's z is zeroed here. gunPos must already lie at z 0 for this to be
				// a flat 2D distance.
				float distance = Vector3.Distance(gunPos, pos);

				// A fish exactly at gunPos normalizes to the zero vector, so its dot product is 0
				// and its angle reads as 90 degrees.
				var fireDir = firePos - gunPos;
				var fishDir = pos - gunPos;
				// The angle is measured from the fire direction, so the cone's full width is twice
				// gunMall.angle.
				float angle = Mathf.Acos(Vector3.Dot(fireDir.normalized, fishDir.normalized)) * Mathf.Rad2Deg;

				// gunMall is indexed with seatid - 1, so seatid here is 1-based.
				if (distance < SkinIndexMgr.Get().gunMall[seatid - 1].distance && angle < SkinIndexMgr.Get().gunMall[seatid - 1].angle)
				{
					fishList.Add(pair.Value);
					fishIds.Add(pair.Value.fishIndex);
				}
			}
			//碰撞发送的ID与seatID无关，为传入技能释放fishId
			GunMgr.Get().HitFishToService(-1, fishList.Count, fishIds, owner);
		}

		/// <summary>
		/// Returns the living, on-screen fish with the highest rate, or null when no fish
		/// qualifies.
		/// </summary>
		public FishBehaviour SelectRateMaxFish()
        {
			FishBehaviour maxFish= null;

			List<FishBehaviour> fishList = new List<FishBehaviour>();

            foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
            {
				// Dead, dying and off-screen fish are never picked.
				if(!pair.Value.isDead && !pair.Value.isDying && !pair.Value.isOutScreen)
				fishList.Add(pair.Value);
			}


			if (fishList.Count > 0)
            {
				maxFish = fishList[0];
				for (int i = 0; i < fishList.Count; i++)
				{
					// Ties keep the earliest fish in enumeration order.
					if (maxFish.rate < fishList[i].rate)
						maxFish = fishList[i];
				}
            }
			return maxFish;

		}

		/// <summary>
		/// Returns the ids of fish lying within xDistance of the line through gunPos and firePos.
		/// The strip is 2 × xDistance wide and has no length limit.
		/// </summary>
		public List<int> RectangleCollider(int seatid, Vector3 gunPos, Vector3 firePos, float xDistance)
		{
			List<FishBehaviour> fishList = new List<FishBehaviour>();
			List<int> fishIds = new List<int>();
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				Vector3 pos = pair.Value.gameObject.transform.position;
				pos.z = 0;
				float distance = Vector3.Distance(gunPos, pos);
				var fireDir = firePos - gunPos;
				var fishDir = pos - gunPos;
				float angle = Mathf.Acos(Vector3.Dot(fireDir.normalized, fishDir.normalized)) * Mathf.Rad2Deg;

				// This is the perpendicular distance from the fish to the fire line. Acos gives 0
				// to 180 degrees and the sine stays positive past 90, so the strip runs both ways
				// along the line.
				float xBianDistance = (Mathf.Sin(Mathf.Deg2Rad * angle) * distance);
				// The along-line distance is computed but not used in the test.
				float yBianDistance = Mathf.Cos(Mathf.Deg2Rad * angle) * distance;

				// Example: a fish 5 units from the gun and 30 degrees off the line is 5 × sin 30°
				// = 2.5 units from it, so it counts when xDistance is 3.
				if (xBianDistance < xDistance)
				{
					fishList.Add(pair.Value);
					fishIds.Add(pair.Value.fishIndex);
				}
			}

			return fishIds;
		}
		#endregion


		/// <summary>
		/// Skins 1 and 5 hit a strip whose half-width is the seat's gunMall posX. Every other skin
		/// uses the cone. Both paths report with fish id -1.
		/// </summary>
		public void UseSkill(int seatid, Vector3 gunPos, Vector3 firePos, int pifuId)
		{
			if (pifuId == 1)
			{
				var list = RectangleCollider(seatid, gunPos, firePos, SkinIndexMgr.Get().gunMall[seatid - 1].posX);

				GunMgr.Get().HitFishToService(-1, list.Count, list, -1);
			}
			else if(pifuId == 5)
            {
				var list = RectangleCollider(seatid, gunPos, firePos, SkinIndexMgr.Get().gunMall[seatid - 1].posX);

				GunMgr.Get().HitFishToService(-1, list.Count, list, -1);
			}
			else
            {
				ShanXingCoiilder(seatid, gunPos, firePos);
            }
			// The gun state is restored 4.5 seconds after the skill.
			Invoke("ResetAutoAndSuoDing", 4.5f);
		}

		/// <summary>
		/// Called by name through Invoke in UseSkill, so renaming it silently stops the delayed
		/// reset.
		/// </summary>
		public void ResetAutoAndSuoDing()
        {
			GunMgr.Get().banTouch.SetActive(false);
			GunMgr.Get().bCanFire = true;
			GunMgr.Get().bUseSkill = false;
			Debug.LogWarning("ResetAutoAndSuoDing, not using skill");
			GunMgr.Get().bRatateBySkill = false;
			// Firing is stopped unless auto mode is on.
			if (GunMgr.Get().isAuto == false)
				GunMgr.Get().StopFaPao();

			// With no positive serverTime, no fish is auto-locked.
			if (GunMgr.Get().serverTime <= 0)
				return;

			// After a skill, the highest-rate fish is locked locally and reported to the server.
			// SetSuoDing(false) then rebuilds the markers from the guns' lock targets, so the new
			// lock shows.
			FishBehaviour maxFish = SelectRateMaxFish();
			if (maxFish != null)
			{
				GunMgr.Get().SelfOnLockFish(maxFish);
				GunMgr.Get().LockFishToService(maxFish.fishIndex);
			}
			SetSuoDing(false);
		}

		#region 炸弹碰撞搜鱼
		/// <summary>
		/// Ids no longer in the map are skipped. The other fish die in the order the message lists
		/// them.
		/// </summary>
		public void FishDieByBomb(OnUseBomb onUseBomb, int bombType = -1)
		{
			for (int i = 0; i < onUseBomb.Fishindex.Count; i++)
			{
				FishBehaviour fish = GetFishById(onUseBomb.Fishindex[i]);
				if (fish != null)
				{
					// Bomb type 11 adds an extra effect on each fish.
					if (bombType == 11)		// 核爆炸弹
					{
						EffectMgr.Get().CreatePrefab(fish.transform.position, EffectType.HUOZHONG_DIEFISH, 1.8f);
					}
					fish.Die();
				}
			}
		}

		/// <summary>
		/// Maps boss types to a death-animation id. FishDie reads -1 as "no animation", which
		/// allows a lucky disk and drops at once. The base, 秘境, 海神 and 至尊 variants of one boss
		/// share an id.
		/// </summary>
		public int GetBossFishDieAnimType(FishBehaviour fish)
        {
			FishType type = (FishType)fish.fishType;

			int animType = -1;
            switch (type)
            {
				case FishType.银龙:
					animType = 102;
					break;
				case FishType.银龙加强版:
					animType = 102;
					break;
				case FishType.金龙:
					animType = 104;
					break;
				case FishType.金龙加强版:
					animType = 104;
					break;
				case FishType.金龙最强版:
					animType = 104;
					break;
				case FishType.章鱼博士:
                case FishType.秘境章鱼博士:
					animType = 135;
					break;
				case FishType.人鱼女皇:
                case FishType.秘境人鱼女皇:
					animType = 136;
					break;
				case FishType.玄武:
                case FishType.秘境玄武:
					animType = 137;
					break;
				case FishType.牛魔王:
                case FishType.秘境牛魔王:
					animType = 138;
					break;
				case FishType.海神章鱼博士:
					animType = 135;
					break;
				case FishType.海神人鱼女皇:
					animType = 136;
					break;
				case FishType.海神玄武:
					animType = 137;
					break;
				case FishType.海神牛魔王:
					animType = 138;
					break;
				case FishType.海神银龙:
					animType = 102;
					break;
				case FishType.海神金龙:
					animType = 104;
					break;

				case FishType.至尊人鱼女皇:
					animType = 136;
					break;
				case FishType.至尊玄武:
					animType = 137;
					break;
				case FishType.至尊牛魔王:
					animType = 138;
					break;

				case FishType.秘境神龙:
					animType = 240;
					break;
			}
			return animType;
		}

		/// <summary>
		/// Kills the bomb fish and then every living, on-screen fish of its contactFishType. Each
		/// one shows the same score for the given seat.
		/// </summary>
		public void DieBySameBomb(int seatId, FishBehaviour fish, long score)
		{
			fish.DieBySameBomb();
			fish.DieBySameBomb();

			// World position goes to screen pixels and is then scaled to canvas units. Example: x
			// 960 on a 1920-wide screen with canvasWidth 1280 gives 640.
			Vector3 pos = Camera.main.WorldToScreenPoint(fish.transform.position);

			//这里的需要适配
			pos.x = (pos.x * ResolutionMgr.Get().canvasWidth) / Screen.width;
			pos.y = (pos.y * ResolutionMgr.Get().canvasHeight) / Screen.height;

			FishInfo info = null;
			// contactFishType picks which type chain-explodes. Without info for it, no score is
			// shown and no chain runs.
			fishInfoMap.TryGetValue((FishType)fish.contactFishType, out info);
			if (info == null)
			{
				return;
			}

			FishScoreMgr.Get().CreateFishScore(seatId, pos, score);

			// Every active, on-screen, living fish of the contact type dies in the chain, and each
			// shows the same score as the bomb fish.
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				if (pair.Value.gameObject.activeInHierarchy &&
					!pair.Value.isOutScreen &&
					!pair.Value.isDying &&
					!pair.Value.isDead &&
					pair.Value.fishType == fish.contactFishType)
				{
					//创建炸弹预制体
					SameBombMgr.Get().CreateSameBomb(fish.transform.position, pair.Value);
					pair.Value.DieBySameBomb();

					pos = Camera.main.WorldToScreenPoint(pair.Value.transform.position);

					//这里的需要适配
					pos.x = (pos.x * ResolutionMgr.Get().canvasWidth) / Screen.width;
					pos.y = (pos.y * ResolutionMgr.Get().canvasHeight) / Screen.height;

					// Each chained fish shows the full bomb score at its own position.
					FishScoreMgr.Get().CreateFishScore(seatId, pos, score);
				}
			}
		}
		#endregion

		/// <summary>
		/// Applies freeze to every fish in the id map, bosses included, unlike SetAllFishSpeed.
		/// </summary>
		public void SetFrozen(bool bFrozen)
		{
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				FishBehaviour fish = pair.Value;
				// Fish without movement still change their frozen look.
				fish.SetFrozen(bFrozen);
				if (fish.fishMovement != null)
				{
					fish.fishMovement.SetSpeed(bFrozen);
				}
			}
		}

		/// <summary>
		/// Fish with no movement are left alone.
		/// </summary>
		public void SetAllFishSpeed(float speed)
		{

			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				FishBehaviour fish = pair.Value;
				// Bosses keep their own speed during speed changes.
				if (fish.belongType != 4 && fish.fishMovement != null)
				{
					fish.fishMovement.SetSpeed(speed);
				}
			}
		}

		/// <summary>
		/// Raises the tide flag, masks the local gun panel and speeds every non-boss fish to 10.
		/// The next CreateFish batch that isn't a summon clears the flag again.
		/// </summary>
		public void FishTideCome() {
			isYuChaoCome = true;
			if (GunMgr.Get() != null && GunMgr.Get().myGun != 0)
				GunMgr.Get().panelGunList[GunMgr.Get().myGun - 1].HuoZHongMask(isYuChaoCome);

			GlobalCSharpCallLua.Get().PlayAudio("fisharraycome");
			SetAllFishSpeed(10);
		}

		// 将单条鱼对象放回池内
		public void DespawnSingleFish(FishBehaviour fishBeaviour)
		{
			// Bosses are belongType 4, and removing one stops both boss music tracks.
			if (fishBeaviour.belongType == 4)
            {
				GlobalCSharpCallLua.Get().StopBGM("bossBgm0");
				GlobalCSharpCallLua.Get().StopBGM("bossBgm1");
			}

			// A fish that is no longer in the maps is still despawned, because Remove on a missing
			// key just returns false.
			fishPool.Despawn(fishBeaviour.transform);
			fishMapWithId.Remove(fishBeaviour.fishIndex);
			
			fishMapWithObj.Remove(fishBeaviour.gameObject);
			FishPathMgr.Get().DespawnSingleMovement(fishBeaviour.fishMovement);
		}

		public void DespawnAllFish() {
			// Pending spawn coroutines are stopped first, so no fish gets added after the maps are
			// cleared.
			StopAllCoroutines();

			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				if (pair.Value.belongType == 4)
				{
					GlobalCSharpCallLua.Get().StopBGM("bossBgm0");
					GlobalCSharpCallLua.Get().StopBGM("bossBgm1");
				}
				// The maps aren't changed inside the loop. They are cleared after it, which keeps
				// the enumeration valid.
				fishPool.Despawn(pair.Value.transform);
				//退回动画路径
				FishPathMgr.Get().DespawnSingleMovement(pair.Value.fishMovement);
			}

			fishMapWithObj.Clear();
			fishMapWithId.Clear();
			YuLeiBoomEffect.Clear();
        }

		public void DespawnAllFish2() {
			// Keys are collected first because a dictionary can't be changed while it is being
			// enumerated. Bosses (belongType 4) stay.
			List<int> fishRemove = new List<int>();
			List<GameObject> objRemove = new List<GameObject>();
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId)
			{
				if (pair.Value.belongType != 4)
				{
					fishPool.Despawn(pair.Value.transform);
					//退回动画路径
					FishPathMgr.Get().DespawnSingleMovement(pair.Value.fishMovement);
					fishRemove.Add(pair.Key);
				}
			}
			//摧毁所有非大BOSS的鱼
			foreach(var item in fishRemove)
            {
				fishMapWithId.Remove(item);
            }
			// The object map is filtered by the same belongType test, so both maps end up holding
			// the same surviving fish.
			foreach (KeyValuePair<GameObject, FishBehaviour> pair in fishMapWithObj)
			{
				if (pair.Value.belongType != 4)
				{
					objRemove.Add(pair.Key);
				}
			}
			foreach(var item in objRemove)
            {
				fishMapWithObj.Remove(item);
			}
		}

		/// <summary>
		/// Returns null for unknown ids. Callers here treat null as a fish that is already gone and
		/// skip it.
		/// </summary>
		public FishBehaviour GetFishById(int fishId) {
			FishBehaviour fish = null;
			fishMapWithId.TryGetValue(fishId, out fish);
			return fish;
		}

		public FishBehaviour GetFishByObj(GameObject obj) {
			FishBehaviour fish = null;
			fishMapWithObj.TryGetValue(obj, out fish);
			if (fish == null) {
				return null;
			}
			return fish;
		}
        /// <summary>
        /// A per-type counter steps 0, 2, 4 … 100 and then wraps to 0. It is added to sortLayer *
        /// 200, and since it never passes 100, layers don't overlap. Example: sortLayer 3 on the
        /// third call gives 600 + 4 = 604.
        /// </summary>
        public int GetFishOrder(FishType fishType) {
			int order = 0;

			if (fishOrderDic.TryGetValue(fishType, out order)) {
				// The counter is 98 when it reaches 100. At 100 it is no longer below 99, so it
				// resets.
				if (order < 99) {
					order += 2;
				} else {
					order = 0;
				}
			} else {
				order = 0;
			}
			fishOrderDic[fishType] = order;

			FishInfo fi = null;

			// A type missing from the table returns the bare counter, with no layer offset.
			if(fishInfoMap.TryGetValue(fishType, out fi))
            {
				order = fi.sortLayer * 200 + order;
			}

			return order;
		}
		
		///////////////

		public void FishDie(FishDead fishDead)
		{
			// These values build up across the batch. bet sums Bet over found fish, hasBoss turns
			// true once a belongType 4 fish is handled, and hasHuoZHong stays true once any
			// item_skill_vattack drop appears, so later fish see what earlier fish set.
			Vector3 fishPos = Vector3.zero;
			Vector3 scrPos = Vector3.zero;
			bool hasHuoZHong = false;
			int bet = 0;
			bool hasBoss = false;
			
			for (int i = 0; i < fishDead.Fishes.Count; i++)
			{
				DieFishInfo dieFishInfo = fishDead.Fishes[i];
				// A fish missing from the map adds nothing to bet and gets no effects.
				FishBehaviour fish = GetFishById(dieFishInfo.Fishindex);
				if (fish == null)
				{
					continue;
				}
				
				fishPos = fish.transform.position;
				
				scrPos = Camera.main.WorldToScreenPoint(fishPos);
				//这里的需要适配
				scrPos.x = (scrPos.x * ResolutionMgr.Get().canvasWidth) / Screen.width;
				scrPos.y = (scrPos.y * ResolutionMgr.Get().canvasHeight) / Screen.height;
				
				bet += dieFishInfo.Bet;

				// Seatid here is 0-based and is compared with the main role's SeatID directly.
				// Shakes and effects are only for the local player.
				if (fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
                {
					if(fish.belongType == 4 || fish.belongType == 6)
						GlobalCSharpCallLua.Get().ShakeScene("big");

					if (fish.belongType == 3 || fish.belongType == 7 || fish.belongType == 8 || fish.belongType == 9 || fish.belongType == 14 || fish.belongType == 16)
						GlobalCSharpCallLua.Get().ShakeScene("small");
				}

				if (dieFishInfo.Drop != null)
                {
					for (int k = 0; k < dieFishInfo.Drop.Count; k++)
					{
						if (dieFishInfo.Drop[k].Itemid == "item_skill_vattack")
						{
							hasHuoZHong = true;
						}

						if(dieFishInfo.Drop[k].Itemid == "item_huozhong")
                        {
							if(fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
								FishDieEffectMgr.Get().SpawnHuoZHongEffect(fish.transform.position);
                        }
						//打死碎片鱼类时今日首次死亡显示掉落碎片Tip提示
                        if (dieFishInfo.Drop[k].Itemid == "item_debris_ChuXi" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_GoldenStorm" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_ankangyu" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_eyu" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_hudieyu" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_moguiyu" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_normal_bomb" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_missile" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_nbomb" ||
							dieFishInfo.Drop[k].Itemid == "item_debris_hbomb" ||
							dieFishInfo.Drop[k].Itemid == "item_thunder_dragon_scales")
                        {
							if (fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
							{
								ShowDropTips(dieFishInfo.Drop[k].Itemid, dieFishInfo.Drop[k].Count);
								// Written after the tip so that later drops of the same item stay
								// silent.
								PlayerPrefs.SetInt(dieFishInfo.Drop[k].Itemid, 2);
							}
						}
					}
				}

				// 带有幸运转盘的鱼，死亡显示幸运转盘
				if (fish.belongType == 4 || fish.belongType == 6 || fish.belongType == 7 || fish.belongType == 8 || fish.belongType == 9)
				{
					// The switch below overwrites this 1 for every belongType that can reach it.
					int diskStyle = 1;

					// belongType is mapped to a disk style: 4→0, 6→1, 7→2, 8→3, 9→4.
					switch (fish.belongType)
					{
						case 4:
							diskStyle = 0;
							break;
						case 6:
							diskStyle = 1;
							break;
						case 7:
							diskStyle = 2;
							break;
						case 8:
							diskStyle = 3;
							break;
						case 9:
							diskStyle = 4;
							break;
						default:
							break;
					}
					if (GunMgr.Get() != null)//没有boss动画时才掉落
					{
						// Bosses with a death animation get no disk here, and only a positive
						// score adds one.
						if(GetBossFishDieAnimType(fish) == -1)
                        {
							// A score of 0 adds no disk, but the show check below still runs.
							long scorePlus = dieFishInfo.Score;
							if (scorePlus > 0)
								GunMgr.Get().panelGunList[fishDead.Seatid].AddLuckyDisk(new LuckyDiskInfo(scorePlus, diskStyle, hasHuoZHong));
						}

						// ShowLuckyDisk runs whenever no disk is showing, whether or not a disk
						// was just added.
						if (GunMgr.Get().panelGunList[fishDead.Seatid].isShowingLuckyDisk == false)
						{
							GunMgr.Get().panelGunList[fishDead.Seatid].ShowLuckyDisk();
						}
					}
				}

				
				// belongTypes 11, 12, 13 and 14 only die and play an effect. They skip the drops,
				// floating scores and boss animations in the else branch.
				if (fish.belongType == 11)
				{	// 脱落的碎片 属于 锦鲤
					fish.Die();
					if(fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
						FishDieEffectMgr.Get().SpawnFishDieEffect(fish.transform.position);
				} else if (fish.belongType == 12 || fish.belongType == 13) {
					// Unlike 11 and 14, whose effect is local only, the bubble effect for 12 and
					// 13 plays whatever the seat.
					fish.Die();
					FishDieEffectMgr.Get().SpawnQiPaoEffect(fish.transform.position);
				} else if (fish.belongType == 14) {
					fish.Die();
					if(fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
						FishDieEffectMgr.Get().SpawnQiPaoEffect(fish.transform.position);
				} else {

					if (fish.belongType == 8) // 鱼类是炸弹
					{
						// Bomb fish take the chain path and skip the drop, score and animation
						// below.
						DieBySameBomb(fishDead.Seatid, fish, fishDead.Score);
						continue;
					} else if (fish.belongType == 15) {
						fish.Die();
						int fishType = fish.fishType;
						// Only type 139 among belongType 15 plays the boom and the disk, with disk
						// style 16.
						if (fishType == 139) {
							// 深海鱼雷 效果特殊
							EffectMgr.Get().CreateEffect(fish.gameObject.transform.localPosition, EffectType.EFFECT_YULEI_BOOM);
							ShowLuckyDisk(fishDead.Seatid, fishDead.Score, 16, hasHuoZHong);
						}
					} else {
						// The dual effect for types 102 to 106 is placed one world unit on each
						// side of the fish.
						if (fish.belongType == 4) {
							hasBoss = true;
							///////////////////////////////
							// 双头龙特效处理
							if(fish.fishType >= 102 && fish.fishType <= 106)
                            {
                                // Types 102-106 get two effects, one unit left and one unit right.
                                for (int j = 0; j < 2; j++)
                                {
									if (j == 0)
										EffectMgr.Get().CreateEffect(fish.transform.position + new Vector3(-1.0f, 0, 0), EffectType.BossBonusFishDieEffect);
									else
										EffectMgr.Get().CreateEffect(fish.transform.position + new Vector3(1.0f, 0, 0), EffectType.BossBonusFishDieEffect);
								}
                            }
							else
								EffectMgr.Get().CreateEffect(fish.transform.position, EffectType.BossBonusFishDieEffect);
						} else if (fish.belongType == 6) {
							EffectMgr.Get().CreateEffect(fish.transform.position, EffectType.BossBonusFishDieEffect);						
						}
						fish.Die();
					}
					
					// CreateDropItem
					Action action = () => {
						// The closure captures bet and hasBoss as variables. When it runs after a
						// boss animation it sees the totals for the whole batch, and when it runs
						// at once it sees only the fish handled so far. dieFishInfo and fish are
						// declared inside the loop, so each closure keeps its own fish.
						DropItemMgr dimgr = DropItemMgr.Get();
						if (dimgr != null) {
							bool hasJiangChi = false;
							// The pool banner needs all of these: the local seat, a score above
							// 10000, summed bet above 100, and a boss in this batch. Desk types 8,
							// 18 and 19 exclude it.
							if (fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) && fishDead.Score > 10000 && bet > 100 && hasBoss) {
								NetObject desk = NetObjMgr.Instance.GetDesk();
								if (desk != null && desk.GetInt("Type") != 8 && PrizeFontMgr.Get() != null)
								{
									if (desk.GetInt("Type") != 18 && desk.GetInt("Type") != 19)
					                    hasJiangChi = true;
								}
							}
							dimgr.CreateDropItem(fishDead.Seatid, fish.transform.position, dieFishInfo, hasJiangChi, fishDead.Score);
						}
					};
						
					int deskType = NetObjMgr.Instance.GetDesk().GetInt("Type");
					// These desk types count as championship or cross rooms, where boss death
					// animations play before drops.
					bool isChampionshipCross = (deskType >= 0 && deskType <= 3) || 
											       (deskType >= 9 && deskType <= 11) || 
				                                   (deskType >= 12 && deskType <= 15) ||
					                               deskType == 17 || deskType == 19 || deskType == 18;
					// Example: desk type 10 counts and type 16 doesn't. On desk 16, a boss with an
					// animation id still drops at once, with no animation.
					int fishDieAnimType = GetBossFishDieAnimType(fish);

					// Only anim type 240 plays its animation with no drop and no floating score.
					// Every other type drops, after the animation when there is one.
					bool showBossDieAnimFirst = (fishDieAnimType != 240);
                    if(showBossDieAnimFirst)
					{
						// With no animation id, or outside those desks, the drop happens at once.
						if(isChampionshipCross && fishDieAnimType != -1)
						{
							StartCoroutine(PlayBosFishDieAnimBeforeDrop(dieFishInfo.Fishindex, fishDieAnimType, dieFishInfo.Score, fishDead.Seatid, delegate {
								action();
							}));
						}else{
							action();
						}
					}else{
						// For anim type 240 the animation plays only in those desks. Elsewhere the
						// fish gets neither animation nor drop.
						if(isChampionshipCross && fishDieAnimType != -1)
						{
							StartCoroutine(PlayBosFishDieAnimBeforeDrop(dieFishInfo.Fishindex, fishDieAnimType, dieFishInfo.Score, fishDead.Seatid, null));
						}
					}

					long fishScore = 0;
					// The assignment inside the condition fetches the score. Zero or negative
					// scores show nothing.
					if(FishScoreMgr.Get() != null && (fishScore = dieFishInfo.Score) > 0 && showBossDieAnimFirst)
					{
						FishScoreMgr.Get().CreateFishScore(fishDead.Seatid, scrPos, fishScore, hasHuoZHong);
					}



					// Only 秘境神龙 turns on the gold mask, and only for the local seat.
					bool isTouGuLiu = false;

					FishType type = (FishType)fish.fishType;
					if (type == FishType.秘境神龙)
					{
						isTouGuLiu = true;
					}

					if (isTouGuLiu && fishDead.Seatid == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
					{
						GlobalCSharpCallLua.Get().ShowGoldMask(isTouGuLiu);
					}
				}

			}
		}

		private void ShowDropTips(string itemid, int count)
        {
			// A stored 2 means this item's tip was already shown. The caller stores 2 after the
			// first show, and nothing here resets it.
			if (PlayerPrefs.GetInt(itemid) == 2)
				return;

			// Thunder-dragon scales use their own tip panel and skip the text table.
			if(itemid == "item_thunder_dragon_scales")
            {
				GlobalCSharpCallLua.Get().ShowLeilongDropTips(count);
				return;
            }


			// Items not listed below send an empty tip string.
			string tips = "";

			switch (itemid)
			{
				case "item_debris_ChuXi":
					tips = "击杀金猪BOSS有概率掉落神龙戏珠炮台碎片,集齐100个神龙戏珠炮台碎片可合成1个永久的神龙戏珠炮台";
					break;
				case "item_debris_GoldenStorm":
					tips = "击杀灵狐有概率掉落九尾幻灵炮台碎片,集齐100个九尾幻灵炮台碎片可合成1个永久的九尾幻灵炮台";
					break;
				case "item_debris_ankangyu":
					tips = "集齐100个碎片可在鱼王争霸房间内召唤一个强大BOSS,最高可获得110万金币，1个中级三叉戟";
					break;
				case "item_debris_eyu":
					tips = "集齐100个碎片可在鱼王争霸房间内召唤一个强大BOSS,最高可获得2200万金币，3个高级三叉戟";
					break;
				case "item_debris_hudieyu":
					tips = "集齐100个碎片可在鱼王争霸房间内召唤一个强大BOSS,最高可获得1.3亿金币，2个至尊三叉戟";
					break;
				case "item_debris_moguiyu":
					tips = "集齐100个碎片可在鱼王争霸房间内召唤一个强大BOSS,最高可获得10.5亿金币，8个传说三叉戟";
					break;
				case "item_debris_normal_bomb":
					tips = "集齐10个中级三叉戟碎片可合成1个中级三叉戟，在游戏中使用该三叉戟可获得12万-18万金币";
					break;
				case "item_debris_missile":
					tips = "集齐10个高级三叉戟碎片可合成1个高级三叉戟，在游戏中使用该三叉戟可获得40万-60万金币";
					break;
				case "item_debris_nbomb":
					tips = "集齐10个至尊三叉戟碎片可合成1个至尊三叉戟，在游戏中使用该三叉戟可获得200万-300万金币";
					break;
				case "item_debris_hbomb":
					tips = "集齐10个传说三叉戟碎片可合成1个传说三叉戟，在游戏中使用该三叉戟可获得450万-550万金币";
					break;
				default:
					break;
			}

			// The Lua side receives the item id, the tip text and the dropped count.
			GlobalCSharpCallLua.Get().ShowDropTips(itemid, tips, count);
		}

		private void ShowLuckyDisk(int seatId, long score, int desType, bool isCrit)
		{

			// seatId indexes panelGunList directly, so it is the 0-based seat, the same one
			// FishDie passes.
			GunMgr gMgr = GunMgr.Get();
			
			gMgr.panelGunList[seatId].AddLuckyDisk(new LuckyDiskInfo(score, desType, isCrit));
			
			if (gMgr.panelGunList[seatId].isShowingLuckyDisk == false)
			{
				gMgr.panelGunList[seatId].ShowLuckyDisk();
			}
		}
        #region 鱼死亡钱动画
		//================================鱼死亡钱动画
		int lastFishIndex = 0;
        /// <summary>
        /// 死亡动画
        /// </summary>
        /// <param name="fishIndex">鱼值</param>
        /// <param name="fishType">鱼类型</param>
        /// <param name="moneyCount">金币数</param>
        /// <param name="gunID">炮台ID</param>
        /// <returns></returns>
        private IEnumerator PlayBosFishDieAnimBeforeDrop(int fishIndex, int fishType, long moneyCount, int gunID, Action dropAction)
		{
			// A second call for the same fish index as the last played one returns at once,
			// without animation or drop.
			if(lastFishIndex != 0 && lastFishIndex == fishIndex)
			{
				// Index 0 counts as "no previous fish", so it never blocks a repeat.
				yield break;
			}else{
				float showTime = GlobalCSharpCallLua.Get().openAndPlayFishDieAnim(fishType, moneyCount, gunID);
				// Stored before the wait, so a repeat death message for this fish that arrives
				// during the animation is ignored.
				lastFishIndex = fishIndex;
				// The drop waits for the time the animation reports.
				yield return new WaitForSeconds(showTime);
				// The action is null for anim type 240, so that path only animates.
				if(dropAction != null)
				dropAction.Invoke();
			}

		}
        #endregion

		/// <summary>
		/// Hides every lock marker without looking at the guns, unlike SetSuoDing(false).
		/// </summary>
		public void NoSuoDing() {
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId) {
				pair.Value.suodingObj.SetActive(false);
			}
		}

        /// <summary>
        /// With true, markers turn on for fish with rate 60 or more, and other markers are left as
        /// they are. With false, each marker is recomputed from the guns' lock targets.
        /// </summary>
        public void SetSuoDing(bool bSuoDing) {
			foreach (KeyValuePair<int, FishBehaviour> pair in fishMapWithId) {

				// 打开锁定鱼
				if (bSuoDing == true)
                {
					// Only fish with rate 60 or more show the lock marker.
					if (pair.Value.rate >= 60)
					{
						pair.Value.suodingObj.SetActive(true);
					}
				}

				// 关闭锁定鱼
				else 
				{
					GunBehaviour[] panelGunList = GunMgr.Get().panelGunList;
					foreach(GunBehaviour gun in panelGunList)
                    {
						if(gun != null)
                        {
							// A gun without a lock hides the marker. Guns are checked in order,
							// and the first gun locked on this fish keeps the marker shown.
							if(gun.lockFish == null)
                            {
								pair.Value.suodingObj.SetActive(false);
                            }
							else if(gun.lockFish == pair.Value)
                            {
								// Example: if the first gun is locked on another fish and the
								// second on this one, the marker is hidden and then shown, and the
								// loop stops.
								pair.Value.suodingObj.SetActive(true);
								break;
                            }
							else
                            {
								pair.Value.suodingObj.SetActive(false);
							}
                        }             
                    }
				}			
			}
        }

		/// <summary>
		/// Deactivates the given object after a two-second wait.
		/// </summary>
		private IEnumerator HideYuLeiBoomEffect(GameObject go)
        {
			yield return new WaitForSeconds(2);
			go.SetActive(false);
        }
	}
}
