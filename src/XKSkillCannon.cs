/*
 * Skill cannon whose bullet behaviour does the firing, with a power bar shown under it. InitUI
 * places and fills the bar and starts the entrance and continuous effects, and Fire hands all fire
 * parameters on to XKBullentBehaviour.StartFire after the base step.
 */
using DG.Tweening;
using NorvaBex;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using UnityEngine;

public class XKSkillCannon : BaseFunctionCannon
{
    [SerializeField] private GameObject m_goPower;
    [SerializeField] private RectTransform m_imgPower;
    [SerializeField] private XKBullentBehaviour _cannonBehaviour;

    protected override void Awake()
    {
        base.Awake();
        m_goPower.SetActive(false);
    }

    public override void Init(int type, GunBehaviour gun, int seatId, Vector3 pos, Vector3 angle)
    {
        base.Init(type, gun, seatId, pos, angle);
        _cannonBehaviour.SetActive(true);
    }

    public override void InitUI()
    {
        base.InitUI();
        // GetPowerPos returns (0, 5) for every seat.
        m_goPower.GetComponent<RectTransform>().anchoredPosition = GetPowerPos(seatId);
        m_goPower.SetActive(true);
        // The bar starts full.
        SetPowerShow(100);
        _cannonBehaviour.ShowContinuousEffect(true);
        _cannonBehaviour.PlayEffect(1);
        _cannonBehaviour.ShowchuchangEffect();
    }

    private Vector2 GetPowerPos(int seatId)
    {
        switch (seatId)
        {
            case 0:
            case 2: return new Vector2(0, 5f);
            default: return new Vector2(0, 5f);
        }
    }

    public override void Fire(float angle, bool backRow, bool isOpenOrRefresh, bool isGunLive)
    {
        base.Fire(angle, backRow, isOpenOrRefresh, isGunLive);
        // Unlike TBSkillCannon, nothing is sent to the server here; any messages come from
        // XKBullentBehaviour.
        _cannonBehaviour.StartFire(angle, backRow, isOpenOrRefresh, isGunLive);
    }
    
    public void SetPowerShow(int num)
    {
        // Scales a 0–100 value onto a 122-unit-wide bar: 100 gives 122 and 50 gives 61, while the
        // height stays the same.
        float width = (float)num / 100 * 122;
        m_imgPower.sizeDelta = new Vector2(width, m_imgPower.sizeDelta.y);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_goPower.SetActive(false);
    }
}
