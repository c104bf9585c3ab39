/*
 * Exercises the fish managers through a GameScene harness. g.Server feeds a server message under a
 * numeric id, g.Run advances game time in seconds, and g.LastSent returns what the client last
 * sent under an id. GameScene.Live counts live pooled objects by pool and name. Each test builds
 * its own GameScene and creates fish directly with CreateSingleFish(type, id, path, distance) or
 * by message. It then checks fish lookups, pooled effects, sent payloads and UI text after set
 * times, and some tests call the managers from a LuaEnv to cover the wraps.
 */
using System.Linq;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using SimpleJson;
using UnityEngine;
using Xunit;

namespace NorvaBex.Tests
{
    // The fish jobs, each started the way the game starts it: a server message through
    // NetManager, a Lua call through the FishMgr wrap, or another class.
    [Collection("Engine")]
    public class FishTests
    {
        /// <summary>
        /// Reads the numbers as triples of fish type, fish id and path id, one triple per fish, and
        /// sets Count to the number of triples. The tests pass flag 0 for ordinary spawns and 6 for
        /// summoned fish.
        /// </summary>
        static OutFish Out(int flag, params int[] typeIdPath)
        {
            var msg = new OutFish { Count = typeIdPath.Length / 3, Flag = flag };
            for (int i = 0; i < typeIdPath.Length; i += 3)
            {
                msg.Fishtype.Add(typeIdPath[i]);
                msg.Fishindex.Add(typeIdPath[i + 1]);
                msg.Pathid.Add(typeIdPath[i + 2]);
            }
            return msg;
        }

        [Fact]
        public void OutFishSpawnsSingleGroupAndSummonedFishThatSwimTheirPathAndLeave()
        {
            var g = new GameScene();
            GameScene.New("Summon").SetActive(false);
            var summon = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/ZZPrefabs/Skills/SummonBuff.prefab");
            summon.AddComponent<RectTransform>();
            summon.AddComponent<SkillEffect>();
            // Three triples: type 1 as id 10 on path 1, type 51 as id 100 on path 0, and type 999
            // as id 12 on path 1. The last type is not known, so no fish 12 exists, while 100
            // becomes the group whose fish appear two seconds later.
            g.Server(0, Out(0, 1, 10, 1, 51, 100, 0, 999, 12, 1));
            FishBehaviour fish = g.Fish.GetFishById(10);
            Assert.Equal("小刺豚", fish.fishName);
            Assert.Null(g.Fish.GetFishById(12));
            float x0 = fish.transform.localPosition.x;
            g.Run(1);
            // In one second the fish moves between 1.0 and 1.4 units along x.
            Assert.InRange(fish.transform.localPosition.x - x0, 1.0f, 1.4f);
            // Group 1: two subs of five 小刺豚 with ids 101-110.
            g.Run(2);
            Assert.Equal(1, g.Fish.GetFishById(101).fishType);
            Assert.NotNull(g.Fish.GetFishById(106));
            // Flag 6 brings in type 15 as id 20, and a summoned fish starts below half scale.
            g.Server(0, Out(6, 15, 20, 2));
            FishBehaviour summoned = g.Fish.GetFishById(20);
            Assert.True(summoned.transform.localScale.x < 0.5f);
            // The summon mark is placed on the canvas over the fish and removes itself after 4 s.
            Transform effectRoot = GameObject.Find("CanvasGS/EffectRoot").transform;
            // Converts the fish's screen x to canvas units by scaling with canvasHeight over
            // Screen.height, then allows 20 units of slack against the mark's anchored x.
            float canvasX = Camera.main.WorldToScreenPoint(summoned.transform.position).x * ResolutionMgr.Get().canvasHeight / Screen.height;
            Assert.InRange(effectRoot.GetChild(0).GetComponent<RectTransform>().anchoredPosition.x - canvasX, -20, 20);
            // At 19 s in, fish 10 has finished path 1: it is no longer found and its object is
            // inactive, back in the pool.
            g.Run(16);
            Assert.Equal(0, effectRoot.childCount);
            Assert.Null(g.Fish.GetFishById(10));
            Assert.False(fish.gameObject.activeSelf);
            // The thunder dragon is timed: at 125 s it counts as off screen. Killed then, the same
            // pooled dragon comes back with a new life.
            FishBehaviour dragon = g.Fish.CreateSingleFish(140, 30, 1, 0);
            g.Run(124);
            Assert.False(dragon.isOutScreen);
            g.Run(2);
            Assert.True(dragon.isOutScreen);
            dragon.Die();
            g.Run(1);
            // Same asserts that the pool hands back the identical object for the new id 31. A
            // frame later its timer has started again, so it is on screen.
            Assert.Same(dragon, g.Fish.CreateSingleFish(140, 31, 1, 0));
            g.Run(1);
            Assert.False(dragon.isOutScreen);
        }

        [Fact]
        public void FormationClearsTheBoardAndLuaDrivesBossAndRecovery()
        {
            var g = new GameScene();
            // Type 1 as id 10 on path 1 and type 22 as id 11 on path 12. The formation message (id
            // 4) removes fish 10, keeps 11 and sets isYuChaoCome.
            g.Server(0, Out(0, 1, 10, 1, 22, 11, 12));
            g.Server(4, new Formation { Fmt = 1 });
            Assert.Null(g.Fish.GetFishById(10));
            Assert.NotNull(g.Fish.GetFishById(11));
            Assert.True(g.Fish.isYuChaoCome);
            g.Run(0.2f);
            // 0.2 s later the first fish of formation 1 are out, and id 10 has been reused for a
            // fish of type 2.
            Assert.Equal(1, g.Fish.GetFishById(0).fishType);
            Assert.Equal(2, g.Fish.GetFishById(10).fishType);
            using (var env = new XLua.LuaEnv())
            {
                env.DoString(@"
                    local mgr = CS.NorvaBex.GameClient.Fish.FishMgr.Get()
                    mgr:DespawnAllFish()
                    boss = mgr:CreateBossFish(250)
                    mgr:RecoveryFromation(2, 1.3)");
                // CreateBossFish(250) gives a fish of type 21 that stays hidden until about a
                // second has passed.
                var boss = env.Global.Get<FishBehaviour>("boss");
                Assert.Equal(21, boss.fishType);
                Assert.False(boss.gameObject.activeSelf);
                g.Run(1.1f);
                Assert.True(boss.gameObject.activeSelf);
                // Formation 2 resumed 1.3 s in: its first subs resume at their fourth 0.6 s fish
                // (ids 3 and 11), the two that waited 1 s at their second (17 and 25).
                Assert.Null(g.Fish.GetFishById(0));
                Assert.Equal(new[] { 3, 4, 11, 12, 17, 18, 25, 26 }, Enumerable.Range(0, 32).Where(i => i != boss.fishIndex && g.Fish.GetFishById(i) != null).ToArray());
                var before = boss.fishMovement;
                env.DoString("CS.NorvaBex.GameClient.Fish.FishMgr.Get():RestCirculatePath(boss)");
                // Both path resets swap in a new movement object, and the circulating one starts
                // at distance 0.
                Assert.NotSame(before, boss.fishMovement);
                Assert.Equal(0f, boss.fishMovement.cursor.Distance, 2);
                before = boss.fishMovement;
                env.DoString("CS.NorvaBex.GameClient.Fish.FishMgr.Get():RestBossAttackPath(boss)");
                Assert.NotSame(before, boss.fishMovement);
                // 4.5 s in, after its first subs are done: the last two keep their ids (16-23, 24-31).
                typeof(FishPathMgr).GetField("pathInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                // pathInfo is a private static field, so it was set to null through reflection.
                // Being static, its value would otherwise carry over from the first recovery into
                // this one.
                env.DoString("local mgr = CS.NorvaBex.GameClient.Fish.FishMgr.Get() mgr:DespawnAllFish() mgr:RecoveryFromation(2, 4.5)");
                g.Run(0.1f);
                // After 0.1 s only ids 22 and 30 are present, one in each of the last two subs.
                Assert.Equal(new[] { 22, 30 }, Enumerable.Range(0, 32).Where(i => g.Fish.GetFishById(i) != null).ToArray());
            }
        }

        [Fact]
        public void FishDeadKillsDropsAndShowsScoreDiskAndAward()
        {
            var g = new GameScene();
            g.Fish.CreateSingleFish(1, 10, 1, 10);
            g.Fish.CreateSingleFish(79, 11, 3, 10);
            // Seat 0 with a total of 320. Fish 10 is worth 20 at bet 20, and fish 11 is worth 300
            // at bet 10 and carries three diamonds.
            var dead = GameScene.Dead(0, 320, new DieFishInfo { Fishindex = 10, Bet = 20, Score = 20 },
                new DieFishInfo { Fishindex = 11, Bet = 10, Score = 300, Drop = { new DropInfo { Itemid = "item_diamond_1", Count = 3 } } });
            g.Server(1, dead);
            Assert.True(g.Fish.GetFishById(10).isDying);
            // Coins: (20/10)*2+1 and (10/10)*2+1; the diamonds go to the award panel of the local seat.
            Assert.Equal(8, GameScene.Live("DropItem"));
            // Beside the award panel, each dead fish gets its own score label and one death effect
            // plays. The local seat's disk shows 300 with its second description.
            Assert.Equal(1, GameScene.Live("RedPagePool", "DropAwardPanel"));
            Assert.Equal(2, GameScene.Live("FishScore", "MyFishScore"));
            Assert.Equal(1, GameScene.Live("Effect", "VFX_fish_die"));
            GunBehaviour seat = g.Gun(0);
            Assert.True(seat.luckyDisk.activeSelf);
            Assert.Equal("300", seat.luckyDiskScore.text);
            Assert.True(seat.luckyDiskDes[1].activeSelf);
            // By 1.3 s fish 10 has finished dying and is gone, and both score labels are back in
            // their pool.
            g.Run(1.3f);
            Assert.Null(g.Fish.GetFishById(10));
            Assert.Equal(0, GameScene.Live("FishScore"));
            // A boss with a big score on the local seat: gold rain, and its disk waits behind the first.
            g.Fish.CreateSingleFish(22, 12, 1, 10);
            // A score of 20000 at bet 200 on seat 0 starts one RedPage rain. For about a second
            // the disk keeps showing the first result with description 1, then switches to
            // description 0 and 20000. Both the disk and the rain are gone 2.5 s later.
            g.Server(1, GameScene.Dead(0, 20000, new DieFishInfo { Fishindex = 12, Bet = 200, Score = 20000, Drop = { new DropInfo { Itemid = "item_skill_frozen", Count = 1 } } }));
            g.Run(0.1f);
            Assert.Equal(1, GameScene.Live("RedPagePool", "RedPage"));
            Assert.True(seat.luckyDiskDes[1].activeSelf);
            g.Run(1);
            Assert.True(seat.luckyDiskDes[0].activeSelf);
            Assert.Equal("20000", seat.luckyDiskScore.text);
            g.Run(2.5f);
            Assert.False(seat.luckyDisk.activeSelf);
            Assert.Equal(0, GameScene.Live("RedPagePool", "RedPage"));
            // All drops have flown and gone back to the pool; a reused item plays its steps in turn
            // again: the frozen card holds its spot 1 s after its 0.4 s scale, then flies and goes.
            g.Run(3);
            Assert.Equal(0, GameScene.Live("DropItem"));
            g.Fish.CreateSingleFish(1, 13, 1, 10);
            g.Server(1, GameScene.Dead(0, 20, new DieFishInfo { Fishindex = 13, Bet = 10, Score = 20, Drop = { new DropInfo { Itemid = "item_skill_frozen", Count = 1 } } }));
            // The card is told apart from the coins as the only active pooled DropItem whose
            // Animator is disabled. It keeps its position through the first second, and four
            // seconds on all drops are back in the pool.
            Transform card = PathologicalGames.PoolManager.Pools["DropItem"].transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && !t.GetComponent<Animator>().enabled);
            Vector3 spot = card.position;
            g.Run(1);
            Assert.Equal(spot, card.position);
            g.Run(3);
            Assert.Equal(0, GameScene.Live("DropItem"));
            // The rage skill item is known: three coins, its item and the frozen card after it.
            g.Fish.CreateSingleFish(1, 14, 1, 10);
            // Bet 10 gives (10/10)*2+1 = 3 coins. Adding the rage item and the frozen card makes 5
            // live drop items.
            g.Server(1, GameScene.Dead(0, 20, new DieFishInfo { Fishindex = 14, Bet = 10, Score = 20, Drop = { new DropInfo { Itemid = "item_skill_rage", Count = 1 }, new DropInfo { Itemid = "item_skill_frozen", Count = 1 } } }));
            Assert.Equal(5, GameScene.Live("DropItem"));
        }

        [Fact]
        public void SkillKillBombAndSameTypeBombKillTheirFish()
        {
            var g = new GameScene();
            g.Fish.CreateSingleFish(1, 10, 1, 10);
            g.Fish.CreateSingleFish(1, 11, 3, 10);
            g.Fish.CreateSingleFish(2, 13, 4, 10);
            g.Fish.CreateSingleFish(26, 12, 2, 10);
            g.Run(0.1f);
            // Fish 10 and 11 are type 1, fish 13 is type 2, and fish 12 is type 26. Killing 12
            // also kills both type-1 fish but not 13. That gives two SameBomb effects, one per
            // extra kill, and three score labels, one per dead fish.
            g.Server(1, GameScene.Dead(0, 50, new DieFishInfo { Fishindex = 12, Bet = 10, Score = 50 }));
            Assert.True(g.Fish.GetFishById(10).isDying && g.Fish.GetFishById(11).isDying);
            Assert.False(g.Fish.GetFishById(13).isDying);
            Assert.Equal(2, GameScene.Live("SameBomb"));
            Assert.Equal(3, GameScene.Live("FishScore"));
            var skill = new SkillKillFish { Seatid = 0, Score = 900 };
            skill.DeadFish.Add(13);
            // Message 29 kills the listed fish for seat 0. The prize font shows 900 after 0.9 s,
            // and 1.5 s later the seat's disk shows description 10.
            g.Server(29, skill);
            Assert.True(g.Fish.GetFishById(13).isDying);
            g.Run(0.9f);
            Assert.Equal("900", GameScene.Spawned("PrizeFont").Find("Score").GetComponent<UnityEngine.UI.Text>().text);
            g.Run(1.5f);
            Assert.True(g.Gun(0).luckyDiskDes[10].activeSelf);
            g.Fish.CreateSingleFish(2, 14, 1, 10);
            var bomb = new OnUseBomb();
            bomb.Fishindex.Add(14);
            // A bomb listing fish 14, called with 11 as second argument, kills the fish and plays
            // one HuoZhongDieFish effect.
            g.Fish.FishDieByBomb(bomb, 11);
            Assert.True(g.Fish.GetFishById(14).isDying);
            Assert.Equal(1, GameScene.Live("Effect", "HuoZhongDieFish"));
            // The torpedo fish (belongType 15) blows up where it dies.
            g.Fish.CreateSingleFish(139, 15, 1, 10);
            g.Server(1, GameScene.Dead(0, 80, new DieFishInfo { Fishindex = 15, Bet = 10, Score = 80 }));
            Assert.Equal(1, GameScene.Live("Effect", "VFX_yulei_boom"));
            Assert.Null(g.Fish.GetFishById(15));
        }

        [Fact]
        public void LoginSyncUploadsAndRecreatesFishAndFrozenStateEnds()
        {
            var g = new GameScene();
            g.Fish.CreateSingleFish(1, 10, 1, 5);
            // Sync type 1 with uid 7 makes the client send message 102 with that uid and, for each
            // fish, its id, path and distance. Fish 10 was made at distance 5 and has moved at
            // most 0.2 since.
            g.Server(62, GameScene.Json("{\"type\":1,\"uid\":7}"));
            var up = GameScene.SentJson(g.LastSent(102));
            var info = (JsonObject)((JsonArray)up["infos"])[0];
            Assert.Equal(7L, System.Convert.ToInt64(up["uid"]));
            Assert.Equal(10L, System.Convert.ToInt64(info["id"]));
            Assert.Equal(1L, System.Convert.ToInt64(info["path"]));
            Assert.InRange(System.Convert.ToDouble(info["distance"]), 5, 5.2);
            // Sync type 2 with froze set recreates fish 20 on path 2 at distance 4.5 and skips 21,
            // whose path is -1. While frozen, the fish holds at 4.5.
            g.Server(62, GameScene.Json("{\"type\":2,\"froze\":true,\"fishs\":[{\"id\":20,\"type\":2,\"path\":2,\"distance\":4.5},{\"id\":21,\"type\":2,\"path\":-1}]}"));
            FishBehaviour fish = g.Fish.GetFishById(20);
            Assert.Null(g.Fish.GetFishById(21));
            Assert.Equal(2, fish.fishType);
            g.Run(1);
            Assert.Equal(4.5f, fish.fishMovement.cursor.Distance, 3);
            // Message 63 ends the freeze, and one second later the fish is 1.1 to 1.3 further
            // along. After FishTideCome, half a second adds about 4.6 to 5.2, far faster, and
            // isYuChaoCome is set.
            g.Server(63, GameScene.Json(""));
            g.Run(1);
            Assert.InRange(fish.fishMovement.cursor.Distance, 5.6f, 5.8f);
            g.Fish.FishTideCome();
            g.Run(0.5f);
            Assert.InRange(fish.fishMovement.cursor.Distance, 10.3f, 10.9f);
            Assert.True(g.Fish.isYuChaoCome);
        }

        /// <summary>
        /// Builds the JSON object for one farm fish of fish type 133 with value 500 and size 2.
        /// owner fills pusherUid, reward fills canGetReward and path fills path.
        /// </summary>
        static string Farm(int id, string owner, int reward, int path)
        {
            return "{\"id\":" + id + ",\"fishId\":133,\"curValue\":500,\"fishName\":\"f\",\"catchCost\":10,\"costType\":1,\"pusherUid\":\"" + owner
                + "\",\"pusherName\":\"bob\",\"maxCatchTimes\":5,\"catchFailTimes\":1,\"size\":2,\"canGetReward\":" + reward + ",\"path\":" + path + "}";
        }

        [Fact]
        public void FarmFishComeWithPanelsPayRewardsDieAndClear()
        {
            var g = new GameScene();
            var bg = GameScene.New("FarmFishGame/BG");
            bg.transform.parent.gameObject.AddComponent<FarmFishGameMgr>();
            // Message 65 brings three farm fish: 30 and 32 owned by uid "8", and 31 by "7" with a
            // reward ready. Fish 30's panel shows 500 with the 金币 suffix, and size 2 shows the
            // fish2 model rather than fish1.
            g.Server(65, GameScene.Json("[" + Farm(30, "8", 0, 1) + "," + Farm(31, "7", 1, 2) + "," + Farm(32, "8", 0, 3) + "]"));
            var other = (FarmFishBehaviour)g.Fish.GetFishById(30);
            var mine = (FarmFishBehaviour)g.Fish.GetFishById(31);
            Assert.Equal("500金币", other.m_fishStatusTf.Find("FishOwner/FishValue").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(other.transform.Find("fish2").gameObject.activeSelf && !other.transform.Find("fish1").gameObject.activeSelf);
            Assert.True(mine.m_fishStatusTf.Find("GetReward").gameObject.activeSelf);
            // Pressing the reward button sends message 110, whose value is the fish id as text.
            mine.m_fishStatusTf.Find("GetReward/Button").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.Equal("31", JsonMessage.Parser.ParseFrom(g.LastSent(110)).Value);
            other.fishMovement.SetMove(10);
            g.Run(0.1f);
            // After fish 30 is moved to distance 10, a click on the background at its screen point
            // is traced to that fish and logs the CLOpenUIAsyncOfS call.
            EngineLoop.SetMousePosition(Camera.main.WorldToScreenPoint(other.transform.position));
            NorvaBex.GameClient.UI.UGUIClickListener.Get(bg).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            Assert.True(g.Logged("CLOpenUIAsyncOfS"));
            // An unknown id (33) in the batch is skipped; the rest still die.
            g.Server(66, GameScene.Json("[{\"id\":33},{\"id\":30}]"));
            Assert.Null(g.Fish.GetFishById(30));
            // Message 68 removes fish 32 but keeps 31, the fish owned by uid "7".
            g.Server(68, GameScene.Json(""));
            Assert.Null(g.Fish.GetFishById(32));
            Assert.NotNull(g.Fish.GetFishById(31));
        }

        [Fact]
        public void SkillHitTestsFindTheFishInTheirArea()
        {
            var g = new GameScene();
            g.Fish.CreateSingleFish(1, 10, 1, 10);
            g.Fish.CreateSingleFish(15, 11, 3, 10);
            g.Fish.CreateSingleFish(2, 12, 4, 5);
            g.Run(0.1f);
            Vector3 gun = new Vector3(0, -3.4f, 0), fire = new Vector3(0, -2.4f, 0);
            // A rectangle of width 1, from the gun at y -3.4 toward the fire point at y -2.4, hits
            // fish 10 and 11. It misses 12, which sits at distance 5 on path 4.
            Assert.Equal(new[] { 10, 11 }, g.Fish.RectangleCollider(1, gun, fire, 1).OrderBy(i => i).ToArray());
            g.Fish.ShanXingCoiilder(1, gun, fire);
            // ShanXingCoiilder sends a hit message with bulletId -1 and the ids [10,11], and of
            // the fish present SelectRateMaxFish picks 11.
            var hit = GameScene.SentJson(g.LastSent(GunMgr.MSG_HIT_FISH));
            Assert.Equal(-1L, System.Convert.ToInt64(hit["bulletId"]));
            Assert.Equal("[10,11]", hit["fishIds"].ToString().Replace(" ", ""));
            Assert.Equal(11, g.Fish.SelectRateMaxFish().fishIndex);
            g.Fish.CircleCollider("{\"x\":0,\"y\":0}", 1);
            // A circle of radius 1 at (0,0) commits only fish 10 under message 96 and starts that
            // fish's damage state.
            var commit = FishSkillCommitData.Parser.ParseFrom(g.LastSent(96));
            Assert.Equal(new[] { 10 }, commit.FishIndex.ToArray());
            Assert.True(g.Fish.GetFishById(10).damageStart);
            // Repeated calls for one type return orders two apart: 400, then 402.
            Assert.Equal(400, g.Fish.GetFishOrder(FishType.蓝鳊鱼));
            Assert.Equal(402, g.Fish.GetFishOrder(FishType.蓝鳊鱼));
            g.Guns.banTouch.SetActive(true);
            g.Guns.bCanFire = false;
            // Firing is off when UseSkill is called; 4.6 s later firing is allowed again and
            // banTouch is hidden.
            g.Fish.UseSkill(1, gun, fire, 5);
            g.Run(4.6f);
            Assert.True(g.Guns.bCanFire);
            Assert.False(g.Guns.banTouch.activeSelf);
        }

        [Fact]
        public void EffectsRabbitBombsTinderCaptureBetBubblesAndGunMall()
        {
            var g = new GameScene();
            EffectMgr.Get().CreateEffect(Vector3.zero, EffectType.EFFECT_YULEI_BOOM);
            // Lua hands these to EffectMgr.
            var lua = new XLua.LuaEnv();
            lua.Global.Set("tinder", new OnStartTinder { Seatid = 0, Skill = "skill_tinder4" });
            lua.DoString("CS.NorvaBex.GameClient.Fish.EffectMgr.Get():ShowTinder(tinder)");
            // skill_tinder4 plays four VFX_HuoZhong_Boom_1 effects, and all of them are back in
            // the pool 2.1 s later.
            Assert.Equal(4, GameScene.Live("Effect", "VFX_HuoZhong_Boom_1"));
            g.Run(2.1f);
            Assert.Equal(0, GameScene.Live("Effect"));
            g.Fish.CreateSingleFish(1, 10, 1, 10);
            g.Fish.SetFrozen(true);
            // With the fish frozen, CreatRobbitBombs with a JSON list of one position sends a
            // skill init (message 95) of type 3. After 3.1 s one RobbitBomb effect is live and
            // fish 10 is committed under message 96.
            lua.DoString("CS.NorvaBex.GameClient.Fish.EffectMgr.Get():CreatRobbitBombs('[{\"x\":0,\"y\":0,\"z\":0}]', 0)");
            lua.Dispose();
            Assert.Equal(3, FishSkillInitData.Parser.ParseFrom(g.LastSent(95)).Type);
            g.Run(3.1f);
            Assert.Equal(1, GameScene.Live("Effect", "RobbitBomb"));
            Assert.Equal(new[] { 10 }, FishSkillCommitData.Parser.ParseFrom(g.LastSent(96)).FishIndex.ToArray());
            bool done = false;
            // The capture bet runs its callback within 1.6 s and leaves no FishAction object live.
            // Seat 0's gold label reads 100000.
            FishActionMgr.Get().CreateCaptureBet(5, () => done = true);
            g.Run(1.6f);
            Assert.True(done);
            Assert.Equal(0, GameScene.Live("FishAction"));
            Assert.Equal("100000", g.Gun(0).gunUserInfo.transform.Find("Gold").GetComponent<UnityEngine.UI.Text>().text);
            // Creating a type 41 fish takes one object from QiPaoPool, and it is returned 0.1 s
            // after the fish dies.
            FishBehaviour energy = g.Fish.CreateSingleFish(41, 11, 1, 10);
            Assert.Equal(1, GameScene.Live("QiPaoPool"));
            energy.Die();
            g.Run(0.1f);
            Assert.Equal(0, GameScene.Live("QiPaoPool"));
            // The gun mall table holds 16 entries, and skin id 3 maps to gun index 2.
            Assert.Equal(16, SkinIndexMgr.Get().gunMall.Length);
            Assert.Equal(2, SkinIndexMgr.Get().GunIndexBySkinId[3]);
        }
    }
}
