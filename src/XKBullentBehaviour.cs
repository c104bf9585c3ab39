/*
 * Runs a beam cannon on a 20-second power budget. StartFire aims it, and on the first open it
 * plays the firing animation; for the local player it also starts a rectangle hit test that
 * repeats every 0.3 seconds. Update drains the power: at four seconds left it plays the end
 * effect, and at zero it tells the server and calls GunLeave, which lowers the gun and hides this
 * object. For other players' cannons, power drains at double rate after StartFire, and ClosePart
 * runs eight seconds later. PlayEffect switches the visual groups by type number, and OnDisable
 * restores the full power.
 */
using DG.Tweening;
using Google.Protobuf;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class XKBullentBehaviour : MonoBehaviour
{
    #region 属性
    [SerializeField]
    private Transform m_vfxdianliu;
    [SerializeField]
    private Transform m_vfxyan;
    [SerializeField]
    private Transform m_vfxdianliu1;
    [SerializeField]
    private Transform m_vfxjuguangKai;
    [SerializeField]
    private Transform m_vfxjuguangjieshu;

    float _currentTimePerShow = 0;
    /// <summary>
    /// Remaining power in seconds, counted down from _totalShowTime; Start and OnDisable reset it.
    /// </summary>
    float _currentShowTime;
    private float _totalShowTime = 20;
    private float _speed = 1;
    bool PowerChange=false;
    [SerializeField]
    private Transform _firePos;
    [SerializeField]
    private XKSkillCannon _CannonParent;
    [SerializeField]
    private SkeletonGraphic m_spineAni;

    /// <summary>
    /// True from the first open in StartFire until the power runs out or GunLeave runs;
    /// RectangleCollider cancels itself when it is false.
    /// </summary>
    bool hasFapao;
    /// <summary>
    /// Set once the end effect has played, and it blocks a new fire until PlayEffect(1) clears it.
    /// </summary>
    private bool m_closeFapao;

    private float xDistance = 1f;
    #endregion

    #region 方法
    void Start()
    {
        _currentShowTime = _totalShowTime;
        PowerChange = false;
        hasFapao = false;
        m_spineAni.AnimationState.SetCompleteEvent(NormalSpineCom);
    }

    public void NormalSpineCom(Spine.TrackEntry trackEntry)
    {
        // When the one-shot fire animation completes, the looping mid-fire animation takes over.
        if (trackEntry.ToString() == "fapao")
        {
            m_spineAni.AnimationState.SetAnimation(0, "fapaozhong", true);
        }
    }

    void Update()
    {
        if (_CannonParent.isPlayer)
        {
            // 子弹还没旋转回来之前，不做能量显示控制
            if (!GunMgr.Get().bIsFiringPeriod)
            {
                return;
            }

            // 发炮开始能量减少快一点
            if (hasFapao)
            {
                _speed = 2f;
            }
            else
            {
                _speed = 1f;
            }
            // Example: while firing, one real second removes two; with 10 seconds left, the
            // display shows (10 / 20) × 100 = 50, and the cast truncates.
            _currentShowTime -= Time.deltaTime * _speed;
            _CannonParent.SetPowerShow((int)((_currentShowTime / _totalShowTime) * 100));
            if (_currentShowTime <= 4 && !m_closeFapao)
            {
                m_closeFapao = true;
                PlayEffect(3);
            }
            // The hasFapao check makes the server message and GunLeave happen once.
            if (_currentShowTime <= 0 && hasFapao)
            {
                hasFapao = false;
                _CannonParent.SendToServeinit(0, false, true, false);
                GunLeave();
            }
        }
        if(PowerChange && !_CannonParent.isPlayer)
        {
            // Other players' cannons drain at double rate without the firing-period check.
            _currentShowTime -= Time.deltaTime*2;
            _CannonParent.SetPowerShow((int)((_currentShowTime / _totalShowTime) * 100));
        }

    }

    public void CloseJuguangKai()
    {
        Utilss.SetActive(m_vfxjuguangKai, false);
    }

    public void PlayEffect(int type)
    {
        // 切换类型时，把上一次的值解除，
        Utilss.SetActive(m_vfxjuguangjieshu, type == 3);

        if(type == 1)
        {
            hasFapao = false;
            m_closeFapao = false;
        }
        else if(type == 3)
        {
            // The opening glow goes off after 0.5 seconds, and the idle animation starts after 0.7
            // seconds.
            Invoke("CloseJuguangKai", 0.5f);

            /// 播残渣
            StartCoroutine(Delay(0.7f, ()=>{
                ShowRestEffect();
            }));
        }

        Utilss.SetActive(m_vfxdianliu, type == 1 || type == 3);
        Utilss.SetActive(m_vfxyan, type == 1);
        Utilss.SetActive(m_vfxdianliu1, type == 2);
        Utilss.SetActive(m_vfxjuguangKai, type == 2 || type == 3);
    }

    public void ClosePart()
    {
        PowerChange = false;
        _CannonParent.SetPowerShow(0);
        PlayEffect(3);
    }

    public void StartFire(float angle, bool backRow, bool isOpenOrRefresh, bool isGunLive)
    {
        // A non-player cannon that is reported as not live leaves at once.
        if (!isGunLive && !_CannonParent.isPlayer)
        {
            GunLeave();
            return;
        }
        if (isOpenOrRefresh)
        {
            transform.localEulerAngles = new Vector3(0, 0, angle);
            // Only the first open starts firing; later refresh calls just re-aim.
            if (!hasFapao && !m_closeFapao)
            {
                hasFapao = true;
                PlayEffect(2);
                GlobalCSharpCallLua.Get().PlayAudio("xukong01");
                ShowFiringEffect();

                if (!_CannonParent.isPlayer)
                {
                    Invoke("ClosePart", 8);
                    PowerChange = true;
                }

            }
            // The IsInvoking check keeps repeated opens from stacking hit tests.
            if (_CannonParent.isPlayer && !IsInvoking("RectangleCollider"))
            {
                InvokeRepeating("RectangleCollider", 0, 0.3f);
            }
        }

        if (_CannonParent.isPlayer)
        {
            // The player reports every call, including refreshes, to the server.
            _CannonParent.SendToServeinit(angle, false, isOpenOrRefresh, true);
        }
    }

    public void RectangleCollider()
    {
        if (!hasFapao)
        {
            CancelInvoke("RectangleCollider");
            return;
        }

        Vector3 endPos = transform.position;
        Vector3 startPos = _firePos.transform.position;

        // Tests a band xDistance wide between the fire point and this transform, and returns fish
        // ids.
        List<int> fishList = FishMgr.Get().RectangleCollider(_CannonParent.seatId, endPos, startPos, xDistance);

        foreach(var item in fishList)
        {
            FishBehaviour fish = FishMgr.Get().GetFishById(item);

            // Ids with no fish are skipped for damage, but the full list still goes to the server.
            if (fish == null) continue;

            fish.TakeDamage(_CannonParent.isPlayer);
        }

        _CannonParent.SendToServeKillFish(fishList);
    }

    void GunLeave()
    {
        hasFapao = false;
        ShowFireEndEffect();
        // The callback ends the skill and hides this object, which runs OnDisable.
        GunMgr.Get().panelGunList[_CannonParent.seatId].MoveUpDownNormalCannon(true, () => {
            _CannonParent.OnSkillEnd();
            gameObject.SetActive(false);
        }, _CannonParent.transform);
        CancelInvoke("RectangleCollider");
    }

    public void ShowContinuousEffect(bool isShow)
    {
        Utilss.SetActive(m_spineAni.transform, isShow);
    }
    public void ShowRestEffect()
    {
        m_spineAni.AnimationState.SetAnimation(0, "daiji", true);
    }
    public void ShowchuchangEffect()
    {
        m_spineAni.AnimationState.SetAnimation(0, "chuchang", true);
    }
    void ShowFiringEffect()
    {
        m_spineAni.AnimationState.SetAnimation(0, "fapao", false);
    }
    void ShowFireEndEffect()
    {
        m_spineAni.AnimationState.SetAnimation(0, "jieshufapao", false);
    }
    #endregion

    IEnumerator Delay(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action?.Invoke();
    }

    /// <summary>
    /// 必须用OnDisable, 因为需要重置状态
    /// </summary>
    private void OnDisable()
    {
        PowerChange = false;
        _currentShowTime = _totalShowTime;
        CancelInvoke("RectangleCollider");
        ShowchuchangEffect();
        PlayEffect(4);
        // PlayEffect(4) turned every group off, so this turns one group back on for the next
        // spawn.
        Utilss.SetActive(m_vfxdianliu, true);
    }
}
