/*
 * Drives one seat's cannon on the game canvas. Awake caches child UI nodes by path. Set either
 * binds a networked player object to the seat or hides the seat when given null. The three
 * property handlers registered by InitHandle then keep the bet text, the cannon skin prefab and a
 * skill countdown current. Aim always goes through CaculateGunDirection, fed by a pointer or,
 * every frame while locked, by the target fish; DoFire then spawns bullets. Skill cannons and the
 * lucky wheel are loaded, tweened and reused as children of this seat, and PanDuanStatus decides
 * when angles and effects are flipped for seats across from the local player.
 */
using DG.Tweening;
using JsonFx.Json;
using NorvaBex.GameClient;
using static NorvaBex.GameClient.Context;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GunBehaviour : MonoBehaviour
{
    /// <summary>
    /// Every seat runs Awake, so Get returns whichever GunBehaviour awoke last, not a particular
    /// seat.
    /// </summary>
    private static GunBehaviour instance;
    /// <summary>
    /// One-based seat number, compared throughout with the local player's SeatID + 1.
    /// </summary>
    private int _index = 0;
    /// <summary>
    /// Transform of the SkillCannon_3 object, set by InstantiateRobbitCannon and cleared by
    /// DestroyRobbitCannon; RobbitFashe and CloseRobbitShuYe do nothing while it is null.
    /// </summary>
    private Transform skillpao3;
    /// <summary>
    /// The setter recomputes the normal cannon's home position before storing the seat, so the two
    /// always match; for example index 3 is odd and gives (-269, -332).
    /// </summary>
    public int index { get { return _index; } set { SetNormalCannonOriginPos(value); _index = value; } }
    [HideInInspector]
    public int uid;
    [HideInInspector]
    public NetObject uidObj;
    [HideInInspector]
    public int curGunValue = -1;
    /// <summary>
    /// Stays -1 until Set or FreshBatteryInUse stores the skin lookup result + 1, so a bound seat
    /// holds 1 or more; FreshGunValue does nothing while it is -1.
    /// </summary>
    private int _gunPiFuIndex = -1;
    [HideInInspector]
    public Text textGunValue;

    [HideInInspector]
    public Transform overGunUITf;

    [HideInInspector]
    public GameObject state;

    [HideInInspector]
    public GameObject gunObj;

    [HideInInspector]
    public ParticleSystem kuangbaoVFX;

    [HideInInspector]
    public GameObject daijiVFX;

    [HideInInspector]
    public GameObject fapaoVFX;

    [HideInInspector]
    public Button gunMallBtn;

    [HideInInspector]
    public Button chatBtn;

    [HideInInspector]
    public Button packBtn;

    [HideInInspector]
    public Button batteryBtn;

    [HideInInspector]
    public GameObject Btn;

    [HideInInspector]
    public GameObject skillAnNiu;

    [HideInInspector]
    public Text SurTime;

    [HideInInspector]
    public GameObject objIncrease;

    [HideInInspector]
    public Button btnIncrease;

    [HideInInspector]
    public GameObject objDecrease;

    [HideInInspector]
    public Button btnDecrease;

    [HideInInspector]
    public FishBehaviour lockFish;

    [HideInInspector]
    public FishBehaviour followFish;

    [HideInInspector]
    public bool bIsLocking;

    [HideInInspector]
    public GameObject firePosition;

    [HideInInspector]
    public GameObject huoZhongObj;

    [HideInInspector]
    public Button huoZhongbtn;

    [HideInInspector]
    public float rotateAngel;

    [HideInInspector]
    public Transform touziTran;

    [HideInInspector]
    public GameObject[] GunTypeList = new GameObject[6];

    [HideInInspector]
    public bool bIsEnergy;

    /// <summary>
    /// Count stored by ShowHuoZhong and sent to GunMgr when the button is clicked.
    /// </summary>
    private int huozhongCount;

    [HideInInspector]
    public GunUserBehaviour gunUserInfo;

    [HideInInspector]
    public bool isSelf;

    [HideInInspector]
    public Spine.Unity.SkeletonGraphic m_spineAni;

    [HideInInspector]
    public int posIndex = -1;

    [HideInInspector]
    public Transform autoEffect;

    [HideInInspector]
    public Transform effectRoot;

    [HideInInspector]
    public Text textTrialAutoTime;

    /// <summary>
    /// Number shown by the skill countdown; SurTimeCoolDomn decrements it each second and both
    /// PlaySkillCooldown and CancelPlaySkillCooldown put it back to 3.
    /// </summary>
    private int surtime = 3;

    /// <summary>
    /// Filled by OnSkillAnimationEnd and emptied in OnDestroy.
    /// </summary>
    private Queue<GameObject> skillTipQueue = new Queue<GameObject>();

    private Transform tfSkillTipLayout;

    private GameObject curCannonObj;

    /// <summary>
    /// Maps a zero-based seat to the aim-line slot; OnLockFish and UnLockFish rebuild it from the
    /// local seat before each use.
    /// </summary>
    private int[] lineSlotBySeat = new int[4] { 0, 0, 0, 0 };
    /// <summary>
    /// Handle of the running WaitSkill, kept so a new notification or OnDisable can stop it.
    /// </summary>
    private Coroutine waitSkillIE;
    public BaseFunctionCannon skillCannon;
    /// <summary>
    /// Recorded only when a new skill cannon prefab is instantiated, not when one is reused.
    /// </summary>
    private int _currentSkillCannonType;
    /// <summary>
    /// When above zero, the number of bullets per shot and the multiplier on the shot's coin and on
    /// affordable bet values.
    /// </summary>
    private int m_rageState;
    /// <summary>
    /// Static and shared by every seat: skill id to prefab path, filled once by the first Awake.
    /// </summary>
    private static Dictionary<string, string> skillEffects = new Dictionary<string, string>();
    /// <summary>
    /// Per-seat cache of instantiated buff effects keyed by skill id, so each effect is loaded once
    /// and then toggled.
    /// </summary>
    Dictionary<string, GameObject> effectDic = new Dictionary<string, GameObject>();


    public int RageState
    {
        get { return m_rageState; }
        set { m_rageState = value; }
    }
    /// <summary>
    /// Overwritten by the index setter; ResetSkillGun snaps the cannon back here unless it is still
    /// zero.
    /// </summary>
    [SerializeField]
    private Vector2 _normalCannonGunOriginPos;
    public static GunBehaviour Get()
    {
        return instance;
    }

    /// <summary>
    /// 鱼潮特效控制
    /// </summary>
    private bool yuchao = false;

    /// <summary>
    /// Cannon skin number used to build the "Cannon_N" child paths for state, animation and skill
    /// effects.
    /// </summary>
    [HideInInspector]
    public int gunPiFuIndex
    {
        get
        {
            return _gunPiFuIndex;

        }
        set
        {
            _gunPiFuIndex = value;
        }
    }

    /// <summary>
    /// Must run before Set, since Set and the handlers rely on the nodes InitObj caches.
    /// </summary>
    void Awake()
    {
        instance = this;
        InitObj();
        PanelGunInit();
        // Only the first seat to awake fills the shared map; later seats skip it, which also keeps
        // Dictionary.Add from throwing on duplicate keys.
        if (skillEffects.Count == 0)
        {
            skillEffects.Add("skill_lock", "Assets/DevHere/ZZPrefabs/Skills/LockBuff.prefab");
            skillEffects.Add("skill_speed", "Assets/DevHere/ZZPrefabs/Skills/SpeedBuff.prefab");
            skillEffects.Add("skill_rage", "Assets/DevHere/ZZPrefabs/Skills/RageBuff.prefab");
            skillEffects.Add("skill_double", "Assets/DevHere/ZZPrefabs/Skills/DoubleBuff.prefab");
        }

        // Reads the fourth character of the object name as the seat position, e.g. "Gun3" gives
        // "3" and then 3; the name must have at least four characters or Substring throws.
        posIndex = Utilss.TryParseInt(transform.name.Substring(3, 1));
    }

    /// <summary>
    /// Destroys this seat's instantiated buff effects and empties the tip queue.
    /// </summary>
    void OnDestroy()
    {
        skillTipQueue.Clear();
        ClearBuffEffects();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While a lock is held this runs every frame, so the cannon keeps turning to follow the
        // moving fish and drops the lock once it is no longer valid.
        if (bIsLocking)
        {
            SetLock();
        }
    }

    /// <summary>
    /// Looks up fixed child paths, so a missing required node throws here. Only seats that have
    /// GunMallBtn get the Btn menu, whose children 0, 1 and 2 must be chat, pack and battery in
    /// that order.
    /// </summary>
    public void InitObj()
    {
        textGunValue = transform.Find("Gun/Score/TextGunValue").GetComponent<Text>();
        gunObj = transform.Find("Gun/GunObj").gameObject;
        kuangbaoVFX = transform.Find("Gun/VFX_DaoJu_KuangBao").GetComponent<ParticleSystem>();
        if (transform.Find("GunMallBtn") != null)
        {
            gunMallBtn = transform.Find("GunMallBtn").GetComponent<Button>();
            gunMallBtn.onClick.AddListener(OnClickGunMall);
            Btn = transform.Find("Btn").gameObject;
            Btn.SetActive(false);
            chatBtn = Btn.transform.GetChild(0).GetComponent<Button>();
            chatBtn.onClick.AddListener(OnChatBtnClick);
            packBtn = Btn.transform.GetChild(1).GetComponent<Button>();
            packBtn.onClick.AddListener(OnPackBtnClick);
            batteryBtn = Btn.transform.GetChild(2).GetComponent<Button>();
            batteryBtn.onClick.AddListener(OnBatteryBtnClick);
        }


        skillAnNiu = transform.Find("Gun/GunObj/SkillAnNiu").gameObject;


        SurTime = transform.Find("Gun/Score/SurTime").GetComponent<Text>();

        overGunUITf = transform.Find("OverGunUI");

        // OverGunUI is optional; when present, both bet buttons start hidden until WaitFrame
        // decides whether to show them.
        if (overGunUITf != null)
        {
            objIncrease = transform.Find("OverGunUI/ButtonIncrease").gameObject;
            btnIncrease = transform.Find("OverGunUI/ButtonIncrease/Icon").GetComponent<Button>();
            objIncrease.gameObject.SetActive(false);

            objDecrease = transform.Find("OverGunUI/ButtonDecrease").gameObject;
            btnDecrease = transform.Find("OverGunUI/ButtonDecrease/Icon").GetComponent<Button>();
            objDecrease.gameObject.SetActive(false);
        }

        firePosition = transform.Find("Gun/GunObj/FirePosition").gameObject;
        // Looked up by its full scene path, so it is found only when the game panel clone already
        // exists under that path.
        GameObject huo = GameObject.Find("CanvasGS/BottomUIRoot/BottomUI/PanelGame(Clone)/UpUI/GunFire");

        if (huo != null)
        {
            huoZhongObj = huo.gameObject;
            huoZhongbtn = huoZhongObj.transform.Find("GunFireBtn").GetComponent<Button>();
            huoZhongbtn.onClick.AddListener(OnClickHuoZhong);
        }

        touziTran = transform.Find("UserInfo/DiceText");
        tfSkillTipLayout = transform.Find("Gun/Layout");
        // This check runs before autoEffect is assigned below, so it only hides an effect that was
        // set before InitObj ran.
        if (autoEffect)
        {
            Utilss.SetActive(autoEffect, false);
        }
        effectRoot = transform.Find("Gun/EffectRoot");

        // Only the Gun1 and Gun2 objects carry the trial auto timer text and the auto glow under
        // ButtonDecrease.
        if (gameObject.name.Equals("Gun1") || gameObject.name.Equals("Gun2"))
        {
            var trial_transform = transform.Find("OverGunUI/ButtonDecrease/Text");
            if (trial_transform != null)
            {
                textTrialAutoTime = trial_transform.GetComponent<Text>();
            }
            autoEffect = transform.Find("OverGunUI/ButtonDecrease/Icon/zidongliuguangeffect_01");
        }
    }
    /// <summary>
    /// Does nothing on seats without an auto glow.
    /// </summary>
    public void ShowAutoEffect(bool bShow)
    {
        if (autoEffect)
        {
            Utilss.SetActive(autoEffect, bShow);
        }
    }
    /// <summary>
    /// Odd seats put the normal cannon on the left (x -269) and even seats on the right (x 269),
    /// both at y -332.
    /// </summary>
    public void SetNormalCannonOriginPos(int index)
    {

        if ((index & 1) == 1)
        {
            _normalCannonGunOriginPos = new Vector2(-269, -332);
        }
        else
        {
            _normalCannonGunOriginPos = new Vector2(269, -332);
        }
    }
    /// <summary>
    /// Must be called for the handlers to run at all; OnDisable and Clear remove exactly these
    /// three, and OnEnable does not add them back.
    /// </summary>
    public void InitHandle()
    {
        NetObjMgr.Instance.RegProChanged("BulletValue", FreshGunValue);
        NetObjMgr.Instance.RegProChanged("BatteryInUse", FreshBatteryInUse);
        NetObjMgr.Instance.RegProChanged("BatterySkill", FreshBatterySkill);
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
        // Stops a pending skill wait so it cannot fire the skill UI after the seat is disabled.
        if (waitSkillIE != null)
        {
            StopCoroutine(waitSkillIE);
            waitSkillIE = null;
        }
        NetObjMgr.Instance.UnReg("BulletValue", FreshGunValue);
        NetObjMgr.Instance.UnReg("BatteryInUse", FreshBatteryInUse);
        NetObjMgr.Instance.UnReg("BatterySkill", FreshBatterySkill);
        // Hides the wheel and drops any queued wheel results.
        CloseLuckyDisk();
    }

    public void Clear()
    {
        NetObjMgr.Instance.UnReg("BulletValue", FreshGunValue);
        NetObjMgr.Instance.UnReg("BatteryInUse", FreshBatteryInUse);
        NetObjMgr.Instance.UnReg("BatterySkill", FreshBatterySkill);
    }
    /// <summary>
    /// Reuses an existing SkillCannon_3 child when one exists, otherwise loads and instantiates the
    /// prefab under this seat. Both the reuse check and DestroyRobbitCannon look the object up as
    /// SkillCannon_3.
    /// </summary>
    public void InstantiateRobbitCannon(int type, Vector3 targetPos)
    {
        GameObject instantiateObj;
        Transform skillpao = transform.Find("SkillCannon_3");

        if (skillpao == null)
        {
            instantiateObj = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon_3.prefab", false);
            instantiateObj = GameObject.Instantiate(instantiateObj, transform);
        }
        else
        {
            instantiateObj = skillpao.gameObject;
        }


        instantiateObj.SetActive(true);
        instantiateObj.transform.name = "SkillCannon_" + type;

        skillpao3 = instantiateObj.transform;
        // Hides the gold pool, loops the "daiji" animation, places the object at the given world
        // position and shows the shuye effect.
        Utilss.SetActive(skillpao3.Find("GoldPool"), false);
        skillpao3.Find("State_1/SpineAni").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "daiji", true);
        instantiateObj.transform.position = targetPos;
        Utilss.SetActive(skillpao3.Find("State_1/baopotu_shuyeeffect"), true);
    }

    /// <summary>
    /// Reuses the current skill cannon when its name matches the type; otherwise it instantiates a
    /// new prefab and points skillCannon at it. Type 1 also gets a SkillCannon1Bg backdrop, which
    /// is reused if found and tweened with the cannon.
    /// </summary>
    private void InstantiateSkillCannon(int type, Vector3 pos)
    {
        if (skillCannon != null && skillCannon.transform.name.Equals("SkillCannon_" + type))
        {
            Utilss.SetActive(skillCannon.transform, true);
            // The cannon is always placed at the normal cannon's position; the pos argument is
            // only handed on to Init.
            skillCannon.transform.position = gunObj.transform.position;

            if (type == 1)
            {
                if (transform.Find("SkillCannon1Bg"))
                {
                    Transform aim = transform.Find("SkillCannon1Bg");
                    aim.position = gunObj.transform.position;
                    Utilss.SetActive(aim, true);
                    // Passing null as the callback and the backdrop as the object moves the
                    // backdrop, not the normal cannon, to its resting position.
                    MoveUpDownNormalCannon(false, null, aim);
                }
                else
                {
                    GameObject cannonBg = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon1Bg.prefab", false);
                    cannonBg = GameObject.Instantiate(cannonBg, transform);
                    cannonBg.SetActive(true);

                    cannonBg.transform.position = gunObj.transform.position;
                    cannonBg.transform.name = "SkillCannon1Bg";
                    MoveUpDownNormalCannon(false, null, cannonBg.transform);
                }
            }
        }
        else
        {
            GameObject instantiateObj = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon_" + type + ".prefab", false);
            instantiateObj = GameObject.Instantiate(instantiateObj, transform);
            instantiateObj.SetActive(true);


            instantiateObj.transform.position = gunObj.transform.position;
            instantiateObj.transform.name = "SkillCannon_" + type;
            skillCannon = instantiateObj.transform.GetComponent<BaseFunctionCannon>();
            _currentSkillCannonType = type;

            if (type == 1)
            {
                GameObject cannonBg = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/SkillCannon1Bg.prefab", false);
                cannonBg = GameObject.Instantiate(cannonBg, transform);
                cannonBg.SetActive(true);

                cannonBg.transform.position = gunObj.transform.position;
                cannonBg.transform.name = "SkillCannon1Bg";
                MoveUpDownNormalCannon(false, null, cannonBg.transform);
            }
        }

        // Init receives the seat as zero-based (index - 1).
        skillCannon.Init(type, this, index - 1, pos, Vector3.zero);
    }

    public void DestroyRobbitCannon()
    {
        // skillpao3 is cleared first so a RobbitFashe or CloseRobbitShuYe running later does
        // nothing.
        Transform skillpao = transform.Find("SkillCannon_3");
        skillpao3 = null;
        if (skillpao != null)
        {
            // The cannon tweens out and then back in, 2 seconds each, and the GunMgr flags are
            // cleared and the object hidden only after both tweens finish, about 4 seconds later.
            MoveUpDownNormalCannon(true, () =>
            {
                MoveUpDownNormalCannon(false, () =>
                {
                    GunMgr.Get().bCanuseFuncFishSkill = false;
                    GunMgr.Get().bIsEquipFuncCannon = false;
                    skillpao.gameObject.SetActive(false);
                }
                );
            }, skillpao);
        }
    }

    public IEnumerator RobbitNumUpdate(int gold)
    {
        // Only the local player's seat opens the gain panel with the gold amount; every seat
        // removes its cannon after half a second.
        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            MB_Singleton<GlobalCSharpCallLua>.Get().OpenGameFishGain(7, gold);
        }

        yield return new WaitForSeconds(0.5f);
        DestroyRobbitCannon();

    }

    public IEnumerator RobbitFashe()
    {
        // Plays "fashe" once and hides the shuye effect; CloseRobbitShuYe shows it again after 3
        // seconds, and the sound plays three times, 0.7 seconds apart.
        if (skillpao3 != null)
        {
            skillpao3.Find("State_1/SpineAni").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "fashe", false);
            Utilss.SetActive(skillpao3.Find("State_1/baopotu_shuyeeffect"), false);
            Invoke("CloseRobbitShuYe", 3);
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi03");
            yield return new WaitForSeconds(0.7f);
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi03");
            yield return new WaitForSeconds(0.7f);
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tuzi03");
        }
    }
    public void CloseRobbitShuYe()
    {
        if (skillpao3 != null)
        {
            Utilss.SetActive(skillpao3.Find("State_1/baopotu_shuyeeffect"), true);
        }
    }

    /// <summary>
    /// Creates the skill cannon on first use and shifts the normal cannon's parent by 2 world units
    /// in y: +2 for a mirrored seat, -2 otherwise.
    /// </summary>
    public void UseSkillCannonSkill(int type, bool isMine, bool isBackRow, float angle = 0, bool isOpenOrRefresh = false, bool isGunLive = true)
    {
        if (skillCannon == null)
        {
            InstantiateSkillCannon(type, gunObj.transform.position);

            float y = PanDuanStatus() ? 2 : -2;
            gunObj.transform.parent.position += new Vector3(0, y, 0);

        }
        // The local player fires along this seat's stored aim; other players fire at the angle
        // passed in.
        if (isMine)
        {
            skillCannon.StartFire(rotateAngel, isBackRow, isOpenOrRefresh, isGunLive);
        }
        else
        {
            skillCannon.StartFire(angle, isBackRow, isOpenOrRefresh, isGunLive);
        }
    }

    public void CreateSkillCannonMove(int type, float time, Vector3 startPos, Vector3 targetPos, System.Action end, bool Mine = false)
    {
        // The auto flag is read before StopAllAttack, because StopAllAttack calls CloseAuto and
        // would clear it; the saved value is handed to the new cannon.
        bool autoflag = GunMgr.Get().isAuto;
        if (Mine)
        {
            StopAllAttack();
        }
        // Type 3 takes the rabbit path through EffectMgr; every other type is built by
        // DelayCreateSkillCanno.
        if (type == 3)
        {
            StartCoroutine(EffectMgr.Get().CreateRobbitYan(startPos, targetPos, this, Mine));
        }
        else
        {
            StartCoroutine(DelayCreateSkillCanno(type, time, startPos, targetPos, end, autoflag));
        }
    }

    public IEnumerator DelayCreateSkillCanno(int type, float time, Vector3 startPos, Vector3 targetPos, Action end, bool isAuto)
    {
        // Type 1 waits 2 seconds before appearing, other types 0.1 seconds.
        float waitTime = 0.1f;
        if (type == 1)
        {
            waitTime = 2.0f;
        }
        yield return new WaitForSeconds(waitTime);

        InstantiateSkillCannon(type, startPos);

        // When the move ends, the end callback runs first and then auto-fire starts at this seat's
        // current rotateAngel. GetAutoFireState below is called straight away, before the move
        // finishes.
        skillCannon.DoCannonMove(time, targetPos, () =>
        {
            end();
            skillCannon.DelayAutoFire(rotateAngel, false, true);
        });
        skillCannon.GetAutoFireState(isAuto);
    }

    public void StopAllAttack()
    {
        // Turns off rage and its effect, the lock timer, the lock itself, fish locking and auto
        // fire, so the local player is left with no ongoing attack.
        GunMgr.Get().SetCrazy(false);
        SetBisEnergy(false);
        MB_Singleton<GlobalCSharpCallLua>.Get().SetCrazyCoolDownSuccess();
        GunMgr.Get().SuoDingTimer(0);
        GunMgr.Get().SelfUnLockFish();
        if (FishMgr.Get() != null)
        {
            FishMgr.Get().SetSuoDing(false);
        }
        MB_Singleton<GlobalCSharpCallLua>.Get().ResetLock();
        GunMgr.Get().CloseAuto();
    }

    public void MoveUpDownNormalCannon(bool goOut, Action end, Transform obj = null)
    {
        // side is the sign of the home x: -1 for odd seats and 1 for even seats.
        bool isreverse = PanDuanStatus();
        float side = _normalCannonGunOriginPos.x / Math.Abs(_normalCannonGunOriginPos.x);


        Vector3 tarpos;

        // posIndex 1 and 2 move toward negative y, going out to -6.2 or back to -3.4, with x
        // following the seat's side. posIndex 3 uses x 2.7 and positive y, and any other value
        // uses x -2.7. For example posIndex 1 on an odd seat going out targets (-2.7, -6.2).
        if (posIndex == 1 || posIndex == 2)
        {
            tarpos = new Vector3(side * 2.7f, goOut ? -6.2f : -3.4f);
        }
        else if (posIndex == 3)
        {
            tarpos = new Vector3(2.7f, goOut ? 6.2f : 3.4f);
        }
        else
        {
            tarpos = new Vector3(-2.7f, goOut ? 6.2f : 3.4f);
        }

        // Without an explicit object the normal cannon itself moves. Going out on the local seat
        // also opens the PanelGame_PaoBeiClose UI through the Lua bridge.
        if (obj == null)
        {
            if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1 && goOut == true)
            {
                SimpleJson.JsonObject recordStatus = new SimpleJson.JsonObject();
                recordStatus["uiName"] = "PanelGame_PaoBeiClose";
                recordStatus["parm1"] = "PanelGame";
                MB_Singleton<GlobalCSharpCallLua>.Get().CLOpenUIAsyncOfS(recordStatus.ToString());
            }

            obj = gunObj.transform.parent;

            // The bet buttons travel with the cannon: on side 1 increase goes to x 3.8 and
            // decrease to 1.55, on side -1 to -1.63 and -3.64.
            Vector3 increaseTarget = new Vector3(side > 0 ? side * 3.8f : side * 1.63f, goOut ? -5.4f : -3.4f);
            Vector3 decreaseTarget = new Vector3(side > 0 ? side * 1.55f : side * 3.64f, goOut ? -5.4f : -3.4f);

            if (gameObject.name.Equals("Gun1") || gameObject.name.Equals("Gun2"))
            {
                objIncrease.transform.DOMove(increaseTarget, 2f);
                objDecrease.transform.DOMove(decreaseTarget, 2f);
            }
        }


        // A world-space move over 2 seconds; the callback runs only when the tween completes.
        obj.DOMove(tarpos, 2).OnComplete(() =>
        {
            if (end != null)
            {
                end();
            }
        });
    }

    /// <summary>
    /// Hides the skill cannon without destroying it, so InstantiateSkillCannon can reuse it by
    /// name.
    /// </summary>
    public void ResetSkillGun()
    {

        if (skillCannon != null)
        {
            Utilss.SetActive(skillCannon, false);
        }

        // A zero home position means the index was never set, so the current position is left
        // alone.
        if (_normalCannonGunOriginPos != Vector2.zero)
        {
            gunObj.transform.parent.GetComponent<RectTransform>().anchoredPosition = _normalCannonGunOriginPos;
        }


        // Puts the bet buttons back at fixed local positions for the seat's side, undoing the
        // tween from MoveUpDownNormalCannon.
        if (gameObject.name.Equals("Gun1") || gameObject.name.Equals("Gun2"))
        {
            if (_normalCannonGunOriginPos.x < 0)
            {
                if (objIncrease != null && objDecrease != null)
                {
                    objIncrease.transform.localPosition = new Vector2(-162.2f, -333);
                    objDecrease.transform.localPosition = new Vector2(-363.2f, -333);
                }
            }
            else
            {
                if (objIncrease != null && objDecrease != null)
                {
                    objDecrease.transform.localPosition = new Vector2(155.6f, -333);
                    objIncrease.transform.localPosition = new Vector2(379f, -333);
                }
            }
        }




        Transform skillpao1Bg = transform.Find("SkillCannon1Bg");
        if (skillpao1Bg)
        {
            Utilss.SetActive(skillpao1Bg, false);
        }
    }

    public void InstantiateCannon(int pifu)   //实例化炮台
    {
        // Scans for "Cannon_" children and returns at the first one that already matches the skin,
        // so the prefab is not loaded twice. Non-matching ones met before it are destroyed, which
        // Unity defers to the end of the frame.
        for (int i = 0; i < gunObj.transform.childCount; i++)
        {
            if (gunObj.transform.GetChild(i).name.StartsWith("Cannon_"))
            {
                if (gunObj.transform.GetChild(i).name == "Cannon_" + pifu)
                {
                    return;
                }
                else
                {
                    Destroy(gunObj.transform.GetChild(i).gameObject);
                }
            }
        }
        GameObject instantiateObj = Context.Game.Loader.LoadAsset<GameObject>("Assets/DevHere/Prefabs/UI/Cannon/Cannon_" + pifu + ".prefab", false);
        // curCannonObj changes only here; after an early return it keeps pointing at the existing
        // cannon, which CaculateGunDirection needs.
        curCannonObj = GameObject.Instantiate(instantiateObj, gunObj.transform);
        curCannonObj.name = "Cannon_" + pifu;
    }

    public void Set(int _uid, NetObject _obj)
    {
        uid = _uid;
        // A null object frees the seat: user info is cleared, the lock is dropped and the seat is
        // hidden.
        if (_obj == null)
        {
            if (gunUserInfo != null)
            {
                gunUserInfo.Clear();
                gunUserInfo = null;
            }
            lockFish = null;
            FishMgr.Get().SetSuoDing(false);
            this.gameObject.SetActive(false);
        }
        else
        {
            // The seat is activated before StartCoroutine, because a coroutine cannot start on an
            // inactive object.
            gameObject.SetActive(true);
            uidObj = _obj;
            rotateAngel = 0;
            curGunValue = getGunValue(uidObj);
            textGunValue.text = curGunValue.ToString();

            int _pifu = 0;
            // A skin id missing from the map leaves _pifu at 0, giving skin 1.
            SkinIndexMgr.Get().GunIndexBySkinId.TryGetValue(uidObj.GetInt("BatteryInUse"), out _pifu);
            gunPiFuIndex = _pifu + 1;
            InstantiateCannon(gunPiFuIndex);
            StartCoroutine(WaitFrame());
        }
    }

    /// <summary>
    /// 获取当前炮的等级
    /// </summary>
    /// <param name="InUIDObj"></param>
    /// <returns></returns>
    int getGunValue(NetObject InUIDObj)
    {
        // Reads BulletValue from the uidObj field; every caller passes that same field.
        return uidObj.GetInt("BulletValue");
    }

    private IEnumerator WaitFrame()//解决有可能此帧没有取到炮的皮肤值，导致之后的操作报错
    {
        // Defers the button and state setup to the end of the frame.
        yield return new WaitForEndOfFrame();
        // Listeners are removed first so repeated Set calls do not stack click handlers;
        // btnDecrease is always found together with btnIncrease in InitObj.
        if (btnIncrease)
        {
            btnIncrease.onClick.RemoveAllListeners();
            btnDecrease.onClick.RemoveAllListeners();
        }

        // Its parameters are not read, so nulls are fine; this shows the bet and restarts the idle
        // animation.
        FreshGunValue(null, null);
        gunObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        kuangbaoVFX.Stop();
        kuangbaoVFX.gameObject.SetActive(false);

        // Only the local player's seat gets the bet buttons: increase opens the bet panel, and
        // decrease, hidden on desk Type 16, toggles auto through GunMgr. All other seats hide
        // them.
        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            if ((bool)NetObjMgr.Instance.GetMainRole().GetValue("BatterySkill") == false)
            {
                skillAnNiu.SetActive(false);
            }

            if (gameObject.name.Equals("Gun1") || gameObject.name.Equals("Gun2"))
            {
                if (objIncrease != null)
                {
                    objIncrease.gameObject.SetActive(true);

                    btnIncrease.onClick.AddListener(() => { OnGunValueChangeClick(1); });

                }
                if (objDecrease != null)
                {
                    if (NetObjMgr.Instance.GetDesk().GetInt("Type") != 16)
                    {
                        objDecrease.gameObject.SetActive(true);
                        btnDecrease.onClick.AddListener(() => GunMgr.Get().OnAutoValueChange());
                    }
                }
            }
        }
        else
        {
            skillAnNiu.SetActive(false);
            if (gameObject.name.Equals("Gun1") || gameObject.name.Equals("Gun2"))
            {
                if (objIncrease != null)
                {
                    objIncrease.gameObject.SetActive(false);
                }
                if (objDecrease != null)
                {
                    objDecrease.gameObject.SetActive(false);
                }
            }
        }
    }

    //定位指引
    public void PositionZhiYin()
    {
        // Only the local player's seat shows the guide.
        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            Utilss.SetActive(GunMgr.Get().theWay, true);
            GunMgr.Get().theWay.transform.Find("TheWay2/bg").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After 1 second, hides the guide background and shows guide1 for seats 1 and 3 and guide2
    /// otherwise; the index parameter hides the property of the same name. Any pending CancelZhiYin
    /// is replaced, so the guide closes 10 seconds after the latest call.
    /// </summary>
    IEnumerator WaitShowZhiYin(int index)
    {
        yield return new WaitForSeconds(1);
        GunMgr.Get().theWay.transform.Find("TheWay2/bg").gameObject.SetActive(false);
        if (index == 1 || index == 3)
        {
            GunMgr.Get().theWay.transform.Find("TheWay2/guide1").gameObject.SetActive(true);
            GunMgr.Get().theWay.transform.Find("TheWay2/guide2").gameObject.SetActive(false);
        }
        else
        {
            GunMgr.Get().theWay.transform.Find("TheWay2/guide1").gameObject.SetActive(false);
            GunMgr.Get().theWay.transform.Find("TheWay2/guide2").gameObject.SetActive(true);
        }

        if (IsInvoking("CancelZhiYin"))
            CancelInvoke("CancelZhiYin");
        Invoke("CancelZhiYin", 10);

    }

    public void CancelZhiYin()
    {
        Utilss.SetActive(GunMgr.Get().theWay, false);
        GunMgr.Get().theWay.transform.Find("TheWay2/guide1").gameObject.SetActive(false);
        GunMgr.Get().theWay.transform.Find("TheWay2/guide2").gameObject.SetActive(false);
    }


    public void FreshGunValue(NetObject player, string cb)
    {
        // Returns before the seat is bound, the bet is read, the skin is set, or a desk exists.
        if (uidObj == null)
            return;
        curGunValue = getGunValue(uidObj);
        if (curGunValue == -1)
            return;
        if (gunPiFuIndex == -1)
            return;
        NetObject desk = NetObjMgr.Instance.GetDesk();
        if (desk == null)
            return;
        int deskType = desk.GetInt("Type");
        // Desk types 6 and 8 cap only the displayed value at MaxBV: MaxBV 500 and a bet of 800
        // show "500" while curGunValue stays 800.
        if (deskType == 6 || deskType == 8)
        {
            textGunValue.text = Math.Min(desk.GetInt("MaxBV"), curGunValue).ToString();
        }
        else
        {
            textGunValue.text = curGunValue.ToString();
        }

        SetState(gunPiFuIndex);
    }

    //设置炮台显示状态(只有一个状态)
    void SetState(int index)
    {
        // Ignores its argument and uses the current gunPiFuIndex; the cannon child for that skin
        // must exist or this throws.
        state = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1").gameObject;

        m_spineAni = state.transform.Find("SpineAni").GetComponent<Spine.Unity.SkeletonGraphic>();
        // The completion handler returns the cannon to its idle loop after an attack.
        m_spineAni.AnimationState.SetCompleteEvent(NormalSpineCom);
        m_spineAni.AnimationState.SetAnimation(0, "idle", true);
    }
    public void NormalSpineCom(Spine.TrackEntry trackEntry)
    {
        // Compares the entry's string form with "attack"; a match restarts the looping idle.
        if (trackEntry.ToString() == "attack")
            m_spineAni.AnimationState.SetAnimation(0, "idle", true);
    }
    public void OnClickGunMall()
    {
        // Desk Type 16 has no seat menu.
        if (NetObjMgr.Instance.GetDesk().GetInt("Type") == 16)
        {
            return;
        }

        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            // A repeat click within 2 seconds shows the menu again and restarts the 2-second hide
            // timer.
            if (Btn.activeInHierarchy)
            {
                Btn.SetActive(false);
            }

            Btn.SetActive(true);

            if (IsInvoking("HideBtn"))
                CancelInvoke("HideBtn");
            Invoke("HideBtn", 2);
        }
    }

    void HideBtn()
    {
        Btn.SetActive(false);
    }

    public void OnChatBtnClick()
    {
        // Each menu action closes the menu after, or before, calling into the Lua bridge.
        Btn.gameObject.SetActive(false);
        MB_Singleton<GlobalCSharpCallLua>.Get().ClickChatBtn();
    }

    public void OnPackBtnClick()
    {
        MB_Singleton<GlobalCSharpCallLua>.Get().OpenUI("BackPackPanel", true, false);
        Btn.gameObject.SetActive(false);
    }

    public void OnBatteryBtnClick()
    {
        SimpleJson.JsonObject recordStatus = new SimpleJson.JsonObject();
        recordStatus["uiName"] = "BatteryViewPanel";
        recordStatus["parm1"] = 1;
        MB_Singleton<GlobalCSharpCallLua>.Get().CLOpenUIAsyncOfS(recordStatus.ToString());
        Btn.gameObject.SetActive(false);
    }

    public void PanelGunInit()
    {

    }

    /// <summary>
    /// The argument is passed on, but SetState uses the current gunPiFuIndex regardless.
    /// </summary>
    public void PanelGunReset(int index)
    {
        SetState(index);

    }

    public void FreshBatterySkill(NetObject player, string cb)
    {

        // Acts only when this is the local player's seat and the notification is for this seat's
        // player.
        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1 && player == uidObj)
        {
            // Only one skill wait runs at a time, so a repeated notification restarts the 2-second
            // delay; another player's notification leaves it alone.
            if (waitSkillIE != null)
            {
                StopCoroutine(waitSkillIE);
                waitSkillIE = null;
            }
            waitSkillIE = StartCoroutine(WaitSkill(player, cb));

        }
    }

    /// <summary>
    /// Runs 2 seconds after the notification; if BatterySkill is still true it shows the skill
    /// button and countdown, blocks normal fire and fish locking, and sets the skill to fire 4
    /// seconds later.
    /// </summary>
    private IEnumerator WaitSkill(NetObject player, string cb)
    {
        yield return new WaitForSeconds(2);//自己使用技能后可以再次使用技能要2秒后

        // The seat's player may have changed during the wait.
        if (uidObj == null)
            yield break;

        if (player != uidObj)
            yield break;

        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            if ((bool)NetObjMgr.Instance.GetMainRole().GetValue("BatterySkill") == true)
            {
                skillAnNiu.SetActive(true);
                SurTime.gameObject.SetActive(true);
                //合击音效
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("daojishi");
                // Ticks once a second starting now. With surtime 3 the display reads 3, 2, 1 and 0
                // at 0, 1, 2 and 3 seconds; the clamp keeps a tick at 4 seconds showing 0, not -1.
                InvokeRepeating("SurTimeCoolDomn", 0, 1);
                GunMgr.Get().bUseSkill = true;

                Debug.LogWarning("WaitSkill,Now using skill");
                GunMgr.Get().bCanFire = false;
                FishMgr.Get().NoSuoDing();

                // Replacing a pending call keeps only one skill firing per countdown.
                if (IsInvoking("PlaySkillCooldown"))
                    CancelInvoke("PlaySkillCooldown");
                Invoke("PlaySkillCooldown", 4);

            }
        }
    }

    public void SurTimeCoolDomn()
    {
        if (surtime <= 0)
        {
            surtime = 0;
        }
        SurTime.text = surtime + "";
        surtime--;
        // Pulses the digit's scale up and back down over 1 second in total, matching the repeat
        // interval.
        SurTime.transform.DOScale(new Vector3(0.013f, 0.013f, 0.013f), 0.5f).OnComplete(()=> {

            SurTime.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
        });
    }

    /// <summary>
    /// Ends the countdown UI, resets surtime to 3 and fires the skill through GunMgr at this seat's
    /// current aim.
    /// </summary>
    public void PlaySkillCooldown()
    {

        GunMgr.Get().bRatateBySkill = true;
        SurTime.gameObject.SetActive(false);
        surtime = 3;
        skillAnNiu.SetActive(false);
        MB_Singleton<GlobalCSharpCallLua>.Get().StopAudio("daojishi");
        CancelInvoke("SurTimeCoolDomn");

        GunMgr.Get().UseSkill(rotateAngel);
    }

    /// <summary>
    /// Same cleanup as PlaySkillCooldown but without firing the skill.
    /// </summary>
    public void CancelPlaySkillCooldown()
    {
        MB_Singleton<GlobalCSharpCallLua>.Get().StopAudio("daojishi");
        CancelInvoke("PlaySkillCooldown");
        skillAnNiu.SetActive(false);
        CancelInvoke("SurTimeCoolDomn");
        SurTime.gameObject.SetActive(false);
        surtime = 3;
    }

    public void PlaySkillVFX()//合击特效
    {
        // row > 2 marks a seat on the other row from the local player (PanDuanStatus), which is
        // the upper row on screen wherever the local player sits. For the upper row, the skin-2
        // and skin-6 effects use the mirrored path.
        int row = PanDuanStatus() ? 3 : 1;

        // The local seat shakes the scene. Its row becomes 1 or 2, so its own effects never take
        // the mirrored path.
        if (index == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1)
        {
            MB_Singleton<GlobalCSharpCallLua>.Get().ShakeScene("big");
            if (index == 3)
            {
                row = 1;
            }
            if (index == 4)
            {
                row = 2;
            }
        }

        if (gunPiFuIndex == 1)
        {
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("skill_1");
            // Skin 1 picks its effect by bet size: below 100 uses State_1, below 1000 State_2,
            // otherwise State_3; for example a bet of 250 uses State_2.
            ParticleSystem thevfx = null;

            if (curGunValue < 100)
                thevfx = transform.Find("Gun/GunObj/Cannon_1/State_1/VFX_cannon_jiNeng").GetComponent<ParticleSystem>();
            else if (curGunValue < 1000)
                thevfx = transform.Find("Gun/GunObj/Cannon_1/State_2/VFX_cannon_jiNeng").GetComponent<ParticleSystem>();
            else
                thevfx = transform.Find("Gun/GunObj/Cannon_1/State_3/VFX_cannon_jiNeng").GetComponent<ParticleSystem>();

            // Turning the object off and on again restarts the particle effect from the start
            // before Play.
            thevfx.gameObject.SetActive(false);
            thevfx.gameObject.SetActive(true);
            thevfx.Play();

        }
        else
        {
            MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("skill_" + gunPiFuIndex);
            ParticleSystem effectVFX = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng").GetComponent<ParticleSystem>();
            effectVFX.gameObject.SetActive(false);
            effectVFX.gameObject.SetActive(true);
            effectVFX.Play();
            // Skins 4 and 7 reset the effect, grow it to scale 333 and send it up 1500 units over
            // 0.8 seconds with InQuart easing, then play the "Boom" effect where it stopped.
            if (gunPiFuIndex == 4 || gunPiFuIndex == 7)
            {
                effectVFX.transform.localPosition = new Vector3(0, 0, 0);
                effectVFX.transform.localScale = new Vector3(1, 1, 1);
                effectVFX.transform.DOScale(new Vector3(333, 333, 333), 0.8f);
                effectVFX.transform.DOLocalMoveY(1500, 0.8f).SetEase(Ease.InQuart).OnComplete(() =>
                {
                    effectVFX.Stop();
                    ParticleSystem effectVFX2 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng_Boom").GetComponent<ParticleSystem>();
                    effectVFX2.transform.localPosition = effectVFX.transform.localPosition;
                    effectVFX2.gameObject.SetActive(false);
                    effectVFX2.gameObject.SetActive(true);
                    effectVFX2.Play();
                });
            }

            // Skin 2 starts at y 332 and travels to 4200 on the upper row, or starts at 278 and
            // travels to 5000 otherwise; jiNeng1 drifts left and jiNeng3 right.
            if (gunPiFuIndex == 2)
            {
                if (row > 2)
                {
                    effectVFX.transform.localPosition = new Vector3(effectVFX.transform.localPosition.x, 332, effectVFX.transform.localPosition.z);
                    effectVFX.transform.DOLocalMoveY(4200, 2f);
                    ParticleSystem effectVFX1 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng1").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX1, effectVFX.transform.localPosition.x, 332, 4200, true);
                    ParticleSystem effectVFX3 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng3").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX3, effectVFX.transform.localPosition.x, 332, 4200, false);
                }
                else
                {
                    effectVFX.transform.localPosition = new Vector3(effectVFX.transform.localPosition.x, 278, effectVFX.transform.localPosition.z);
                    effectVFX.transform.DOLocalMoveY(5000, 2f);
                    ParticleSystem effectVFX1 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng1").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX1, effectVFX.transform.localPosition.x, 278, 5000, true);
                    ParticleSystem effectVFX3 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng3").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX3, effectVFX.transform.localPosition.x, 278, 5000, false);
                }

            }
            // Skin 6 uses the same path on both rows, -300 to 3700 over 3 seconds, but swaps which
            // side effect drifts left on the upper row.
            if (gunPiFuIndex == 6)
            {
                if (row > 2)
                {
                    effectVFX.transform.localPosition = new Vector3(effectVFX.transform.localPosition.x, -300, effectVFX.transform.localPosition.z);
                    effectVFX.transform.DOLocalMoveY(3700, 3f);
                    ParticleSystem effectVFX1 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng1").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX1, effectVFX.transform.localPosition.x, -300, 3700, false);


                    ParticleSystem effectVFX3 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng3").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX3, effectVFX.transform.localPosition.x, -300, 3700, true);

                }
                else
                {
                    effectVFX.transform.localPosition = new Vector3(effectVFX.transform.localPosition.x, -300, effectVFX.transform.localPosition.z);
                    effectVFX.transform.DOLocalMoveY(3700, 3f);
                    ParticleSystem effectVFX1 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng1").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX1, effectVFX.transform.localPosition.x, -300, 3700, true);
                    ParticleSystem effectVFX3 = transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng3").GetComponent<ParticleSystem>();
                    PlaySkillVFX2(effectVFX3, effectVFX.transform.localPosition.x, -300, 3700, false);
                }
            }
        }
        // Every effect started here is switched off 4.5 seconds later.
        StartCoroutine(CloseVFX(gunPiFuIndex));
    }

    /// <summary>
    /// Receives the skin at call time, so a skin change during the 4.5-second wait still turns off
    /// the objects that were started.
    /// </summary>
    private IEnumerator CloseVFX(int gunPiFuIndex)
    {
        yield return new WaitForSeconds(4.5f);
        if (gunPiFuIndex == 2 || gunPiFuIndex == 6)
        {
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng1").GetComponent<ParticleSystem>().gameObject.SetActive(false);
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng").GetComponent<ParticleSystem>().gameObject.SetActive(false);
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng3").GetComponent<ParticleSystem>().gameObject.SetActive(false);
        }
        else if (gunPiFuIndex == 4 || gunPiFuIndex == 7)
        {
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng_Boom").GetComponent<ParticleSystem>().gameObject.SetActive(false);
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng").GetComponent<ParticleSystem>().gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Gun/GunObj/Cannon_" + gunPiFuIndex + "/State_1/VFX_cannon_jiNeng").GetComponent<ParticleSystem>().gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the effect at (posX, posY) and tweens it 800 units left or right while y goes to
    /// the given value over 2 seconds; for example posX 0 with left true ends at x -800.
    /// </summary>
    public void PlaySkillVFX2(ParticleSystem vfx, float posX, float posY, float y, bool left)
    {
        vfx.gameObject.SetActive(false);
        vfx.gameObject.SetActive(true);
        vfx.Play();
        vfx.transform.localPosition = new Vector3(posX, posY, vfx.transform.localPosition.z);
        if (left == true)
        {
            vfx.transform.DOLocalMove(new Vector3(vfx.transform.localPosition.x - 800, y, vfx.transform.localPosition.z), 2f);
        }
        else
        {
            vfx.transform.DOLocalMove(new Vector3(vfx.transform.localPosition.x + 800, y, vfx.transform.localPosition.z), 2f);
        }
    }

    public void FreshBatteryInUse(NetObject player, string cb)
    {
        if (uidObj == null)
            return;

        // Unknown skin ids fall back to 0, which gives skin index 1, as in Set.
        int _pifu = 0;
        // Loads the new skin's cannon prefab even while the seat is inactive.
        SkinIndexMgr.Get().GunIndexBySkinId.TryGetValue(uidObj.GetInt("BatteryInUse"), out _pifu);
        gunPiFuIndex = _pifu + 1;
        if (gunPiFuIndex < 0)
            return;
        InstantiateCannon(gunPiFuIndex);
        // A coroutine cannot start on an inactive object; Set's WaitFrame does the refresh once
        // the seat is activated.
        if (this.gameObject.activeSelf == false)
            return;
        StartCoroutine(WaitFrame2());
    }
    private IEnumerator WaitFrame2()
    {
        // Waits until the end of the frame, then re-reads the bet and restarts idle on the current
        // skin; the bet text itself is not updated here.
        yield return new WaitForEndOfFrame();

        curGunValue = getGunValue(uidObj);
        PanelGunReset(gunPiFuIndex);
    }

    public void OnGunValueChangeClick(int value)
    {

        // The clicked value is not read; the click always opens the PanelGame_PaoBei UI through
        // the Lua bridge.
        SimpleJson.JsonObject json = new SimpleJson.JsonObject();
        json["uiName"] = "PanelGame_PaoBei";
        json["parm1"] = "PanelGame";
        MB_Singleton<GlobalCSharpCallLua>.Get().CLOpenUIAsyncOfS(json.ToString());

    }

    public float CaculateGunDirection(PointerEventData eventData)
    {
        Vector3 mouseScreenPos;
        Camera uiCamera = MB_Singleton<CanvasGSRoot>.Get().UICamera;
        // Without pointer data the fire position's own screen point is used as the target.
        if (eventData != null)
        {
            mouseScreenPos = eventData.position;
        }
        else
        {
            mouseScreenPos = uiCamera.WorldToScreenPoint(firePosition.transform.position);
        }

        Vector3 cannonScreenPos = uiCamera.WorldToScreenPoint(curCannonObj.transform.position);
        Vector3 direction = new Vector3(mouseScreenPos.x - cannonScreenPos.x, mouseScreenPos.y - cannonScreenPos.y, 0);


        // Vector3.Angle returns the unsigned angle to the left, 0 to 180. A mirrored seat
        // subtracts 90. Otherwise a target above maps to 90 - a and one below to a + 90, so
        // straight up gives 0, level left gives 90 and up-right gives -90. On a mirrored seat,
        // straight down gives 0.
        float angle = Vector3.Angle(Vector3.left, direction);

        if (PanDuanStatus())
        {
            angle = angle - 90;
        }
        else
        {
            if (mouseScreenPos.y > cannonScreenPos.y)
            {
                angle = -(angle - 90);
            }
            else
            {
                angle = angle + 90;
            }
        }
        gunObj.transform.localEulerAngles = new Vector3(0, 0, angle);
        // Type 1 skill cannons are not turned with the aim.
        if (skillCannon != null && skillCannon.type != 1)
            skillCannon.SetCannonObjAngle(new Vector3(0, 0, angle));

        // The stored angle is what skills, auto fire and aim lines use.
        rotateAngel = angle;
        return angle;
    }

    public bool PanDuanStatus()
    {
        // True when this seat is in the other pair from the local player (seats 1-2 against 3-4).
        // For example, local 2 with seat 4 gives true, local 3 with seat 4 gives false, and the
        // local seat itself is always false.
        bool isMirrored = false;
        int me = GetMainRole().GetShort("SeatID", 0) + 1;
        if (index != me)
        {
            if (me <= 2)
            {
                if (index >= 3)
                {
                    isMirrored = true;
                }
            }
            else
            {
                if (index <= 2)
                {
                    isMirrored = true;
                }
            }
        }

        return isMirrored;
    }

    /// <summary>
    /// 发射子弹
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="angle"></param>
    /// <param name="backRow"></param>
    /// <param name="isMySelf"></param>
    public void DoFire(int seatId, float angle, bool backRow, bool isMySelf, int bulletid = -1)
    {
        // Only the muzzle flash is turned 180 degrees on a mirrored seat; bullets receive the
        // angle unchanged.
        float fireAngle = angle;
        if (PanDuanStatus())
        {
            fireAngle += 180;
        }
        ShootFireMgr.Get().SpawnShootFire(firePosition.transform.position, fireAngle);
        //火药持续
        SetFireState();
        string fire = "fapao";

        // Skins 4, 5, 7 and 16 have their own firing sound named "fire" plus the skin number; all
        // others use "fapao".
        if (gunPiFuIndex == 4 || gunPiFuIndex == 5 || gunPiFuIndex == 7 || gunPiFuIndex == 16)
        {
            fire = "fire" + gunPiFuIndex;
        }
        MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio(fire);
        if (m_rageState > 0)
        {
            for (int i = 0; i < m_rageState; i++)
            {
                // Rage spreads shots 10 degrees apart around the aim: rage 3 gives offsets -10, 0
                // and +10, and rage 2 gives -5 and +5.
                float tempA = angle + (i * 2 - m_rageState + 1) * 5;
                BulletMgr.Get().LaunchBullet(seatId, tempA, backRow, lockFish, isMySelf, gunPiFuIndex, uidObj, bulletid, m_rageState);
            }
        }
        else
        {
            BulletMgr.Get().LaunchBullet(seatId, angle, backRow, lockFish, isMySelf, gunPiFuIndex, uidObj, bulletid, m_rageState);
        }


        // Only the local shooter's coin display changes, by bet times rage, e.g. 100 × 3 = 300.
        if (isSelf)
        {
            if (m_rageState > 0)
            {
                gunUserInfo.ChangeCoin(curGunValue * m_rageState);
            }
            else
            {
                gunUserInfo.ChangeCoin(curGunValue);
            }
        }
    }

    /// <summary>
    /// Walks the underscore-separated list from last to first and keeps the first value whose
    /// rage-scaled cost is strictly below gold. For "10_50_100" with rage 2 and gold 150, 100×2=200
    /// fails and 50×2=100 passes, so 50 is chosen. Returns false on an empty list or no match;
    /// int.Parse throws on a non-number.
    /// </summary>
    public bool ChangeCurGunValue(int gold, string gunValueAdjust)
    {
        bool ret = false;
        if (string.IsNullOrEmpty(gunValueAdjust))
        {
            return ret;
        }

        int curRage = 1;
        if (m_rageState > 0)
        {
            curRage *= m_rageState;
        }

        string[] gunValues = gunValueAdjust.Split('_');
        for (int i = gunValues.Length - 1; i >= 0; i--)
        {
            int value = int.Parse(gunValues[i]);
            if (value * curRage < gold)
            {
                curGunValue = value;
                textGunValue.text = curGunValue.ToString();
                ret = true;
                break;
            }
        }
        return ret;
    }


    /// <summary>
    /// Sets the bet directly, without the MaxBV cap that FreshGunValue applies.
    /// </summary>
    public void ChangeCurGunValueHuolong(int gunvalue)
    {
        curGunValue = gunvalue;
        textGunValue.text = gunvalue.ToString();
    }

    public void SetFireState()
    {
        // Returns until SetState has found the cannon state; the attack plays once and
        // NormalSpineCom then restores idle.
        if (state == null)
            return;
        m_spineAni.AnimationState.SetAnimation(0, "attack", false);
        if (gunPiFuIndex == 1)
            return;

        if (gunPiFuIndex == 7)
            return;
        if (gunPiFuIndex == 10)
            return;
        if (gunPiFuIndex == 11)
            return;
        if (gunPiFuIndex == 12)
            return;
        Invoke("StopfapaoVFX", 0.2f);
    }

    void StopfapaoVFX()
    {
    }

    public void SetBisEnergy(bool b)
    {
        // Rage effect visibility follows the flag: it plays when on and is stopped and hidden when
        // off.
        bIsEnergy = b;
        if (b)
        {
            kuangbaoVFX.gameObject.SetActive(true);
            kuangbaoVFX.Play();
        }
        else
        {
            kuangbaoVFX.Stop();
            kuangbaoVFX.gameObject.SetActive(false);
        }
    }

    public NetObject GetMainRole()
    {
        return NetObjMgr.Instance.GetMainRole();
    }

    public void SetLock()
    {
        if (GetMainRole() == null)
            return;
        // Any active skill cancels the lock.
        if (GunMgr.Get().bUseSkill == true)
        {
            UnLockFish();
            return;
        }
        // The local seat keeps aiming only while the target is still valid; other seats follow
        // their lock on the same condition.
        if (index == GetMainRole().GetShort("SeatID", 0) + 1)
        {
            if (GetLockFishState())
            {
                if (bIsLocking)
                {
                    OnLockFish();
                }
                else
                {
                    UnLockFish();
                }
            }
            else
            {
                UnLockFish();
            }
        }
        else
        {
            if (GetLockFishState())
            {
                OnLockFish();
            }
            else
            {
                UnLockFish();
            }
        }
    }

    public bool GetLockFishState()
    {
        // A target is valid only while it exists, is on screen, is neither dead nor dying, and is
        // active.
        return lockFish != null && lockFish.isOutScreen == false
            && lockFish.isDead == false && lockFish.isDying == false
            && lockFish.gameObject.activeSelf;
    }

    public void LockFish(FishBehaviour fish)
    {
        // Starts the lock and aims at once instead of waiting for the next Update.
        bIsLocking = true;
        lockFish = fish;
        OnLockFish();
    }

    public void FollowFish(FishBehaviour fish)
    {
        // Aims at a fish without starting a lock or drawing an aim line, reusing the shared
        // PointerEventData.
        if (eventData == null)
            eventData = new PointerEventData(null);

        Vector3 pos = fish.transform.position;
        // For the fish whose fishName matches this literal, the aim point is the parent of its
        // suodingObj, not the fish itself.
        if (fish.fishName == "雷龙")
        {
            pos = fish.suodingObj.transform.parent.position;
        }

        eventData.position = MB_Singleton<CanvasGSRoot>.Get().UICamera.WorldToScreenPoint(pos);
        CaculateGunDirection(eventData);
    }

    public void OnLockFish()
    {
        if (GetMainRole() == null)
            return;
        if (bIsLocking == false || lockFish == null)
            return;


        if (eventData == null)
            eventData = new PointerEventData(null);
        Vector3 pos = lockFish.transform.position;
        if (lockFish.fishName == "雷龙")
        {
            pos = lockFish.suodingObj.transform.parent.position;
        }

        eventData.position = MB_Singleton<CanvasGSRoot>.Get().UICamera.WorldToScreenPoint(pos);
        CaculateGunDirection(eventData);

        // When the local seat is 3 or 4, seats map to slots 3, 4, 1, 2, so the local player's pair
        // always uses slots 1 and 2; for example local seat 3 draws in slot 1.
        int cannonindex = GetMainRole().GetShort("SeatID", 0) + 1;
        if (cannonindex > 2)
        {
            lineSlotBySeat[0] = 3;
            lineSlotBySeat[1] = 4;
            lineSlotBySeat[2] = 1;
            lineSlotBySeat[3] = 2;
        }
        else
        {
            lineSlotBySeat[0] = 1;
            lineSlotBySeat[1] = 2;
            lineSlotBySeat[2] = 3;
            lineSlotBySeat[3] = 4;
        }
        //自己锁
        if (index == cannonindex)
        {
            // Only the local player's own lock draws an aim line.
            LineMgr.Get().SetLine(lineSlotBySeat[index - 1], pos, rotateAngel, true, lockFish.fishOrder);
            return;
        }
    }

    public void UnLockFish()
    {
        if (GetMainRole() == null)
            return;
        // Clearing the fields first means Update stops calling SetLock on the next frame.
        bIsLocking = false;
        lockFish = null;

        int me = GetMainRole().GetShort("SeatID", 0) + 1;
        if (me > 2)
        {
            lineSlotBySeat[0] = 3;
            lineSlotBySeat[1] = 4;
            lineSlotBySeat[2] = 1;
            lineSlotBySeat[3] = 2;
        }
        else
        {
            lineSlotBySeat[0] = 1;
            lineSlotBySeat[1] = 2;
            lineSlotBySeat[2] = 3;
            lineSlotBySeat[3] = 4;
        }
        // Clears the local player's aim line in the same remapped slot that OnLockFish used.
        if (index == me)
        {
            LineMgr.Get().SetLine(lineSlotBySeat[index - 1], Vector3.zero, rotateAngel, false, 0);
        }
    }

    public void AddValue()
    {
        MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("btnAdd");
        // Sends message 5 with no payload; SubValue sends 6.
        MB_Singleton<NetManager>.Get().SendMsg(5, null);
    }

    public void SubValue()
    {
        MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("btnSub");
        MB_Singleton<NetManager>.Get().SendMsg(6, null);
    }

    public void ShowHuoZhong(int count)
    {
        huozhongCount = count;
        if (MB_Singleton<GlobalCSharpCallLua>.Get().IsAutoTest)
        {
            //自动化测试时自动使用火种
            GunMgr.Get().UseHuoZhongToService(1);
            // In automated testing, one unit is sent at once through GunMgr and the button is
            // never shown.
            return;
        }
        // The button is shown only on desk types 3 and 11, and hidden on all others.
        huoZhongObj.SetActive(NetObjMgr.Instance.GetDesk().GetInt("Type") == 3 || NetObjMgr.Instance.GetDesk().GetInt("Type") == 11);
    }

    public void HuoZHongMask(bool b)
    {
        if (huoZhongObj == null)
            return;
        // Masking hides the glow and the animation; if the button was showing it is hidden and
        // remembered in yuchao.
        huoZhongObj.transform.Find("mask").gameObject.SetActive(b);
        huoZhongbtn.transform.GetComponent<Animator>().enabled = !b;
        huoZhongbtn.transform.Find("img").gameObject.SetActive(!b);
        if (b)
        {
            huoZhongbtn.transform.Find("img2").localScale = new Vector2(1, 1);
            if (huoZhongObj.activeInHierarchy)
            {
                huoZhongObj.SetActive(false);
                yuchao = true;
            }
        }
        // Unmasking shows the button again only if a mask hid it: shown, masked (hidden), unmasked
        // (shown).
        if (yuchao == true && b == false)
        {
            huoZhongObj.SetActive(true);
            yuchao = false;
        }
    }

    public void OnClickHuoZhong()
    {
        // Hides the button and sends the count last stored by ShowHuoZhong.
        huoZhongObj.SetActive(false);
        GunMgr.Get().UseHuoZhongToService(huozhongCount);
    }


    /// <summary>
    /// Shared by FollowFish and OnLockFish, created on first use with no EventSystem.
    /// </summary>
    private PointerEventData eventData;

    public void setShakeTouzi(bool flag)
    {

        touziTran.gameObject.SetActive(flag);
    }
    public void OnUseSkill(string skillId)
    {
        // Always plays the skill name tip. Only ids in the shared map also get a buff effect,
        // instantiated once under effectRoot and reactivated later.
        tfSkillTipLayout.GetComponent<SkillName>().Play(skillId, this);
        if (skillEffects.ContainsKey(skillId))
        {
            if (!effectDic.ContainsKey(skillId))
            {

                GameObject skillCopy = Instantiate(Context.Game.Loader.LoadAsset<GameObject>(skillEffects[skillId], false), effectRoot);
                effectDic.Add(skillId, skillCopy);

            }
            else
            {
                effectDic[skillId].SetActive(true);
            }
        }
    }
    private void ClearBuffEffects()
    {
        // Destruction is deferred to the end of the frame, so childCount does not shrink during
        // this loop.
        for (int i = 0; i < effectRoot.childCount; i++)
        {
            DestroyObject(effectRoot.GetChild(i).gameObject);
        }
        effectDic.Clear();
    }

    public void OnStopSkill(string skillId)
    {
        // Hides the buff rather than destroying it, so OnUseSkill can show it again.
        if (effectDic.ContainsKey(skillId))
        {
            effectDic[skillId].SetActive(false);
        }
    }

    public void OnSkillAnimationEnd(GameObject tip)
    {
        skillTipQueue.Enqueue(tip);
    }

    public void SetRageState(int rageState)
    {
        // Same effect as the RageState setter.
        m_rageState = rageState;
    }

    public void OnTrialAutoFire(bool bTrail)
    {
        // Only Gun1 and Gun2 find the trial timer text; on other seats both trial methods do
        // nothing.
        if (null != textTrialAutoTime)
        {
            textTrialAutoTime.gameObject.SetActive(bTrail);
        }
    }
    public void OnTrialAutoFireTimer(string strTime)
    {
        if (null != textTrialAutoTime)
        {
            textTrialAutoTime.text = strTime;
        }
    }

    public Text luckyDiskScore;
    /// <summary>
    /// Holds the type from the last AddLuckyDisk call and applies it to every wheel shown
    /// afterward.
    /// </summary>
    private int fishType = 0;
    public GameObject luckyDisk;
    //暴击标识
    public GameObject baoji;
    [HideInInspector]
    public bool isShowingLuckyDisk = false;
    /// <summary>
    /// One description object per desType; only the entry at the result's desType index is shown.
    /// </summary>
    public List<GameObject> luckyDiskDes = new List<GameObject>();
    List<LuckyDiskInfo> luckyDiskInfos = new List<LuckyDiskInfo>();
    private Coroutine showLuckDskIE;

    public void AddLuckyDisk(LuckyDiskInfo luckDiskInfo, int type1 = 0)
    {
        // Only queues the result; ShowLuckyDisk has to be called to display it.
        fishType = type1;
        luckyDiskInfos.Add(luckDiskInfo);
    }
    public void ShowLuckyDisk()
    {
        isShowingLuckyDisk = true;
        showLuckDskIE = StartCoroutine(ShowLuckDskIE());
    }

    public void CloseLuckyDisk()
    {
        // Clearing the queue and hiding the wheel also cancels any wheel that is partway through
        // showing, so the wheel no longer counts as showing.
        if (showLuckDskIE != null)
            StopCoroutine(showLuckDskIE);

        // Emptying the list also ends the display loop if it is somehow running.
        luckyDiskInfos.Clear();
        luckyDisk.SetActive(false);
        isShowingLuckyDisk = false;
    }

    IEnumerator ShowLuckDskIE()
    {
        // Shows each queued result for 2 seconds, first in first out; two queued results take 4
        // seconds. The wheel sound plays only when the wheel is switched on.
        while (luckyDiskInfos.Count > 0)
        {
            if (!luckyDisk.activeInHierarchy)
            {
                luckyDisk.SetActive(true);
                MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("prop_circle");
            }

            //目前不会有堆积的情况，多个飞行转盘同时出现，所以我们取出第一个转盘信息
            LuckyDiskInfo luckyDiskInfo = luckyDiskInfos[0];

            //转盘暴击判断
            baoji.SetActive(luckyDiskInfo.isBaoji);


            //更新转盘奖励

            luckyDiskScore.text = luckyDiskInfo.score.ToString();
            //更新转盘文字
            for (int i = 0; i < luckyDiskDes.Count; i++)
            {
                // Shows only the description whose index equals desType.
                luckyDiskDes[i].SetActive(i == luckyDiskInfo.desType);
                luckyDisk.transform.Find("Font/Image").gameObject.SetActive(fishType == 1);

            }
            // The result is removed before the wait, so any added during the 2 seconds are shown
            // next.
            luckyDiskInfos.Remove(luckyDiskInfo);
            yield return new WaitForSeconds(2f);
        }
        // The wheel is hidden once the queue runs dry.
        luckyDisk.SetActive(false);
        isShowingLuckyDisk = false;
        yield return null;

    }
}
