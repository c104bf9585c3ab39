using System.Collections.Generic;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Owner of the four seats ("Gun1".."Gun4" under it) and of the local player's fire, lock, auto
/// and skill state. Seats are bound to the desk's players by seat id; the local player's row is
/// always drawn at the bottom, so indexList maps a seat to the slot it is drawn in. Touches on
/// this object fire the local cannon; the shots of the others come from the server.
/// </summary>
public class GunMgr : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    // Custom messages to the server.
    public const int MSG_HIT_FISH = 2;
    public const int MSG_LOCK_FISH = 7;
    public const int MSG_USE_HUOZHONG = 8;

    private static GunMgr instance;

    public static GunMgr Get()
    {
        return instance;
    }

    // Seats by 0-based seat id.
    public GunBehaviour[] panelGunList = new GunBehaviour[4];
    // Slot (1..4, the N of "GunN") each seat is drawn in.
    public int[] indexList = new int[4] { 1, 2, 3, 4 };
    // Local seat, 1-based; 0 before the seats are bound.
    public int myGun;
    public FishBehaviour lockFish;
    public GameObject banTouch;
    public GameObject theWay;

    public bool bCanFire = true;
    public bool bUseSkill;
    public bool bRatateBySkill;
    public bool isAuto;
    public bool bCanuseFuncFishSkill;
    public bool bIsEquipFuncCannon;
    public bool bIsFiringPeriod;
    // End time of the lock prop (the main role's LockEnd); 0 when it is not running.
    public long serverTime;
    // Seconds between two shots while the touch is held or auto fire is on.
    public float fireInterval = 0.2f;

    private bool isPressing;
    private PointerEventData pointer;
    private float nextFireTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        BindSeats();
        NetObjMgr.Instance.RegAddObj(OnObjAdded);
        NetObjMgr.Instance.RegDelObj(OnObjDeleted);
        NetManager.Get().RegMsg((int)NetManager.S2CMsgDef.S2C_SYNC_FIRE, SyncFire);
    }

    void OnDestroy()
    {
        NetObjMgr.Instance.UnReg(OnObjAdded);
        NetObjMgr.Instance.UnReg(OnObjDeleted);
        if (NetManager.Get() != null)
        {
            NetManager.Get().UnRegMsg((int)NetManager.S2CMsgDef.S2C_SYNC_FIRE);
        }
        if (instance == this)
        {
            instance = null;
        }
    }

    private void OnObjAdded(NetObject obj)
    {
        BindSeats();
    }

    // A player leaving the desk (called before the object is removed) empties its seat.
    private void OnObjDeleted(NetObject obj)
    {
        for (int seat = 0; seat < 4; seat++)
        {
            if (panelGunList[seat] != null && panelGunList[seat].uidObj == obj)
            {
                panelGunList[seat].Set(0, null);
            }
        }
    }

    /// <summary>
    /// Binds every seat to the player sitting there (or hides it).
    /// </summary>
    private void BindSeats()
    {
        NetObject me = NetObjMgr.Instance.GetMainRole();
        if (me == null)
        {
            return;
        }
        myGun = me.GetShort(PropertyNames.SeatID, 0) + 1;
        bool upperRow = myGun > 2;
        for (int seat = 0; seat < 4; seat++)
        {
            indexList[seat] = upperRow ? (seat + 2) % 4 + 1 : seat + 1;
            Transform tf = transform.Find("Gun" + indexList[seat]);
            if (tf == null)
            {
                continue;
            }
            GunBehaviour gun = tf.GetComponent<GunBehaviour>();
            panelGunList[seat] = gun;
            gun.index = seat + 1;
            gun.isSelf = seat + 1 == myGun;
            NetObject player = NetObjMgr.Instance.GetPlayerBySeatId((short)seat);
            if (player != null && gun.uidObj == player && gun.gameObject.activeSelf)
            {
                continue;
            }
            if (player != null)
            {
                Transform info = tf.Find("UserInfo");
                gun.gunUserInfo = info != null ? info.GetComponent<GunUserBehaviour>() : null;
                if (gun.gunUserInfo != null)
                {
                    gun.gunUserInfo.Set(player);
                }
                gun.Set(player.GetInt(PropertyNames.Uid), player);
                gun.InitHandle();
            }
            else
            {
                gun.Set(0, null);
            }
        }
    }

    #region Local fire
    public void OnPointerDown(PointerEventData eventData)
    {
        isPressing = true;
        pointer = eventData;
        Fire();
    }

    public void OnDrag(PointerEventData eventData)
    {
        pointer = eventData;
    }

    void Update()
    {
        // Firing goes on while the touch (or mouse button) that started it is held.
        isPressing = isPressing && Input.GetMouseButton(0);
        if ((isPressing || isAuto) && Time.time >= nextFireTime)
        {
            Fire();
        }
    }

    /// <summary>
    /// One shot of the local cannon toward the touch (or the locked fish, or straight on under
    /// auto fire), while firing is allowed and the seat has fewer than the bullet cap in flight.
    /// </summary>
    private void Fire()
    {
        if (myGun == 0 || !bCanFire || bIsEquipFuncCannon || (banTouch != null && banTouch.activeSelf))
        {
            return;
        }
        GunBehaviour gun = panelGunList[myGun - 1];
        if (gun == null || !gun.gameObject.activeInHierarchy || !BulletMgr.Get().CheckFireEnable(myGun))
        {
            return;
        }
        float angle = gun.rotateAngel;
        if (gun.lockFish == null && isPressing)
        {
            angle = gun.CaculateGunDirection(pointer);
        }
        gun.DoFire(myGun, angle, gun.PanDuanStatus(), true);
        nextFireTime = Time.time + fireInterval;
    }

    // Another seat's shot, as the server relays it.
    private void SyncFire(byte[] data)
    {
        Fire msg = global::Fire.Parser.ParseFrom(data);
        int seat = msg.Seatid;
        if (seat + 1 == myGun || seat < 0 || seat > 3 || panelGunList[seat] == null)
        {
            return;
        }
        GunBehaviour gun = panelGunList[seat];
        gun.rotateAngel = msg.Angle;
        gun.gunObj.transform.localEulerAngles = new Vector3(0, 0, msg.Angle);
        gun.DoFire(seat + 1, msg.Angle, gun.PanDuanStatus(), false, msg.Bulletid);
    }

    public void StopFaPao()
    {
        isPressing = false;
    }

    public void OnAutoValueChange()
    {
        isAuto = !isAuto;
        ShowAuto();
    }

    public void CloseAuto()
    {
        isAuto = false;
        ShowAuto();
    }

    private void ShowAuto()
    {
        if (myGun != 0 && panelGunList[myGun - 1] != null)
        {
            panelGunList[myGun - 1].ShowAutoEffect(isAuto);
        }
    }

    // Frenzy (狂暴): faster bullets on the local seat.
    public void SetCrazy(bool crazy)
    {
        if (myGun != 0 && panelGunList[myGun - 1] != null)
        {
            panelGunList[myGun - 1].SetBisEnergy(crazy);
        }
    }
    #endregion

    #region Lock
    public void SelfOnLockFish(FishBehaviour fish)
    {
        lockFish = fish;
        panelGunList[myGun - 1].LockFish(fish);
    }

    public void SelfUnLockFish()
    {
        lockFish = null;
        if (myGun != 0 && panelGunList[myGun - 1] != null)
        {
            panelGunList[myGun - 1].UnLockFish();
        }
    }

    // A robot seat whose lock prop runs locks the best fish on screen.
    public void RobotLock(int seatId)
    {
        FishBehaviour fish = FishMgr.Get().SelectRateMaxFish();
        if (fish != null)
        {
            panelGunList[seatId].LockFish(fish);
        }
    }

    // The lock prop's end time (FishMgr auto-locks after a skill while it is positive).
    public void SuoDingTimer(long lockEnd)
    {
        serverTime = lockEnd;
    }
    #endregion

    /// <summary>
    /// The combined skill of the local cannon: touch is blocked while its effect plays, and the
    /// fish in its area are reported (FishMgr.UseSkill restores the gun 4.5 s later).
    /// </summary>
    public void UseSkill(float angle)
    {
        GunBehaviour gun = panelGunList[myGun - 1];
        if (banTouch != null)
        {
            banTouch.SetActive(true);
        }
        bCanFire = false;
        StopFaPao();
        SelfUnLockFish();
        gun.PlaySkillVFX();
        FishMgr.Get().UseSkill(myGun, gun.gunObj.transform.position, gun.firePosition.transform.position, gun.gunPiFuIndex);
    }

    #region Messages to the server
    /// <summary>
    /// Fish a bullet (bulletId) or a skill (-1) hit; owner is the player a robot shoots for, -1
    /// for the local player.
    /// </summary>
    public void HitFishToService(int bulletId, int count, List<int> fishIds, long owner)
    {
        JsonArray ids = new JsonArray();
        for (int i = 0; i < fishIds.Count; i++)
        {
            ids.Add(fishIds[i]);
        }
        JsonObject jo = new JsonObject();
        jo["bulletId"] = bulletId;
        jo["count"] = count;
        jo["fishIds"] = ids;
        jo["owner"] = owner;
        SendJson(MSG_HIT_FISH, jo.ToString());
    }

    public void LockFishToService(int fishIndex)
    {
        SendJson(MSG_LOCK_FISH, fishIndex.ToString());
    }

    public void UseHuoZhongToService(int count)
    {
        SendJson(MSG_USE_HUOZHONG, count.ToString());
    }

    private static void SendJson(int msgId, string value)
    {
        JsonMessage json = new JsonMessage();
        json.Value = value;
        var strm = new System.IO.MemoryStream();
        var output = new Google.Protobuf.CodedOutputStream(strm);
        json.WriteTo(output);
        output.Flush();
        NetManager.Get().SendMsg(msgId, strm.ToArray());
    }
    #endregion
}
