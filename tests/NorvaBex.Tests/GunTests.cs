/*
 * Drives the gun, bullet, lock, bet, bomb and skill-cannon behaviour of a full GameScene through
 * the entry points the game itself uses. These are pointer events on GunMgr, NetObject property
 * changes, server messages, and Lua calls through an XLua environment. Each test builds its own
 * scene and advances time by frames with Run or Tick. It checks both on-screen state (active
 * objects, texts, pool spawns) and the messages the client sent. All tests share the Engine
 * collection, so xUnit runs them one after another, not in parallel.
 */
using System.Linq;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace NorvaBex.Tests
{
    // The gun, bullet and prop jobs, started where the game starts them.
    [Collection("Engine")]
    public class GunTests
    {
        /// <summary>
        /// Writes private instance fields declared on type, taking name and value in turns. The
        /// type is passed explicitly because fields of a base class such as BaseFunctionCannon are
        /// not found through the derived runtime type.
        /// </summary>
        static void Set(object target, System.Type type, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                type.GetField((string)fields[i], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, fields[i + 1]);
            }
        }

        // A skill cannon prefab as the scene's asset holds it: tip, counter, gold and the moving part.
        static T Cannon<T>(int type) where T : BaseFunctionCannon
        {
            // The loader's asset object is edited in place and switched off before T is added, so
            // T's Awake waits until the object becomes active.
            var prefab = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon_" + type + ".prefab");
            prefab.SetActive(false);
            var cannon = prefab.AddComponent<T>();
            GameScene.Child(prefab, "Gold").AddComponent<RectTransform>();
            // The fields are set through BaseFunctionCannon for every T, since that class declares
            // them.
            Set(cannon, typeof(BaseFunctionCannon), "m_goTip", GameScene.Child(prefab, "Tip"), "m_textAutoFireCounter", GameScene.Child(prefab, "Tip/Counter").AddComponent<Text>(),
                "m_goGold", GameScene.Child(prefab, "Gold"), "m_textGoldNum", GameScene.Child(prefab, "Gold/Num").AddComponent<Text>(), "_cannonObj", GameScene.Child(prefab, "Cannon").transform);
            return cannon;
        }

        static Text GunValue(GunBehaviour gun) { return gun.transform.Find("Gun/Score/TextGunValue").GetComponent<Text>(); }

        [Fact]
        public void SeatsFollowThePlayersAndTheirBetAndSkin()
        {
            var g = new GameScene();
            GunBehaviour mine = g.Gun(0);
            // Seat 0 is active and marked as the local seat from construction; seat 2 has no
            // player yet.
            Assert.True(mine.gameObject.activeSelf && mine.isSelf);
            Assert.False(g.Gun(2).gameObject.activeSelf);
            Assert.NotNull(mine.gunObj.transform.Find("Cannon_1"));
            Assert.Equal("10", GunValue(mine).text);
            // The bet text changes during the Change call itself, with no frame run; a skin change
            // needs one Tick before Cannon_2 shows.
            GameScene.Change(g.Me, "BulletValue", 50);
            Assert.Equal("50", GunValue(mine).text);
            GameScene.Change(g.Me, "BatteryInUse", 2);
            EngineLoop.Tick();
            Assert.NotNull(mine.gunObj.transform.Find("Cannon_2"));
            // A skin id the mall does not list gives the first skin, as when the seat is taken.
            GameScene.Change(g.Me, "BatteryInUse", 999);
            EngineLoop.Tick();
            Assert.NotNull(mine.gunObj.transform.Find("Cannon_1"));
            GameScene.Change(g.Me, "BatteryInUse", 2);
            EngineLoop.Tick();
            var bob = GameScene.Obj(3, "SeatID", (short)2, "Uid", 8, "Gold", 500L, "BulletValue", 20, "BatteryInUse", 1, "Name", "bob");
            NetObjMgr.Instance.CallAddObj(bob);
            // bob at SeatID 2 takes panelGunList[2], the Gun3 object, and his name shows; removing
            // him hides that seat again.
            Assert.Same(g.Guns.transform.Find("Gun3").GetComponent<GunBehaviour>(), g.Gun(2));
            Assert.True(g.Gun(2).gameObject.activeSelf);
            Assert.Equal("bob", g.Gun(2).transform.Find("UserInfo/Name").GetComponent<Text>().text);
            NetObjMgr.Instance.CallDelObj(bob);
            Assert.False(g.Gun(2).gameObject.activeSelf);
            // The combined skill: 2 s wait, the 3-2-1 countdown, then GunMgr.UseSkill reports the fish in its area.
            foreach (string v in new[] { "", "1", "3" }) GameScene.Child(mine.gunObj, "Cannon_2/State_1/VFX_cannon_jiNeng" + v).AddComponent<ParticleSystem>();
            // carl takes seat 3 so that his BatterySkill changes can interleave with ours.
            var carl = GameScene.Obj(4, "SeatID", (short)3, "Uid", 9, "BulletValue", 20, "BatteryInUse", 1, "BatterySkill", false, "Name", "carl");
            NetObjMgr.Instance.CallAddObj(carl);
            GameScene.Change(g.Me, "BatterySkill", true);
            // Another player's skill notification neither restarts nor starts ours.
            g.Run(0.5f);
            GameScene.Change(carl, "BatterySkill", true);
            g.Run(1.6f);
            Assert.True(mine.SurTime.gameObject.activeSelf && g.Guns.bUseSkill);
            g.Run(4.1f);
            Assert.True(g.Guns.banTouch.activeSelf && g.Guns.bRatateBySkill);
            Assert.Equal(-1L, System.Convert.ToInt64(GameScene.SentJson(g.LastSent(GunMgr.MSG_HIT_FISH))["bulletId"]));
            g.Run(4.6f);
            GameScene.Change(carl, "BatterySkill", false);
            g.Run(2.1f);
            Assert.False(mine.SurTime.gameObject.activeSelf || g.Guns.bUseSkill);
        }

        [Fact]
        public void TouchAimsFiresUpToTheCapAndReportsEachShot()
        {
            var g = new GameScene();
            GunBehaviour mine = g.Gun(0);
            // The touch is 2 units right of the gun and 2 up, so the angle is -atan2(2, 2) in
            // degrees, -45, the same rule the other tests use to aim.
            Vector3 target = Camera.main.WorldToScreenPoint(mine.gunObj.transform.position + new Vector3(2, 2, 0));
            // The mouse stays held, so firing repeats until ReleaseMouse.
            EngineLoop.PressMouse(0);
            g.Guns.OnPointerDown(new PointerEventData(null) { position = target });
            Assert.InRange(mine.rotateAngel, -46, -44);
            Assert.Equal(1, GameScene.Live("Bullet"));
            Assert.Equal(1, GameScene.Live("ShootFire"));
            // Message id 3 carries the client's Fire message for each shot.
            var shot = Fire.Parser.ParseFrom(g.LastSent(3));
            Assert.Equal(-45f, shot.Angle, 0);
            // The shot costs the bet: 100000 gold minus 10 is 99990.
            Assert.Equal("99990", mine.transform.Find("UserInfo/Gold").GetComponent<Text>().text);
            g.Run(4);
            // After 4 s of holding, 13 bullets are live and 13 Fire messages went out, each with
            // its own bullet id.
            Assert.Equal(13, GameScene.Live("Bullet"));
            // 4 s of flight is far more than the screen: the bullets bounce off its edges.
            Assert.All(BulletMgr.Get().bulletMapByPlayer[0], b => Assert.True(Mathf.Abs(b.transform.position.x) < 7 && Mathf.Abs(b.transform.position.y) < 5));
            var ids = g.Sent().Where(m => m.Key == 3).Select(m => Fire.Parser.ParseFrom(m.Value).Bulletid).ToList();
            Assert.Equal(13, ids.Count);
            Assert.Equal(13, ids.Distinct().Count());
            EngineLoop.ReleaseMouse(0);
            var bob = GameScene.Obj(3, "SeatID", (short)1, "Uid", 8, "Gold", 500L, "BulletValue", 20, "BatteryInUse", 1, "Name", "bob");
            NetObjMgr.Instance.CallAddObj(bob);
            // bob's shot comes from the server: it adds a fourteenth live bullet but no Fire
            // message from us.
            g.Server(3, new Fire { Seatid = 1, Bulletid = 5, Angle = 30 });
            Assert.Equal(14, GameScene.Live("Bullet"));
            Assert.Equal(13, g.Sent().Count(m => m.Key == 3));
        }

        [Fact]
        public void BulletFliesHitsAFishAndReportsTheHit()
        {
            var g = new GameScene();
            // Fish 10 is the target and fish 11 lies elsewhere; freezing keeps both still, so the
            // shot aimed at fish 10's screen point stays on it.
            FishBehaviour fish = g.Fish.CreateSingleFish(15, 10, 1, 10);
            FishBehaviour other = g.Fish.CreateSingleFish(1, 11, 3, 10);
            g.Fish.SetFrozen(true);
            g.Run(0.1f);
            // 3D colliders: the fish's own body on the fish layer, a screen-wide one of another fish
            // on the default layer (not the fish layer), and a fish-layer root near the fish's middle.
            var body = GameScene.Child(fish.gameObject, "Body");
            body.layer = 8;
            body.AddComponent<BoxCollider>().center = new Vector3(0, 0, 1);
            GameScene.Child(other.gameObject, "Glow").AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            other.transform.Find("Glow").position = new Vector3(0, 0, 5);
            var root = new GameObject("Rock") { layer = 8 };
            root.AddComponent<SphereCollider>().radius = 0.05f;
            root.transform.position = new Vector3(-0.3f, -0.4f, 8);
            GunBehaviour mine = g.Gun(0);
            g.Guns.OnPointerDown(new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(fish.transform.position) });
            int id = Fire.Parser.ParseFrom(g.LastSent(3)).Bulletid;
            // At most 60 frames, stopping as soon as the bullet is gone.
            for (int i = 0; i < 60 && GameScene.Live("Bullet") > 0; i++) EngineLoop.Tick();
            Assert.Equal(0, GameScene.Live("Bullet"));
            // The hit leaves one FishNet_1 net, which disappears within 0.6 s.
            Assert.Equal(1, GameScene.Live("FishNet", "FishNet_1"));
            Assert.True(fish.damageStart);
            // Exactly one hit is reported, and it lists only fish 10 despite the extra colliders.
            Assert.Single(g.Sent(), m => m.Key == GunMgr.MSG_HIT_FISH);
            var hit = GameScene.SentJson(g.LastSent(GunMgr.MSG_HIT_FISH));
            Assert.Equal(id, System.Convert.ToInt32(hit["bulletId"]));
            Assert.Equal("[10]", hit["fishIds"].ToString().Replace(" ", ""));
            g.Run(0.6f);
            Assert.Equal(0, GameScene.Live("FishNet"));
            // A robot seat's shot, relayed by the server, is reported by the robot's owner (us).
            var robot = GameScene.Obj(4, "SeatID", (short)1, "Uid", 9, "Overtaker", 1L, "BulletValue", 10, "BatteryInUse", 1, "Name", "bot");
            NetObjMgr.Instance.CallAddObj(robot);
            // Aims from the robot seat's fire position at the fish with the same -atan2(dx, dy)
            // rule a touch uses.
            Vector3 d = fish.transform.position - g.Gun(1).firePosition.transform.position;
            g.Server(3, new Fire { Seatid = 1, Bulletid = 77, Angle = -Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg });
            g.Run(1);
            hit = GameScene.SentJson(g.LastSent(GunMgr.MSG_HIT_FISH));
            Assert.Equal(77, System.Convert.ToInt32(hit["bulletId"]));
            // owner is 4, the robot's NetObject id.
            Assert.Equal(4L, System.Convert.ToInt64(hit["owner"]));
        }

        [Fact]
        public void LockPropLocksAndChainsAndRobotsLockTheBestFish()
        {
            var g = new GameScene();
            FishBehaviour small = g.Fish.CreateSingleFish(1, 10, 1, 10);
            FishBehaviour big = g.Fish.CreateSingleFish(15, 11, 3, 10);
            g.Run(0.1f);
            // LockEnd is copied into GunMgr.serverTime as soon as it changes.
            GameScene.Change(g.Me, "LockEnd", 99999L);
            Assert.Equal(99999L, g.Guns.serverTime);
            // The lock starts: fish of rate 60 or more show the lock marker.
            Assert.True(big.suodingObj.activeSelf && !small.suodingObj.activeSelf);
            // Seat 0's chain is the one under GunPos1.
            GameObject chain = GameObject.Find("Lines/GunPos1/Bullet_LockChain");
            // As after a skill: the best fish is locked and the server told.
            g.Fish.ResetAutoAndSuoDing();
            g.Run(0.1f);
            Assert.Same(big, g.Gun(0).lockFish);
            Assert.True(chain.activeSelf);
            // 3D colliders: the locked fish's body and a screen-wide one of it on the default layer,
            // and a fish-layer root on the shot's way.
            var body = GameScene.Child(big.gameObject, "Body");
            body.layer = 8;
            body.AddComponent<SphereCollider>().radius = 0.3f;
            body.transform.localPosition = new Vector3(0, 0, 1);
            GameScene.Child(big.gameObject, "Glow").AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            big.transform.Find("Glow").localPosition = new Vector3(0, 0, 5);
            var root = new GameObject("Rock") { layer = 8 };
            root.AddComponent<SphereCollider>().radius = 0.05f;
            // The rock sits 1.2 units from the locked fish toward the gun, 2 units further along
            // z.
            root.transform.position = big.transform.position + (g.Gun(0).gunObj.transform.position - big.transform.position).normalized * 1.2f + new Vector3(0, 0, 2);
            // A shot while locked homes on the locked fish, wherever the touch is.
            g.Guns.OnPointerDown(new PointerEventData(null) { position = new Vector2(0, 0) });
            EngineLoop.Tick();
            Assert.Equal(1, GameScene.Live("Bullet"));
            g.Run(1.5f);
            Assert.Single(g.Sent(), m => m.Key == GunMgr.MSG_HIT_FISH);
            // The homing shot must put no NullReferenceException in the log.
            Assert.False(g.Logged("NullReferenceException"));
            var hit = GameScene.SentJson(g.LastSent(GunMgr.MSG_HIT_FISH));
            Assert.Equal("[11]", hit["fishIds"].ToString().Replace(" ", ""));
            // LockEnd 0 ends the lock: during the Change call the fish is released and the chain
            // hidden.
            GameScene.Change(g.Me, "LockEnd", 0L);
            Assert.Null(g.Gun(0).lockFish);
            Assert.False(chain.activeSelf);
            // Locking another fish shows the chain again.
            g.Guns.SelfOnLockFish(small);
            g.Guns.LockFishToService(small.fishIndex);
            Assert.True(chain.activeSelf);
            // Lock requests go out as JsonMessage values holding the fish index: 11 from the skill
            // lock, then 10 from the manual one.
            Assert.Equal(new[] { "11", "10" }, g.Sent().Where(m => m.Key == GunMgr.MSG_LOCK_FISH).Select(m => JsonMessage.Parser.ParseFrom(m.Value).Value).ToArray());
            g.Guns.SelfUnLockFish();
            var robot = GameScene.Obj(4, "SeatID", (short)1, "Uid", 9, "Overtaker", 1L, "LockEnd", 0L, "BulletValue", 10, "BatteryInUse", 1, "Name", "bot");
            NetObjMgr.Instance.CallAddObj(robot);
            // A robot seat locks on its own once its LockEnd turns non-zero, choosing the same
            // fish 11 the skill lock chose.
            GameScene.Change(robot, "LockEnd", 500L);
            Assert.Same(big, g.Gun(1).lockFish);
            GameScene.Change(robot, "LockEnd", 0L);
            Assert.Null(g.Gun(1).lockFish);
            // Another player's lock ending hides the marker on the fish that seat locked.
            var bob = GameScene.Obj(5, "SeatID", (short)2, "Uid", 8, "LockEnd", 500L, "BulletValue", 10, "BatteryInUse", 1, "Name", "bob");
            NetObjMgr.Instance.CallAddObj(bob);
            // The marker is shown by hand on seat 2's locked fish; bob's LockEnd 0 must hide it.
            g.Gun(2).LockFish(small);
            small.suodingObj.SetActive(true);
            GameScene.Change(bob, "LockEnd", 0L);
            Assert.False(small.suodingObj.activeSelf);
        }

        [Fact]
        public void BetButtonsAskTheServerAndBetFitsTheGold()
        {
            var g = new GameScene();
            GunBehaviour mine = g.Gun(0);
            mine.AddValue();
            mine.SubValue();
            // Increase and decrease send messages 5 then 6, and nothing else has been sent since
            // construction.
            Assert.Equal(new[] { 5, 6 }, g.Sent().Select(m => m.Key).ToArray());
            mine.transform.Find("OverGunUI/ButtonIncrease/Icon").GetComponent<Button>().onClick.Invoke();
            // The increase button's click shows up only as a CLOpenUIAsyncOfS log entry.
            Assert.True(g.Logged("CLOpenUIAsyncOfS"));
            // With 120 gold and the levels 10, 50, 100 and 500, the bet becomes 100, the largest
            // level not above 120.
            Assert.True(mine.ChangeCurGunValue(120, "10_50_100_500"));
            Assert.Equal("100", GunValue(mine).text);
            mine.SetRageState(2);
            // At rage 2 a touch fires two bullets, as the tinder test shows, and 50 is chosen: two
            // of 50 cost 100, while two of 100 would cost 200.
            Assert.True(mine.ChangeCurGunValue(120, "10_50_100_500"));
            Assert.Equal(50, mine.curGunValue);
            // With 10 gold, even two shots at the lowest level of 10 do not fit, and false comes
            // back.
            Assert.False(mine.ChangeCurGunValue(10, "10_50"));
        }

        [Fact]
        public void RabbitCannonComesFiresAndLeaves()
        {
            var g = new GameScene();
            // The SkillCannon_3 asset gets its spine, effect and gold-pool children, then is
            // switched off.
            var prefab = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon_3.prefab");
            GameScene.Child(prefab, "State_1/SpineAni").AddComponent<Spine.Unity.SkeletonGraphic>();
            GameScene.Child(prefab, "State_1/baopotu_shuyeeffect");
            GameScene.Child(prefab, "GoldPool");
            prefab.SetActive(false);
            GunBehaviour mine = g.Gun(0);
            g.Guns.isAuto = true;
            // Cannon type 3 moves from the origin to (1, -2, 0); starting it turns auto fire off
            // and spawns the move effect at once.
            mine.CreateSkillCannonMove(3, 1, Vector3.zero, new Vector3(1, -2, 0), () => { }, true);
            Assert.False(g.Guns.isAuto);
            Assert.Equal(1, GameScene.Live("Effect", "Baopotu_yidongeffect"));
            g.Run(2.1f);
            Transform cannon = mine.transform.Find("SkillCannon_3");
            Assert.True(cannon.gameObject.activeSelf);
            Assert.Equal(new Vector3(1, -2, 0), cannon.position);
            // An empty bomb list hides the cannon's State_1 effect.
            EffectMgr.Get().CreatRobbitBombs("[]", 0);
            Assert.False(cannon.Find("State_1/baopotu_shuyeeffect").gameObject.activeSelf);
            // 5.5 s after the count update of 300 starts, the cannon is gone.
            mine.StartCoroutine(mine.RobbitNumUpdate(300));
            g.Run(5.5f);
            Assert.False(cannon.gameObject.activeSelf);
        }

        [Fact]
        public void BombsKillTheirFishThenShowPrizeAndDisk()
        {
            var g = new GameScene();
            g.Fish.CreateSingleFish(1, 10, 1, 10);
            // A missile bomb on seat 0 that kills fish 10 for 4000.
            var bomb = new OnUseBomb { Seatid = 0, Skill = "skill_missile", Score = 4000 };
            bomb.Fishindex.Add(10);
            GameObject cooldown = GameObject.Find("Props/Bomb/prop/conent/Bomb1/Icon/CoolDownImg");
            // The server's bomb and tinder messages reach PropMgr from Lua.
            var lua = new XLua.LuaEnv();
            lua.Global.Set("bomb", bomb);
            // Global.Set hands the C# message object to Lua, which passes it back to PropMgr's
            // handler.
            lua.DoString("CS.PropMgr.Get():UseBombHandler2(bomb)");
            Assert.True(cooldown.activeSelf);
            // Times from the bomb call: at 2.1 s the fish is dying and the blast effect live; at
            // 3.1 s the lucky disk shows entry 7 and 4000; at 4.1 s a prize font reads 4000; at
            // 5.6 s the Bomb1 cooldown is hidden.
            g.Run(2.1f);
            Assert.True(g.Fish.GetFishById(10).isDying);
            Assert.Equal(1, GameScene.Live("Effect", "VFX_hedan_boom_01"));
            g.Run(1);
            Assert.True(g.Gun(0).luckyDiskDes[7].activeSelf);
            Assert.Equal("4000", g.Gun(0).luckyDiskScore.text);
            g.Run(1);
            Assert.Equal("4000", GameScene.Spawned("PrizeFont").Find("Score").GetComponent<Text>().text);
            g.Run(1.5f);
            Assert.False(cooldown.activeSelf);
            g.Fish.CreateSingleFish(2, 11, 1, 10);
            var tinder = new OnUseBomb { Seatid = 0, Skill = "skill_tinder1", Score = 60 };
            tinder.Fishindex.Add(11);
            lua.Global.Set("tinder", tinder);
            // Unlike the missile, the tinder kills fish 11 during the call and spawns
            // HuoZhongDieFish at once; 1.3 s later some lucky-disk entry shows.
            lua.DoString("CS.PropMgr.Get():UseHuoZHongHandler(tinder)");
            lua.Dispose();
            Assert.True(g.Fish.GetFishById(11).isDying);
            Assert.Equal(1, GameScene.Live("Effect", "HuoZhongDieFish"));
            g.Run(1.3f);
            Assert.Contains(g.Gun(0).luckyDiskDes, d => d.activeSelf);
        }

        [Fact]
        public void BuffSkillsShowTheirBannerAndEffect()
        {
            var g = new GameScene();
            // The SkillSpine_06 asset gets its SkeletonGraphic and is switched off before the
            // skill starts.
            var spine = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Skill/SkillSpine_06.prefab");
            spine.AddComponent<Spine.Unity.SkeletonGraphic>();
            spine.SetActive(false);
            GunBehaviour mine = g.Gun(0);
            // skill_lock adds one banner under Gun/Layout and one effect under effectRoot;
            // stopping hides the effect at once, and the banner is gone within 2.1 s.
            mine.OnUseSkill("skill_lock");
            Transform layout = mine.transform.Find("Gun/Layout");
            Assert.Equal(1, layout.childCount);
            Assert.Equal(1, mine.effectRoot.childCount);
            mine.OnStopSkill("skill_lock");
            Assert.False(mine.effectRoot.GetChild(0).gameObject.activeSelf);
            g.Run(2.1f);
            Assert.Equal(0, layout.childCount);
            using (var env = new XLua.LuaEnv())
            {
                // BulletCalc with half extents 6.4 by 3.6: a bullet at y 3.7, past the top edge
                // and moving at (0, 6), comes back with y speed -6, the bounce the touch test
                // relies on.
                env.DoString(@"
                    CS.BulletCalc.StaticInit(6.4, 3.6, 1, 1)
                    local tf = CS.UnityEngine.GameObject('b').transform
                    tf.position = CS.UnityEngine.Vector3(0, 3.7, 0)
                    local calc = CS.BulletCalc(tf)
                    sx, sy = calc:MoveLogic(0, 6, false, CS.UnityEngine.Vector3.zero)");
                Assert.Equal(-6.0, env.Global.Get<double>("sy"), 3);
            }
        }

        [Fact]
        public void FunctionCannonArrivesAutoFiresAndEndsGivingAutoBack()
        {
            var g = new GameScene();
            // Cannon type 2 uses BaseFunctionCannon itself.
            Cannon<BaseFunctionCannon>(2);
            GunBehaviour mine = g.Gun(0);
            g.Guns.isAuto = true;
            bool arrived = false;
            // The arrival callback must have run within 2.6 s.
            mine.CreateSkillCannonMove(2, 1, Vector3.zero, new Vector3(0, -1, 0), () => arrived = true, true);
            g.Run(2.6f);
            Assert.True(arrived);
            BaseFunctionCannon skill = mine.skillCannon;
            Assert.Equal(0, skill.seatId);
            // The tip counter shows 20 s; after those 20 s the gun is in its firing period.
            Assert.Contains("20s", skill.GetComponentInChildren<Text>().text);
            g.Run(20);
            Assert.True(g.Guns.bIsFiringPeriod);
            // Kill reports go out as message 96, a FishSkillCommitData with the fish indices in
            // order.
            skill.SendToServeKillFish(new System.Collections.Generic.List<int> { 4, 5 });
            Assert.Equal(new[] { 4, 5 }, FishSkillCommitData.Parser.ParseFrom(g.LastSent(96)).FishIndex.ToArray());
            // Within 2.1 s of OnSkillEnd the cannon hides and the firing period ends. Auto fire,
            // which was on before the move, comes back, and message 95 carries JSON with end true.
            skill.OnSkillEnd();
            g.Run(2.1f);
            Assert.False(skill.gameObject.activeSelf);
            Assert.False(g.Guns.bIsFiringPeriod);
            Assert.True(g.Guns.isAuto);
            Assert.Contains("\"end\":true", FishSkillInitData.Parser.ParseFrom(g.LastSent(95)).JsonData.Replace(" ", ""));
        }

        [Fact]
        public void TongbaoCannonBallFliesHitsBouncesAndEnds()
        {
            var g = new GameScene();
            FishBehaviour fish = g.Fish.CreateSingleFish(15, 10, 1, 10);
            g.Fish.SetFrozen(true);
            var tb = Cannon<TBSkillCannon>(4);
            var ball = GameScene.Child(tb.gameObject, "Cannon/Ball");
            ball.AddComponent<CircleCollider2D>().isTrigger = true;
            var tbb = ball.AddComponent<TBBullentBehaviour>();
            var particles = new Transform[6];
            // Each slot holds P i, the parent of its particle system, six in all.
            for (int i = 0; i < 6; i++) particles[i] = GameScene.Child(ball, "P" + i + "/ps").AddComponent<ParticleSystem>().transform.parent;
            Set(tb, typeof(TBSkillCannon), "_cannonBehaviour", tbb, "m_goCounter", GameScene.Child(tb.gameObject, "Count"), "m_textCounter", GameScene.Child(tb.gameObject, "Count/T").AddComponent<Text>());
            // A linear curve from 0 at time 0 to 1 at time 1.
            Set(tbb, typeof(TBBullentBehaviour), "m_spineAni", GameScene.Child(ball, "Spine").AddComponent<Spine.Unity.SkeletonGraphic>(), "_CannonParent", tb, "m_goParticleList", particles,
                "_curve", new AnimationCurve(new Keyframe { time = 0, value = 0 }, new Keyframe { time = 1, value = 1 }));
            GunBehaviour mine = g.Gun(0);
            Vector3 from = mine.gunObj.transform.position;
            // Aims seat 0 at the fish with -atan2(dx, dy) in degrees, the rule a touch uses.
            mine.rotateAngel = -Mathf.Atan2(fish.transform.position.x - from.x, fish.transform.position.y - from.y) * Mathf.Rad2Deg;
            // Starting sends message 95 with seatId 0. Within 1 s the ball hits fish 10, which is
            // sent as message 96, and a Tongbaogui effect spawns.
            mine.UseSkillCannonSkill(4, true, false);
            Assert.Contains("\"seatId\":0", FishSkillInitData.Parser.ParseFrom(g.LastSent(95)).JsonData.Replace(" ", ""));
            g.Run(1);
            Assert.Equal(new[] { 10 }, FishSkillCommitData.Parser.ParseFrom(g.LastSent(96)).FishIndex.ToArray());
            Assert.True(fish.damageStart);
            Assert.True(GameScene.Live("Effect", "Tongbaogui_") >= 1);
            Assert.True(g.Guns.bIsFiringPeriod);
            // 8.5 s later the cannon is gone, the firing period is over and a message 95 ends the
            // skill.
            g.Run(8.5f);
            Assert.False(mine.skillCannon.gameObject.activeSelf);
            Assert.False(g.Guns.bIsFiringPeriod);
            Assert.Contains("\"end\":true", FishSkillInitData.Parser.ParseFrom(g.LastSent(95)).JsonData.Replace(" ", ""));
        }

        [Fact]
        public void VoidEyeCannonBeamHitsAlongItsLineDrainsPowerAndLeaves()
        {
            var g = new GameScene();
            GunBehaviour mine = g.Gun(0);
            Vector3 from = mine.gunObj.transform.position;
            FishBehaviour fish = g.Fish.CreateSingleFish(15, 10, 1, 10 + from.x);
            g.Fish.SetFrozen(true);
            var xk = Cannon<XKSkillCannon>(5);
            var beam = GameScene.Child(xk.gameObject, "Cannon/Beam");
            var xkb = beam.AddComponent<XKBullentBehaviour>();
            // The fire point sits 1 unit above the beam's origin.
            GameScene.Child(beam, "Fire").transform.localPosition = new Vector3(0, 1, 0);
            var power = GameScene.Child(xk.gameObject, "Power").AddComponent<RectTransform>();
            var bar = GameScene.Child(xk.gameObject, "Power/Bar").AddComponent<RectTransform>();
            Set(xk, typeof(XKSkillCannon), "m_goPower", power.gameObject, "m_imgPower", bar, "_cannonBehaviour", xkb);
            Set(xkb, typeof(XKBullentBehaviour), "_firePos", beam.transform.Find("Fire"), "_CannonParent", xk, "m_spineAni", GameScene.Child(beam, "Spine").AddComponent<Spine.Unity.SkeletonGraphic>(),
                "m_vfxdianliu", GameScene.Child(beam, "V1").transform, "m_vfxyan", GameScene.Child(beam, "V2").transform, "m_vfxdianliu1", GameScene.Child(beam, "V3").transform,
                "m_vfxjuguangKai", GameScene.Child(beam, "V4").transform, "m_vfxjuguangjieshu", GameScene.Child(beam, "V5").transform);
            // Start and end are both the gun position, so the cannon stays put; 1.8 s later its
            // power bar shows.
            mine.CreateSkillCannonMove(5, 0.5f, from, from, () => { }, true);
            g.Run(1.8f);
            Assert.True(mine.skillCannon.transform.Find("Power").gameObject.activeSelf);
            // The beam fires, and within 0.5 s fish 10 on its line is reported as message 96.
            mine.UseSkillCannonSkill(5, true, false, 0, true);
            g.Run(0.5f);
            Assert.Equal(new[] { 10 }, FishSkillCommitData.Parser.ParseFrom(g.LastSent(96)).FishIndex.ToArray());
            Assert.True(fish.damageStart);
            g.Run(2);
            // Two seconds later the power bar has drained to a width between 85 and 95.
            Assert.InRange(mine.skillCannon.transform.Find("Power/Bar").GetComponent<RectTransform>().sizeDelta.x, 85, 95);
            g.Run(8);
            // Some message 95 reports isGunLive false before the cannon leaves; 4.5 s later it is
            // hidden and the firing period is over.
            Assert.Contains(g.Sent().Where(m => m.Key == 95), m => FishSkillInitData.Parser.ParseFrom(m.Value).JsonData.Replace(" ", "").Contains("\"isGunLive\":false"));
            g.Run(4.5f);
            Assert.False(g.Guns.bIsFiringPeriod);
            Assert.False(mine.skillCannon.gameObject.activeSelf);
        }

        [Fact]
        public void TinderButtonRageAndStopAllAttack()
        {
            var g = new GameScene(3);
            GunBehaviour mine = g.Gun(0);
            // Tinder count 2 shows the button; a fish tide hides it, and the next server OutFish,
            // message 0 with count 0, shows it again.
            mine.ShowHuoZhong(2);
            Assert.True(mine.huoZhongObj.activeSelf);
            g.Fish.FishTideCome();
            Assert.False(mine.huoZhongObj.activeSelf);
            g.Server(0, new OutFish { Count = 0 });
            Assert.True(mine.huoZhongObj.activeSelf);
            // Clicking hides the button and sends MSG_USE_HUOZHONG with value "2", the same 2
            // given to ShowHuoZhong.
            mine.huoZhongbtn.onClick.Invoke();
            Assert.False(mine.huoZhongObj.activeSelf);
            Assert.Contains(g.Sent(), m => m.Key == GunMgr.MSG_USE_HUOZHONG && JsonMessage.Parser.ParseFrom(m.Value).Value == "2");
            // Rage and energy come from Lua: two bullets 10 degrees apart, each paying the bet.
            using (var env = new XLua.LuaEnv())
            {
                env.DoString("local gun = CS.GunMgr.Get().panelGunList:GetValue(0) gun:SetRageState(2) gun:SetBisEnergy(true)");
            }
            Assert.True(mine.bIsEnergy && mine.kuangbaoVFX.gameObject.activeSelf);
            // A touch straight above the gun fires two bullets, and gold drops by two bets: 100000
            // minus 2 times 10 is 99980.
            g.Guns.OnPointerDown(new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(mine.gunObj.transform.position + Vector3.up) });
            var shots = BulletMgr.Get().bulletMapByPlayer[0];
            Assert.Equal(2, shots.Count);
            Assert.Equal("99980", mine.transform.Find("UserInfo/Gold").GetComponent<Text>().text);
            // The auto toggle turns auto on; StopAllAttack then clears energy, its rage effect and
            // auto fire.
            g.Guns.OnAutoValueChange();
            Assert.True(g.Guns.isAuto);
            mine.StopAllAttack();
            Assert.False(mine.bIsEnergy || mine.kuangbaoVFX.gameObject.activeSelf || g.Guns.isAuto);
        }
    }
}
