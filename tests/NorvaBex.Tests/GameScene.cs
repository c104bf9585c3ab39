/*
 * Builds, with no scene file, the whole game scene the gameplay tests drive, and gives them
 * helpers that act for the server and read back what the client did. The constructor fills
 * NetObjMgr with the local player and the desk, hangs every template under one inactive root,
 * registers the spawn pools, adds the managers and four seats, and runs two frames. Tests then
 * change NetObject properties with Change, inject server messages with Server, and advance time
 * with Run or EngineLoop.Tick. They read outgoing messages with Sent and LastSent, and spawned
 * objects with Live and Spawned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Google.Protobuf;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

namespace NorvaBex.Tests
{
    // The game scene the gameplay tests run in, built the way the scene file would hold it: the
    // managers, the pools with their prefabs, four seats, the local player (seat 0) and the desk.
    // Server messages go in through NetManager's own queue; what the client sends is read from
    // its socket's send queue.
    internal class GameScene
    {
        /// <summary>
        /// Its private tcpClient is swapped for an unconnected ClientSocket below; Server feeds
        /// packets into it by reflection.
        /// </summary>
        public NetManager Net;
        public FishMgr Fish;
        /// <summary>
        /// GunMgr on the Guns root; its panelGunList is indexed by seat from zero, so Gun(2) is the
        /// object named Gun3.
        /// </summary>
        public GunMgr Guns;
        /// <summary>
        /// Me is NetObject 1, made the main role at seat 0; Desk is NetObject 2, registered as the
        /// desk.
        /// </summary>
        public NetObject Me, Desk;
        /// <summary>
        /// Only the message text of each Unity log entry since construction, with no stack trace or
        /// type; Logged searches it.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// Inactive root that every Prefab template hangs under, so templates never count as live
        /// spawns.
        /// </summary>
        readonly Transform prefabs;
        /// <summary>
        /// The ClientSocket installed into Net; Sent reads its private sendBuffer list by
        /// reflection.
        /// </summary>
        object socket;

        /// <summary>
        /// deskType becomes the desk's Type property; in GunTests only the tinder test passes 3,
        /// the rest use 0.
        /// </summary>
        public GameScene(int deskType = 0)
        {
            // Runs before anything is created, because every test in the Engine collection builds
            // its own GameScene.
            EngineLoop.Reset();
            // Relative paths, such as the Assets/... ones loaded later, now resolve from the
            // folder that holds NorvaBex.csproj.
            Directory.SetCurrentDirectory(Root());
            // Only the handler's first argument, the log message, is kept; Logged later matches
            // substrings of it.
            Application.logMessageReceived += (t, s, k) => Log.Add(t);
            var cfg = new AssetConfig();
            cfg.SetAssetType(UpdateType.Android, AssetSourceType.EditorAssets);
            Context.Game.Config = cfg;
            Context.Game.Loader = new AssetLoader(Context.Game);
            NetObjMgr.Instance.Reset();
            // Props takes name and value in turns, and the value's C# type picks the wire type:
            // (short)0 sends SeatID as a short, 100000L sends Gold as a long.
            Me = Obj(1, "SeatID", (short)0, "Uid", 7, "Gold", 100000L, "LockEnd", 0L, "BulletValue", 10, "BatteryInUse", 1, "BatterySkill", false, "Name", "me");
            NetObjMgr.Instance.SetMainRole(1);
            Me.SetMain(true);
            // BossType, BossPath and MaxBV are sent as ints; Type is the constructor's deskType.
            Desk = Obj(2, "Type", deskType, "BossType", 1, "BossPath", 11, "MaxBV", 1000);
            NetObjMgr.Instance.SetDesk(2);

            // Made before any Prefab call and switched off at once, so every template under it
            // stays inactive in the hierarchy.
            prefabs = New("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            var cam = New("Main Camera").AddComponent<Camera>();
            cam.gameObject.tag = "MainCamera";
            cam.orthographic = true;
            // Orthographic size 3.6 makes the view 7.2 units high, y from -3.6 to 3.6 around the
            // camera at the origin; seats at y ±3.4 sit inside it.
            cam.orthographicSize = 3.6f;
            cam.transform.position = new Vector3(0, 0, -10);
            var canvas = New("CanvasGS").AddComponent<CanvasGSRoot>();
            canvas.UICamera = cam;
            New("CanvasGS/BGUIRoot"); New("CanvasGS/EffectRoot"); New("CanvasTop/PopUIRoot/PopUI");
            // Kept under the inactive Prefabs root and set as the static instance by hand;
            // curLimitX 6.4 pairs with the 3.6 half-height, the same pair BulletCalc.StaticInit
            // gets in GunTests.
            var res = Prefab("Resolution").AddComponent<ResolutionMgr>();
            ResolutionMgr.instance = res;
            res.curLimitX = 6.4f;

            Net = New("NetManager").AddComponent<NetManager>();
            New("Lua").AddComponent<GlobalCSharpCallLua>();
            // The socket is never connected; it shares Net's logCtrl and replaces Net's private
            // tcpClient, so everything the client sends collects in its sendBuffer for Sent to
            // decode.
            var client = new ClientSocket();
            client.logCtrl = Net.logCtrl;
            socket = client;
            Field(Net, "tcpClient").SetValue(Net, socket);

            var fishPrefabs = new List<GameObject>();
            // Templates with the plain FishBehaviour; the next three use FishDragonBehaviour and
            // the farm fish FarmFishBehaviour, all in the one FishXuLie pool.
            foreach (string name in new[] { "小刺豚", "黄鳊鱼", "蓝鳊鱼", "大耳鱼", "小丑鱼", "紫鳊鱼", "孔雀鱼", "剑鱼", "金安康鱼", "同类小刺豚", "大三元小刺豚", "安康鱼", "海马将军", "银龙", "深海鱼雷", "一星龙珠", "养鱼池金币鱼" })
            {
                fishPrefabs.Add(FishPrefab<FishBehaviour>(name));
            }
            fishPrefabs.Add(FishPrefab<FishDragonBehaviour>("章鱼博士"));
            fishPrefabs.Add(FishPrefab<FishDragonBehaviour>("能量鱼"));
            var dragon = FishPrefab<FishDragonBehaviour>("雷龙");
            dragon.AddComponent<Animator>();
            // Range(2, 16) yields joint2 to joint17, so the chain is SLCX_Long_joint1 with sixteen
            // more levels, each nested inside the one before, 17 in all.
            Child(dragon, "SLCX_Long_joint1/" + string.Join("/", Enumerable.Range(2, 16).Select(i => "joint" + i)));
            fishPrefabs.Add(dragon);
            // A farm fish shows one body per size (child i for size i+1).
            var farm = Prefab("养鱼池魔晶鱼1");
            // fish1 to fish3, each with its own BoxCollider2D.
            for (int i = 1; i <= 3; i++) Child(farm, "fish" + i).AddComponent<BoxCollider2D>();
            farm.AddComponent<FarmFishBehaviour>();
            fishPrefabs.Add(farm);
            Pool("FishXuLie", fishPrefabs.ToArray());
            Pool("Transporter", Prefab("Transporter"));
            Pool("FishScore", Score("FishScore"), Score("MyFishScore"), Prefab("FishSpeak", typeof(FishSpeak)), Status());
            Pool("Effect", Effect("VFX_fish_die"), Effect("VFX_HuoZhong_Boom_1"), Effect("VFX_hedan_boom"), Effect("VFX_hedan_boom_01"), Effect("VFX_yulei_boom"),
                Effect("Tongbaogui_jishaeffect"), Effect("Tongbaogui_pengzhuangeffect"), Prefab("Baopotu_yidongeffect"), Prefab("HuoZhongDieFish"), Prefab("RobbitBomb", typeof(RobbitBomb)));
            Pool("FishDieEffect", Prefab("HuoZhongEffect"), Prefab("FishDieEffect"), Prefab("QiPaoEffect"));
            Pool("DropItem", DropItemPrefab());
            Pool("PrizeFont", PrizeFont("PrizeFont"), PrizeFont("BossPrizeFont"));
            Pool("SameBomb", Prefab("SameBomb"));
            Pool("QiPaoPool", Prefab("Qipao", typeof(QiPaoBehaviour)));
            Pool("FishAction", Prefab("CaptureBetPanel", typeof(FishCaptureBet)));
            Pool("RedPagePool", AwardItem(), Tip(), Prefab("RedPage"), AwardPanel());
            Pool("Bullet", BulletPrefab("Normal_Bullet"), BulletPrefab("GaoDa_Bullet"));
            // The muzzle-flash template keeps its ParticleSystem on the VFX_paoKou child, not on
            // the root.
            var fire = Prefab("VFX_paoKouParent");
            Child(fire, "VFX_paoKou").AddComponent<ParticleSystem>();
            Pool("ShootFire", fire);
            Pool("FishNet", Prefab("FishNet_1"), Prefab("FishNet_16"));

            var mgr = New("Managers");
            Fish = mgr.AddComponent<FishMgr>();
            mgr.AddComponent<EffectMgr>();
            mgr.AddComponent<DropItemMgr>();
            mgr.AddComponent<FishScoreMgr>();
            mgr.AddComponent<FishDieEffectMgr>();
            mgr.AddComponent<PrizeFontMgr>();
            mgr.AddComponent<SameBombMgr>();
            mgr.AddComponent<RedPageMgr>();
            mgr.AddComponent<QiPaoMgr>();
            mgr.AddComponent<FishActionMgr>();
            mgr.AddComponent<BulletMgr>();
            mgr.AddComponent<ShootFireMgr>();
            mgr.AddComponent<FishNetMgr>();
            var lines = New("Lines");
            // One lock-chain sprite per seat, GunPos1 to GunPos4, in place before LineMgr is
            // added; GunTests watches GunPos1's chain for seat 0.
            for (int i = 1; i <= 4; i++) New("Lines/GunPos" + i + "/Bullet_LockChain").AddComponent<SpriteRenderer>();
            lines.AddComponent<LineMgr>();
            var props = New("Props");
            // Five bomb slots, Bomb1 to Bomb5, each with a cooldown image, a glow and a button;
            // the bomb test watches Bomb1's CoolDownImg.
            for (int i = 1; i <= 5; i++)
            {
                New("Props/Bomb/prop/conent/Bomb" + i + "/Icon/CoolDownImg").AddComponent<Image>();
                New("Props/Bomb/prop/conent/Bomb" + i + "/Icon/BombBtn/faguang");
                // New finds the BombBtn that the line before made as faguang's parent, so the
                // Button lands on that same object.
                New("Props/Bomb/prop/conent/Bomb" + i + "/Icon/BombBtn").AddComponent<Button>();
            }
            props.AddComponent<PropMgr>();
            // Cannon_1 and Cannon_2 are edited in the loader's asset objects and then switched
            // off; a seat shows them under gunObj by name according to BatteryInUse.
            for (int i = 1; i <= 2; i++)
            {
                var cannon = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/Cannon_" + i + ".prefab");
                Child(cannon, "State_1/SpineAni").AddComponent<SkeletonGraphic>();
                cannon.SetActive(false);
            }
            Context.Game.Loader.LoadAsset<GameObject>("Assets/Art/Effect/Particles/VFX_DaoJu_SuoDing.prefab").AddComponent<SpriteRenderer>();
            // The tinder (火种) button of the game panel, which every seat finds when it wakes.
            string tinder = "CanvasGS/BottomUIRoot/BottomUI/PanelGame(Clone)/UpUI/GunFire";
            New(tinder + "/mask"); New(tinder + "/GunFireBtn/img"); New(tinder + "/GunFireBtn/img2");
            // Repeating the path returns the same GunFireBtn, so the Animator and the Button share
            // one object.
            New(tinder + "/GunFireBtn").AddComponent<Animator>();
            New(tinder + "/GunFireBtn").AddComponent<Button>();
            var gunRoot = New("Guns");
            // The four seats exist before GunMgr is added to Guns; seat n ends up at panelGunList
            // index n minus 1.
            for (int i = 1; i <= 4; i++) Seat(i);
            Guns = gunRoot.AddComponent<GunMgr>();
            // banTouch starts hidden; the combined-skill test expects it shown while the skill
            // runs.
            Guns.banTouch = New("BanTouch");
            Guns.banTouch.SetActive(false);
            // Two frames run before the constructor returns, so each test starts after the scene's
            // first updates.
            EngineLoop.Tick();
            EngineLoop.Tick();
        }

        /// <summary>
        /// Climbs from the test binary's folder through its parent folders until one holds
        /// NorvaBex.csproj, and returns that folder.
        /// </summary>
        public static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "NorvaBex.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Finds or creates a slash-separated path of objects and returns the last one. The first
        /// part is looked up with GameObject.Find, which sees only active objects, and each later
        /// part as a direct child; any missing part is created there. Calling it twice with one
        /// path returns the same object, and the constructor relies on that to add several
        /// components to one node.
        /// </summary>
        public static GameObject New(string path)
        {
            Transform parent = null;
            foreach (string part in path.Split('/'))
            {
                Transform next = parent == null ? GameObject.Find(part)?.transform : parent.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    // Created parts keep their local coordinates, since worldPositionStays is
                    // false; a created first part stays at the scene root.
                    if (parent != null) next.SetParent(parent, false);
                }
                parent = next;
            }
            return parent.gameObject;
        }

        /// <summary>
        /// Works like New, but every part, the first included, is a direct-child lookup under
        /// parent, so it also works inside inactive templates that GameObject.Find cannot see.
        /// </summary>
        public static GameObject Child(GameObject parent, string path)
        {
            foreach (string part in path.Split('/'))
            {
                Transform next = parent.transform.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(parent.transform, false);
                }
                parent = next.gameObject;
            }
            return parent;
        }

        /// <summary>
        /// Creates a new template under the Prefabs root and adds the given component types in
        /// order; nothing is reused, so two calls give two objects.
        /// </summary>
        public GameObject Prefab(string name, params Type[] comps)
        {
            var go = new GameObject(name);
            // Finds or creates Prefabs only while the field is still unset.
            go.transform.SetParent(prefabs ?? New("Prefabs").transform, false);
            foreach (var t in comps) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// A fish template has a sprite child named fish, a BoxCollider2D, layer 8 and a
        /// VFX_HuaFei_QiPao/NewSprite child, with the behaviour T added last.
        /// </summary>
        GameObject FishPrefab<T>(string name) where T : FishBehaviour
        {
            var go = Prefab(name);
            Child(go, "fish").AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>();
            // Layer 8 is the layer the tests' comments call the fish layer.
            go.layer = 8;
            Child(go, "VFX_HuaFei_QiPao/NewSprite");
            go.AddComponent<T>();
            return go;
        }

        /// <summary>
        /// The type is written in full because this helper method's name, Effect, hides the
        /// component type of the same name.
        /// </summary>
        GameObject Effect(string name) { return Prefab(name, typeof(NorvaBex.GameClient.Fish.Effect)); }

        GameObject Score(string name)
        {
            var go = Prefab(name);
            Child(go, "Text").AddComponent<Text>();
            Child(go, "HuoZhong");
            return go;
        }

        GameObject Status()
        {
            var go = Prefab("FarmFishStatus");
            Child(go, "GetReward/Button").AddComponent<Button>();
            foreach (var n in new[] { "MyMasterName", "OtherMasterName", "FishValue" }) Child(go, "FishOwner/" + n).AddComponent<Text>();
            return go;
        }

        GameObject PrizeFont(string name)
        {
            var go = Prefab(name);
            Child(go, "Score").AddComponent<Text>();
            Child(go, "Bet").AddComponent<Text>();
            return go;
        }

        GameObject DropItemPrefab()
        {
            var go = Prefab("DropItem");
            var item = go.AddComponent<DropItem>();
            item.iconSprite = Child(go, "icon").AddComponent<SpriteRenderer>();
            item.ani = go.AddComponent<Animator>();
            item.nums = Child(go, "Nums");
            item.num1 = Child(go, "Nums/num1"); item.num2 = Child(go, "Nums/num2");
            item.num3 = Child(go, "Nums/num3"); item.num4 = Child(go, "Nums/num4");
            foreach (var n in new[] { item.num1, item.num2, item.num3, item.num4 }) n.AddComponent<SpriteRenderer>();
            item.bgLight = Child(go, "bgLight");
            item.chenghao = Child(go, "chenghao");
            item.chenghao.AddComponent<SpriteRenderer>();
            return go;
        }

        GameObject AwardPanel()
        {
            var go = Prefab("DropAwardPanel");
            Child(go, "Grid").AddComponent<GridLayoutGroup>();
            Child(go, "EndEffect"); Child(go, "OthenGrid");
            go.AddComponent<DropAwardPanel>();
            return go;
        }

        GameObject AwardItem()
        {
            var go = Prefab("DropAwardItem", typeof(DropAwardItem));
            Child(go, "UIFrame/icon").AddComponent<Image>();
            return go;
        }

        GameObject Tip()
        {
            var go = Prefab("DropAwardTip");
            Child(go, "Text").AddComponent<Text>();
            return go;
        }

        GameObject BulletPrefab(string name)
        {
            var go = Prefab(name);
            go.AddComponent<SpriteRenderer>();
            Child(go, "VFX_Normal_Bullet");
            go.AddComponent<BulletBehaviour>();
            return go;
        }

        /// <summary>
        /// Builds a SpawnPool on an object named after the pool and adds one PrefabPool per
        /// template. The object is switched off while the list is filled, and Unity runs a
        /// component's Awake only when its object becomes active, so the pool starts up with every
        /// template already listed.
        /// </summary>
        public static SpawnPool Pool(string name, params GameObject[] items)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            var pool = go.AddComponent<SpawnPool>();
            foreach (var p in items) pool.perPrefabPoolOptions.Add(new PrefabPool(p.transform));
            go.SetActive(true);
            return pool;
        }

        /// <summary>
        /// Builds seat n, 1 to 4, under Guns/Gun n with its gun, score texts, skill layout, bet
        /// buttons and user info, then adds GunBehaviour and fills its lucky-disk fields.
        /// </summary>
        void Seat(int n)
        {
            string s = "Guns/Gun" + n;
            var seat = New(s);
            New(s + "/Gun").AddComponent<RectTransform>();
            New(s + "/Gun/Score/TextGunValue").AddComponent<Text>();
            New(s + "/Gun/Score/SurTime").AddComponent<Text>();
            New(s + "/Gun/VFX_DaoJu_KuangBao").AddComponent<ParticleSystem>();
            New(s + "/Gun/GunObj/SkillAnNiu");
            New(s + "/Gun/GunObj/FirePosition").transform.localPosition = new Vector3(0, 1, 0);
            New(s + "/Gun/Layout").AddComponent<SkillName>();
            New(s + "/Gun/EffectRoot");
            New(s + "/UserInfo/DiceText");
            New(s + "/OverGunUI/ButtonIncrease/Icon").AddComponent<Button>();
            New(s + "/OverGunUI/ButtonDecrease/Icon").AddComponent<Button>();
            New(s + "/UserInfo/Name").AddComponent<Text>();
            New(s + "/UserInfo/Gold").AddComponent<Text>();
            New(s + "/UserInfo").AddComponent<GunUserBehaviour>();
            // Odd seats sit left at x -2.7 and even seats right at 2.7; seats 1 and 2 are at the
            // bottom, y -3.4, and 3 and 4 at the top. So seat 1 is at (-2.7, -3.4) and seat 4 at
            // (2.7, 3.4).
            seat.transform.position = new Vector3(n % 2 == 1 ? -2.7f : 2.7f, n <= 2 ? -3.4f : 3.4f, 0);
            var gun = seat.AddComponent<GunBehaviour>();
            gun.luckyDisk = New(s + "/LuckyDisk");
            New(s + "/LuckyDisk/Font/Image");
            gun.baoji = New(s + "/LuckyDisk/Baoji");
            gun.luckyDiskScore = New(s + "/LuckyDisk/Score").AddComponent<Text>();
            // 17 entries, Des0 to Des16, added in order so luckyDiskDes[i] is Des i; the bomb test
            // checks entry 7.
            for (int i = 0; i < 17; i++) gun.luckyDiskDes.Add(New(s + "/LuckyDisk/Des" + i));
            gun.luckyDisk.SetActive(false);
        }

        // Property name/value pairs in NetObject's binary form (big-endian, typed), no records.
        public static byte[] Props(params object[] kv)
        {
            // Layout: a big-endian short pair count, then per pair a short name length, the UTF-8
            // name, a short type tag and the value. Example: ("Gold", 100000L) gives count 1,
            // length 4, Gold, tag 3, then the long in 8 big-endian bytes.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(IPAddress.HostToNetworkOrder((short)(kv.Length / 2)));
            for (int i = 0; i < kv.Length; i += 2)
            {
                byte[] name = Encoding.UTF8.GetBytes((string)kv[i]);
                w.Write(IPAddress.HostToNetworkOrder((short)name.Length));
                w.Write(name);
                object v = kv[i + 1];
                switch (v)
                {
                    // Tags are short 1, int 2, long 3, bool 4 and string 7, chosen by the value's
                    // C# type, so an int literal given for a short property is written as tag 2.
                    case short x: w.Write(IPAddress.HostToNetworkOrder((short)1)); w.Write(IPAddress.HostToNetworkOrder(x)); break;
                    case int x: w.Write(IPAddress.HostToNetworkOrder((short)2)); w.Write(IPAddress.HostToNetworkOrder(x)); break;
                    case long x: w.Write(IPAddress.HostToNetworkOrder((short)3)); w.Write(IPAddress.HostToNetworkOrder(x)); break;
                    // A bool is one ASCII byte, '1' or '0', not a binary 0 or 1.
                    case bool x: w.Write(IPAddress.HostToNetworkOrder((short)4)); w.Write((byte)(x ? '1' : '0')); break;
                    case string x:
                        byte[] b = Encoding.UTF8.GetBytes(x);
                        // A string carries its own big-endian short byte length before its UTF-8
                        // bytes.
                        w.Write(IPAddress.HostToNetworkOrder((short)7)); w.Write(IPAddress.HostToNetworkOrder((short)b.Length)); w.Write(b); break;
                }
            }
            return ms.ToArray();
        }

        public static NetObject Obj(long id, params object[] kv)
        {
            // AddNetObj gets the property block followed by a big-endian short 0.
            var data = Props(kv).Concat(new byte[2]).ToArray();
            return NetObjMgr.Instance.AddNetObj(id, data);
        }

        // The server changes properties of an object (property sync).
        public static void Change(NetObject obj, params object[] kv)
        {
            // Sync takes the pair count on its own, so the block's leading two-byte count is
            // dropped. Change(Me, "BulletValue", 50) calls Sync(1, ...) with just that one name
            // and its int.
            obj.Sync(kv.Length / 2, Props(kv).Skip(2).ToArray());
        }

        /// <summary>
        /// Looks only on the object's runtime type, so a private field declared on a base class is
        /// not found this way.
        /// </summary>
        static FieldInfo Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        // A custom message from the server, handled on the next frame as NetManager handles it.
        public void Server(int msgId, IMessage msg)
        {
            // Wraps the message in a CustomMsg and calls NetManager's private HandlePacketData
            // with the MT_CUSTOM type, bypassing the socket; the one Tick lets the message be
            // handled before Server returns.
            var custom = new CustomMsg { Msgid = msgId, Data = msg.ToByteString() };
            typeof(NetManager).GetMethod("HandlePacketData", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Net, new object[] { (int)InnerMsgDef.MT_CUSTOM, custom.ToByteArray() });
            EngineLoop.Tick();
        }

        public static JsonMessage Json(string value) { return new JsonMessage { Value = value }; }

        // Custom messages the client has sent, oldest first (decoded from the socket's frames).
        public List<KeyValuePair<int, byte[]>> Sent()
        {
            var list = new List<KeyValuePair<int, byte[]>>();
            // In each send frame, bytes 4 to 7 hold a big-endian index that
            // NetVerify.Verify_Decode uses on everything after byte 8. The decoded body starts
            // with a big-endian short message type. Bodies of other types are skipped, and custom
            // ones are parsed as a CustomMsg from byte 2 on.
            foreach (byte[] frame in (List<byte[]>)Field(socket, "sendBuffer").GetValue(socket))
            {
                int index = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 4));
                byte[] body = NetVerify.Verify_Decode(index, frame.Skip(8).ToArray(), frame.Length - 8);
                if (IPAddress.NetworkToHostOrder(BitConverter.ToInt16(body, 0)) != (short)InnerMsgDef.MT_CUSTOM) continue;
                var custom = CustomMsg.Parser.ParseFrom(body.Skip(2).ToArray());
                list.Add(new KeyValuePair<int, byte[]>(custom.Msgid, custom.Data.ToByteArray()));
            }
            return list;
        }

        public byte[] LastSent(int msgId)
        {
            // The newest message with that id; Last throws if the client has sent none.
            return Sent().Last(m => m.Key == msgId).Value;
        }

        public void Run(float seconds)
        {
            // Seconds become whole frames, rounded up, so any positive time runs at least one
            // frame.
            EngineLoop.Run((int)Math.Ceiling(seconds / EngineLoop.FrameTime));
        }

        // Spawned instances of a pool that are live now.
        public static int Live(string pool, string prefix = "")
        {
            // Pool spawns are children of the pool object; this counts the active ones whose name
            // starts with prefix.
            return PoolManager.Pools[pool].transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith(prefix));
        }

        public static Transform Spawned(string pool)
        {
            // The first active spawn in the pool; First throws if none is live.
            return PoolManager.Pools[pool].transform.Cast<Transform>().First(t => t.gameObject.activeSelf);
        }

        public bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

        public static JsonObject SentJson(byte[] data)
        {
            // A JSON payload is a JsonMessage whose Value is JSON text; this returns it as a
            // SimpleJson object, so tests read fields such as hit["bulletId"].
            return (JsonObject)SimpleJson.SimpleJson.DeserializeObject(JsonMessage.Parser.ParseFrom(data).Value);
        }

        /// <summary>
        /// Seats count from zero: Gun(0) is the local player's Gun1.
        /// </summary>
        public GunBehaviour Gun(int seat) { return Guns.panelGunList[seat]; }

        /// <summary>
        /// Builds a FishDead message for a seat, with its score and the dead fish in the given
        /// order.
        /// </summary>
        public static FishDead Dead(int seat, long score, params DieFishInfo[] fishes)
        {
            var msg = new FishDead { Seatid = seat, Score = score };
            msg.Fishes.AddRange(fishes);
            return msg;
        }
    }
}
