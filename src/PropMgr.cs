/*
 * Handles prop events in the fishing scene: lock-on changes pushed through NetObjMgr, and bomb or
 * fire-seed uses that arrive as OnUseBomb messages. Awake publishes the instance through Get.
 * Start registers the LockEnd listener and caches five bomb cooldown images, and OnDestroy removes
 * the listener. A bomb use plays sound and shows UI at once, starts the shared cooldown when the
 * local player used it, then starts delayed coroutines for the explosion effect, the prize text
 * and the lucky disk. LineMgr places the lock chain from each of four gun positions to a target
 * fish.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具管理，包括锁定，炸弹
/// 道具类型：锁鱼
/// 道具类型：技能
///
/// </summary>
public class PropMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Get returns null until a PropMgr has woken.
    /// </summary>
    private static PropMgr instance;

    [HideInInspector] public int mySeatid;

    // 炸弹冷却列表
    private Image[] BombCoolDownImgTable = new Image[5];

    public static PropMgr Get()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        InitHandle();
        InitObj();
    }

    // 初始化物体
    void InitObj()
    {
        // Bomb1 through Bomb5 must exist under this transform with this path, or the lookup fails.
        for (var i = 0; i < 5; i++)
            BombCoolDownImgTable[i] = transform
                .Find("Bomb/prop/conent/Bomb" + (i + 1) + "/Icon/CoolDownImg").GetComponent<Image>();
    }

    // 初始化数据
    public void InitHandle()
    {
        // 道具初始化的时候监控道具是否过期
        NetObjMgr.Instance.RegProChanged(PropertyNames.LockEnd, UseAimHandler);
    }

    #region 自动瞄准

    void OnDestroy()
    {
        // Removes the handler that InitHandle registered from Start.
        NetObjMgr.Instance.UnReg(PropertyNames.LockEnd, UseAimHandler);
    }

    // 使用自动锁定功能
    public void UseAimHandler(NetObject player, string cb)
    {
        // A LockEnd above zero means a lock is active. Zero or below means the lock has ended, and
        // each branch below tests it that way.
        long overtimes = player.GetLong(PropertyNames.LockEnd);

        // Any player with an Overtaker value takes this path and skips the branches below.
        // panelGunList is indexed directly by the 0-based SeatID.
        if (player.GetValue(PropertyNames.Overtaker) != null)
        {
            Debug.LogError("overtaker !=null");

            if (overtimes > 0)
                GunMgr.Get().RobotLock(player.GetShort(PropertyNames.SeatID));
            else
                GunMgr.Get().panelGunList[player.GetShort(PropertyNames.SeatID)].UnLockFish();

            return;
        }

        // Uid tells the local player apart from others. Only for the local player are the lock
        // timer, the own lock and FishMgr's lock flag updated.
        if (player.GetInt(PropertyNames.Uid) == NetObjMgr.Instance.GetMainRole().GetInt(PropertyNames.Uid))
        {
            if (overtimes <= 0)
            {
                GunMgr.Get().SuoDingTimer(overtimes);
                GunMgr.Get().SelfUnLockFish();
                if (FishMgr.Get() != null) FishMgr.Get().SetSuoDing(false);
                return;
            }

            Debug.Log("服务器通知锁定鱼!!!!!!!!" + overtimes);
            GunMgr.Get().SuoDingTimer(overtimes);
            if (FishMgr.Get() != null) FishMgr.Get().SetSuoDing(true);
        }
        else
        {
            // For other players only expiry is handled: the lock indicator on their locked fish,
            // if they have one, is hidden.
            if (overtimes <= 0)
            {
                var seatid = player.GetShort(PropertyNames.SeatID);
                if (GunMgr.Get().panelGunList[seatid].lockFish != null)
                    GunMgr.Get().panelGunList[seatid].lockFish.suodingObj.SetActive(false); // end 锁定时间
            }
        }
    }

    public void SetAimCooldown()
    {
        return;
    }

    // 关闭锁定
    public void UnLockFish()
    {
        GunMgr.Get().SelfUnLockFish();
        if (FishMgr.Get() != null) FishMgr.Get().SetSuoDing(false);
    }

    // 锁定的cd回调
    public void AimCoolDownSuccess()
    {
        return;
    }

    IEnumerator CloseAimFaGuang()
    {
        yield return new WaitForSeconds(3);
        GameObject.Find("CanvasGS/BottomUIRoot/BottomUI/PanelGame(Clone)/DownUI/Down/AimBtn/Mask/Icon/faguang")
            .SetActive(false);
        yield break;
    }

    #endregion

    #region 炸弹使用

    public void UseBombHandler2(OnUseBomb onUseBomb)
    {
        // Seats in OnUseBomb are 0-based, and Seatid is made 1-based here. So each own-seat test
        // adds 1 to the main role's SeatID, and ZhuanPan subtracts 1 to index panelGunList.
        var Seatid = onUseBomb.Seatid + 1;
        var Skill = onUseBomb.Skill;
        var Score = onUseBomb.Score;
        var Fishindex = onUseBomb.Fishindex;

        // Sets the lucky-disk style passed to ZhuanPan. Skills not listed keep 0.
        var diskType = 0;


        // Only the time bomb and unlisted skills play prop_bomb here. The five named bombs get
        // their sound later, in ShowHedanBombEffect.
        string sound = "";
        switch (Skill)
        {
            case "skill_bind_bomb":
                diskType = 5;
                break;
            case "skill_normal_bomb":
                diskType = 6;
                break;
            case "skill_missile":
                diskType = 7;
                break;
            case "skill_nbomb":
                diskType = 8;
                break;
            case "skill_hbomb":
                diskType = 9;
                break;

            case "skill_time_bomb":
                sound = "prop_bomb";
                diskType = 12;
                break;
            default:
                sound = "prop_bomb";
                break;
        }


        if (!string.IsNullOrEmpty(sound))
            GlobalCSharpCallLua.Get().PlayAudio(sound);

        // 只有自己的炸弹的时候开启冷却cd
        if (Seatid == NetObjMgr.Instance.GetMainRole().GetShort(PropertyNames.SeatID) + 1)
        {
            // All five bomb slots share one cooldown, so each own bomb resets every image to full.
            for (var i = 0; i < 5; i++)
            {
                BombCoolDownImgTable[i].gameObject.SetActive(true);
                BombCoolDownImgTable[i].fillAmount = 1;
            }

            // Each tick takes 0.01 off fillAmount every 0.05 s. A full bar empties in about 100
            // ticks, roughly five seconds.
            InvokeRepeating("SetBombCooldowns", 0, 0.05f);
        }

        var isMine = Seatid == NetObjMgr.Instance.GetMainRole().GetShort(PropertyNames.SeatID) + 1;
        GlobalCSharpCallLua.Get().ShowWarAttackPanel(Seatid, isMine);

        // Timeline after a use: the explosion and fish deaths come at 2 s, the lucky disk at 3 s,
        // and the prize text at 4 s for the local player only.
        StartCoroutine(ShowHedanBombEffect(Seatid, onUseBomb, Skill));

        if (Seatid == NetObjMgr.Instance.GetMainRole().GetShort(PropertyNames.SeatID) + 1)
            StartCoroutine(NightBaoFu(Skill, Score));

        StartCoroutine(ZhuanPan(Seatid, Score, diskType, 3.0f));
    }

    // 播放合蛋的动画显示
    IEnumerator ShowHedanBombEffect(int seatid, OnUseBomb onUseBomb, string skill)
    {
        yield return new WaitForSeconds(2.0f);

        // Skills that reach default here are exactly those that already played prop_bomb in
        // UseBombHandler2, so their sound is cleared and the generic effect is used.
        var type = EffectType.UnKnown;
        var sound = "trident_explode";

        switch (skill)
        {
            case "skill_bind_bomb":
                type = EffectType.EFFECT_HEDAN_BOM_1;
                break;
            case "skill_normal_bomb":
                type = EffectType.EFFECT_HEDAN_BOM_2;
                break;
            case "skill_missile":
                type = EffectType.EFFECT_HEDAN_BOM_3;
                break;
            case "skill_nbomb":
                type = EffectType.EFFECT_HEDAN_BOM_4;
                break;
            case "skill_hbomb":
                type = EffectType.EFFECT_HEDAN_BOM_5;
                break;
            default:
                sound = "";
                type = EffectType.EFFECT_HEDAN_BOM;
                break;
        }

        if (!string.IsNullOrEmpty(sound))
            GlobalCSharpCallLua.Get().PlayAudio(sound);

        // The effect is placed at the world origin, not at a fish or a seat.
        EffectMgr.Get().CreateEffect(Vector3.zero, type);

        // 如果是自己的炸弹
        if (seatid == NetObjMgr.Instance.GetMainRole().GetShort(PropertyNames.SeatID) + 1)
            GlobalCSharpCallLua.Get().ShakeScene("big");

        var fish = FishMgr.Get();

        // Fish are removed only after the 2 s delay, and only if a FishMgr exists by then.
        if (onUseBomb != null && fish != null)
            fish.FishDieByBomb(onUseBomb);
    }

    IEnumerator NightBaoFu(string skill, int score)
    {
        yield return new WaitForSeconds(4);

        // The first argument is 300 for bind and normal bombs and 0 for missile and nbomb, and
        // only hbomb passes true. Other skills show no prize text.
        if (PrizeFontMgr.Get() != null)
            switch (skill)
            {
                case "skill_bind_bomb":
                    PrizeFontMgr.Get().CreatePrizeFont(300, false, score);
                    break;
                case "skill_normal_bomb":
                    PrizeFontMgr.Get().CreatePrizeFont(300, false, score);
                    break;
                case "skill_missile":
                    PrizeFontMgr.Get().CreatePrizeFont(0, false, score);
                    break;
                case "skill_nbomb":
                    PrizeFontMgr.Get().CreatePrizeFont(0, false, score);
                    break;
                case "skill_hbomb":
                    PrizeFontMgr.Get().CreatePrizeFont(0, true, score);
                    break;
            }
    }

    private IEnumerator ZhuanPan(int seatid, int score, int diskType, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // The disk is added to the seat's gun panel, but shown here only when that panel is not
        // already showing one.
        GunMgr.Get().panelGunList[seatid - 1].AddLuckyDisk(new LuckyDiskInfo(score, diskType, false));

        if (!GunMgr.Get().panelGunList[seatid - 1].isShowingLuckyDisk)
            GunMgr.Get().panelGunList[seatid - 1].ShowLuckyDisk();
    }

    /// <summary>
    /// 设置炸弹的冷却时间
    /// </summary>
    public void SetBombCooldowns()
    {
        for (var i = 0; i < 5; i++)
        {
            // All five images start at 1 and drop together. They reach zero on the same tick and
            // are all reset in that pass.
            BombCoolDownImgTable[i].fillAmount -= 0.01f;

            if (BombCoolDownImgTable[i].fillAmount <= 0)
            {
                transform.Find("Bomb/prop/conent/Bomb" + (i + 1) + "/Icon/BombBtn").GetComponent<Button>().enabled =
                    true;

                BombCoolDownImgTable[i].gameObject.SetActive(false);
                BombCoolDownImgTable[i].fillAmount = 0;

                transform.Find("Bomb/prop/conent/Bomb" + (i + 1) + "/Icon/BombBtn/faguang").gameObject.SetActive(true);
                StartCoroutine(CloseBombFaGuang());

                // Stops further ticks; the current pass over the five slots still runs to its end.
                CancelInvoke("SetBombCooldowns");
            }
        } // end for
    } // end fun SetBombCooldowns

    IEnumerator CloseBombFaGuang()
    {
        yield return new WaitForSeconds(3);
        for (var i = 0; i < 5; i++)
            transform.Find("Bomb/prop/conent/Bomb" + (i + 1) + "/Icon/BombBtn/faguang").gameObject.SetActive(false);
    }

    #endregion

    #region 爆火种使用

    public void UseHuoZHongHandler(OnUseBomb onUseBomb)
    {
        // Uses the same 1-based seat as UseBombHandler2. Fish die at once with type 11, unlike
        // bombs, which wait 2 s, and the disk follows after 1.2 s.
        var Seatid = onUseBomb.Seatid + 1;
        var Skill = onUseBomb.Skill;
        var Score = onUseBomb.Score;
        var Fishindex = onUseBomb.Fishindex;

        var diskType = 11;

        //击杀鱼
        if (FishMgr.Get() != null) FishMgr.Get().FishDieByBomb(onUseBomb, 11);

        if (Seatid == NetObjMgr.Instance.GetMainRole().GetShort(PropertyNames.SeatID) + 1)
            StartCoroutine(NightBaoFu(Skill, Score));

        StartCoroutine(ZhuanPan(Seatid, Score, diskType, 1.2f));
    }

    #endregion
} // end class PropMgr


/// <summary>
/// 激光管理器
/// </summary>
public class LineMgr : MonoBehaviour
{
    /// <summary>
    /// Holds GunPos1 to GunPos4 in order, so SetLine's 1-based index maps to slot index - 1.
    /// </summary>
    [HideInInspector] public GameObject[] lineTable = new GameObject[4];
    private static LineMgr instance;

    public static LineMgr Get()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        InitGunLine();
    }

    void Update()
    {
    }

    void InitGunLine()
    {
        for (var i = 0; i < 4; i++)
        {
            var tempObj = transform.Find("GunPos" + (i + 1)).gameObject;
            lineTable[i] = tempObj;
        }
    }

    /// <summary>
    /// index is 1-based. rot is applied as given: the chain's angle is not derived from the
    /// gun-to-fish direction computed below.
    /// </summary>
    public void SetLine(int index, Vector3 fishPos, float rot, bool b, int fishOrder = 0)
    {
        var chainObj
            = lineTable[index - 1].transform.Find("Bullet_LockChain").gameObject;

        if (b)
        {
            chainObj.SetActive(true);
            chainObj.GetComponentInChildren<SpriteRenderer>().sortingOrder = fishOrder + 1;

            var posMy = lineTable[index - 1].transform.position;
            // Only the gun's y is scaled by adaptionScaleY; fishPos is used as given.
            posMy = new Vector3(posMy.x, posMy.y * ResolutionMgr.Get().adaptionScaleY, posMy.z);
            var posFish = fishPos;
            var dir = posFish - posMy;
            var pos = (posMy + posFish) / 2;
            var dis = dir.magnitude;

            // The chain sits at the midpoint and is stretched along its local y by the distance.
            // For example, with adaptionScaleY 1, a gun at (0,-4) and a fish at (0,2) give
            // midpoint (0,-1) and a y scale of 6.
            chainObj.transform.localScale = new Vector3(0.5f, dis, 1);
            chainObj.transform.position = pos;
            chainObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, rot);
        }
        else
        {
            chainObj.SetActive(false);
        }
    }
} // end class LineMgr
