/*
 * Base for seat-bound skill cannons. Init places the cannon and decides, from the main role's
 * seat, whether it belongs to the local player, and InitUI then shows that player's tip and gold
 * counter. Firing starts either through StartFire or after the AutoFire countdown, and both paths
 * end in the virtual Fire that subclasses extend. Protobuf messages tell the server when the skill
 * starts, which fish it hits and when it ends. OnSkillEnd moves the seat's normal cannon back
 * through GunMgr and, for the local player, clears GunMgr's skill flags and restores the auto-fire
 * setting stored by GetAutoFireState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Google.Protobuf;
using NorvaBex;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using UnityEngine;
using UnityEngine.UI;

public class BaseFunctionCannon : MonoBehaviour
{
    [SerializeField] private GameObject m_goTip;
    [SerializeField] private Text m_textAutoFireCounter;
    /// <summary>
    /// Seconds left before the skill fires by itself; AutoFire counts it down once per second.
    /// </summary>
    private float _currentTimeForAutoFire;
    private Coroutine m_coroutineAutoFire;

    [SerializeField] private GameObject m_goGold;
    [SerializeField] private Text m_textGoldNum;
    /// <summary>
    /// Running total shown in the gold text; Init resets it to 0 and SetGoldNumShow adds to it.
    /// </summary>
    private int _curentGoldNum;

    [HideInInspector] public int type;
    [HideInInspector] public GunBehaviour currentGun;
    [SerializeField] private Transform _cannonObj;

    public bool isPlayer { get; set; }

    public int seatId { get; private set; }
    /// <summary>
    /// Auto-fire setting stored by GetAutoFireState and read back by SetAutoFireState when the
    /// skill ends.
    /// </summary>
    private bool m_boolAutoFireState;

    /// <summary>
    /// Tip and gold panels start hidden so that only InitUI, for the local player, shows the tip.
    /// </summary>
    protected virtual void Awake()
    {
        m_goTip.SetActive(false);
        m_goGold.SetActive(false);
    }

    public virtual void Init(int type, GunBehaviour gun, int seatId, Vector3 pos, Vector3 angle)
    {
        _curentGoldNum = 0;
        _cannonObj.transform.position = pos;
        _cannonObj.transform.localEulerAngles = angle;
        this.type = type;
        currentGun = gun;
        this.seatId = seatId;
        // The cannon belongs to the local player when the main role's "SeatID" matches this seat;
        // later server messages and GunMgr flag changes depend on this.
        isPlayer = NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) == seatId;
    }

    /// <summary>
    /// Only the local player's cannon gets the tip (placed at world origin), a gold text reset to
    /// "0", and a gold panel placed per seat by GetGoldPos.
    /// </summary>
    public virtual void InitUI()
    {
        if (isPlayer)
        {
            m_goTip.transform.position = Vector3.zero;
            m_goTip.SetActive(true);
            m_textGoldNum.text = "0";
            m_goGold.GetComponent<RectTransform>().anchoredPosition = GetGoldPos();
        }
    }

    /// <summary>
    /// Restarts the countdown: any running AutoFire coroutine is stopped first, so repeated calls
    /// never stack two countdowns.
    /// </summary>
    public void DelayAutoFire(float angle, bool backRow, bool isOpenOrRefresh)
    {
        if (m_coroutineAutoFire != null)
        {
            StopCoroutine(m_coroutineAutoFire);
        }
        
        m_coroutineAutoFire = StartCoroutine(AutoFire(angle, backRow, isOpenOrRefresh));
    }

    private IEnumerator AutoFire(float angle, bool backRow, bool isOpenOrRefresh)
    {
        // Counts 20, 19 … 1 with one second per step, so StartFire runs about 20 seconds after
        // DelayAutoFire unless StartFire is called first.
        _currentTimeForAutoFire = 20;
        while (_currentTimeForAutoFire > 0f)
        {
            m_textAutoFireCounter.text = $"—{_currentTimeForAutoFire}s后将自动释放技能—";
            yield return new WaitForSeconds(1f);
            _currentTimeForAutoFire--;
        }
        StartFire(angle, backRow, isOpenOrRefresh);
    }

    /// <summary>
    /// Base step that every override calls first; for type 1 it stops GunMgr from allowing another
    /// function-fish skill.
    /// </summary>
    public virtual void Fire(float angle, bool backRow, bool isOpenOrRefresh, bool isGunLive = true)
    {
        if (type == 1)
        {
            GunMgr.Get().bCanuseFuncFishSkill = false;
        }
    }

    public void StartFire(float angle, bool backRow, bool isOpenOrRefresh, bool isGunLive = true)
    {
        // Stops the pending countdown so a manual fire is not followed by a second automatic one.
        if (m_coroutineAutoFire != null)
        {
            StopCoroutine(m_coroutineAutoFire);
        }
        if (m_goTip.activeInHierarchy)
        {
            m_goTip.SetActive(false);
        }
        if (isPlayer)
        {
            // Marks the firing period in GunMgr only for the local player; OnSkillEnd clears it
            // again.
            GunMgr.Get().bIsFiringPeriod = true;
        }
        Fire(angle, backRow, isOpenOrRefresh, isGunLive);
    }

    /// <summary>
    /// Sends SkillInit with the cannon type and the fire parameters packed as a JSON string inside
    /// the protobuf message.
    /// </summary>
    public void SendToServeinit(float angle, bool backRow, bool isOpenOrRefresh, bool isGunLive = true)
    {
        FishSkillInitData data = new FishSkillInitData();
        data.Type = type;
        var skillData = new SimpleJson.JsonObject()
        {
            ["seatId"] = seatId,
            ["angle"] = angle,
            ["backRow"] = backRow,
            ["isOpenOrRefresh"] = isOpenOrRefresh,
            ["isGunLive"] = isGunLive
        };
        data.JsonData = skillData.ToString();
        MemoryStream stream = new MemoryStream();
        CodedOutputStream output = new CodedOutputStream(stream);
        data.WriteTo(output);
        // The CodedOutputStream buffers its writes, so it is flushed before the MemoryStream is
        // copied to bytes.
        output.Flush();
        byte[] bytes = stream.ToArray();
        NetManager.Get().SendMsg((int)MSGhead.SkillInit, bytes);
    }
    
    /// <summary>
    /// Reuses the SkillInit message id; only the JSON body {"end": true} marks the end of the
    /// skill.
    /// </summary>
    public void SendToServeEnd()
    {
        FishSkillInitData data = new FishSkillInitData();
        data.Type = type;
        var skillData = new SimpleJson.JsonObject
        {
            ["end"] = true
        };
        data.JsonData = skillData.ToString();
        MemoryStream stream = new MemoryStream();
        CodedOutputStream output = new CodedOutputStream(stream);
        data.WriteTo(output);
        output.Flush();
        byte[] bytes = stream.ToArray();
        NetManager.Get().SendMsg((int)MSGhead.SkillInit, bytes);
    }

    /// <summary>
    /// Sends SkillCommit with the type and every index in the list, in order; an empty list sends a
    /// message with no indices.
    /// </summary>
    public void SendToServeKillFish(List<int> fishIndexList)
    {
        FishSkillCommitData fishSkillCommitData = new FishSkillCommitData()
        {
            Type = type
        };
        foreach (var index in fishIndexList)
        {
            fishSkillCommitData.FishIndex.Add(index);
        }

        MemoryStream stream = new MemoryStream();
        CodedOutputStream output = new CodedOutputStream(stream);
        fishSkillCommitData.WriteTo(output);
        output.Flush();
        byte[] bytes = stream.ToArray();
        NetManager.Get().SendMsg((int)MSGhead.SkillCommit, bytes);
    }

    public void BulletHitFish(Vector3 pos, GameObject objFish)
    {
        if (objFish == null)
        {
            return;
        }
        FishBehaviour fish = FishMgr.Get().GetFishByObj(objFish);
        // Hits on fish that are already dead or dying are ignored, so nothing is reported or
        // damaged twice.
        if (fish.isDead || fish.isDying)
        {
            return;
        }
        
        if (NetObjMgr.Instance.GetMainRole() == null)
        {
            return;
        }

        // Only the local player's cannon reports the kill to the server, but every cannon plays
        // the damage locally, passing isPlayer along.
        if (isPlayer)
        {
            SendToServeKillFish(new List<int>(){fish.fishIndex});
        }
        fish.TakeDamage(isPlayer);
    }

    /// <summary>
    /// Both branches finish by hiding this cannon after a GunMgr move of the normal cannon; the
    /// flag reset and auto-fire restore happen only for the local player.
    /// </summary>
    public virtual void OnSkillEnd()
    {
        if (type == 1)
        {
            // Type 1 first moves the normal cannon with the "SkillCannon1Bg" child of the seat's
            // panel, then hides this cannon and that background, and then moves the normal cannon
            // back.
            var skillBg = GunMgr.Get().panelGunList[seatId].transform.Find("SkillCannon1Bg");
            GunMgr.Get().panelGunList[seatId].MoveUpDownNormalCannon(true, () =>
            {
                if (isPlayer)
                {
                    SendToServeEnd();
                }
                gameObject.SetActive(false);
                skillBg.SetActive(false);
                // Flags are cleared only in this inner callback, after the second move has
                // finished.
                GunMgr.Get().panelGunList[seatId].MoveUpDownNormalCannon(false, () =>
                {
                    if (isPlayer)
                    {
                        GunMgr.Get().bIsEquipFuncCannon = false;
                        GunMgr.Get().bCanuseFuncFishSkill = false;
                        GunMgr.Get().bIsFiringPeriod = false;
                        SetAutoFireState();
                    }
                });
            }, skillBg);
        }
        else
        {
            // For the other types the end message is sent after the move, from inside the
            // callback, rather than before hiding.
            GunMgr.Get().panelGunList[seatId].MoveUpDownNormalCannon(false, () =>
            {
                gameObject.SetActive(false);
                if (isPlayer)
                {
                    GunMgr.Get().bIsEquipFuncCannon = false;
                    GunMgr.Get().bCanuseFuncFishSkill = false;
                    GunMgr.Get().bIsFiringPeriod = false;
                    SendToServeEnd();
                    SetAutoFireState();
                }
            });
        }
        
    }

    public virtual void SetCannonObjAngle(Vector3 angle)
    {
        _cannonObj.localEulerAngles = angle;
    }

    public virtual void SetCannonObjPos(Vector3 pos)
    {
        _cannonObj.position = pos;
    }

    /// <summary>
    /// The move starts after a one-second delay; when it completes, InitUI runs before the caller's
    /// end callback.
    /// </summary>
    public void DoCannonMove(float time, Vector3 targetPos, Action end)
    {
        _cannonObj.DOMove(targetPos, time).SetDelay(1).OnComplete(() =>
        {
            InitUI();
            end();
        });
    }

    /// <summary>
    /// Adds to the total rather than setting it: after Init, calls with 50 and then 30 show "80".
    /// </summary>
    public void SetGoldNumShow(int num)
    {
        _curentGoldNum += num;
        m_textGoldNum.text = _curentGoldNum.ToString();
    }

    /// <summary>
    /// Seats 0 and 2 put the gold panel at x = 245 and every other seat at x = -245, both at y =
    /// 105.
    /// </summary>
    private Vector2 GetGoldPos()
    {
        if (seatId == 0 || seatId == 2)
        {
            return new Vector2(245f, 105f);
        }
        return new Vector2(-245f, 105f);
    }


    /// <summary>
    /// Despite its name, this stores the given value; SetAutoFireState reads it when the skill
    /// ends.
    /// </summary>
    public void GetAutoFireState(bool value)
    {
        m_boolAutoFireState = value;
    }

    private void SetAutoFireState()
    {
        // Toggles GunMgr's auto mode only when it was stored as on and GunMgr is currently off, so
        // auto mode is never switched off here.
        if(m_boolAutoFireState && !GunMgr.Get().isAuto)
        {
            GunMgr.Get().OnAutoValueChange();
        }
    }

    /// <summary>
    /// Hides the tip and gold panels whenever the cannon is disabled, including the
    /// SetActive(false) in OnSkillEnd.
    /// </summary>
    protected virtual void OnDisable()
    {
        m_goTip.SetActive(false);
        m_goGold.SetActive(false);
    }
}
