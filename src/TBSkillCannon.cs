/*
 * Skill cannon that fires through a TBBullentBehaviour after a prepare phase. Fire runs the base
 * step, replaces any running coroutine with DelayFire, and for the local player announces the
 * skill to the server. DelayFire shows the prepare effect, keeps isPrepareFiring set while the
 * counter runs, then fires the bullet and shows the firing effect.
 */
using System.Collections;
using DG.Tweening;
using NorvaBex;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using NorvaBex.GameClient.Network;
using UnityEngine;
using UnityEngine.UI;

public class TBSkillCannon : BaseFunctionCannon
{
    [SerializeField] private TBBullentBehaviour _cannonBehaviour;
    [SerializeField] private GameObject m_goCounter;
    [SerializeField] private Text m_textCounter;

    private float _currentCounterTime;
    protected override void Awake()
    {
        base.Awake();
        // The counter text starts hidden; DelayFire shows it only for the local player.
        m_textCounter.SetActive(false);
    }

    public override void Init(int type, GunBehaviour gun, int seatId, Vector3 pos, Vector3 angle)
    {
        base.Init(type, gun, seatId, pos, angle);
        _cannonBehaviour.SetActive(true);
        _cannonBehaviour.Init();
    }

    public override void InitUI()
    {
        base.InitUI();
        _cannonBehaviour.ShowRotateEffect();
    }

    public override void Fire(float angle, bool isBackRow, bool isOpenOrRefresh,bool isGunLive)
    {
        base.Fire(angle, isBackRow, isOpenOrRefresh, isGunLive);
        // This stops every coroutine on the component, including the base AutoFire countdown,
        // before DelayFire starts.
        StopAllCoroutines();
        StartCoroutine(DelayFire(angle, isBackRow));
        if (isPlayer)
        {
            // isGunLive is not forwarded, so it is sent as true.
            SendToServeinit(angle, isBackRow, isOpenOrRefresh);
        }
    }

    private IEnumerator DelayFire(float angle, bool isBackRow)
    {
        m_textCounter.SetActive(isPlayer);
        _cannonBehaviour.ShowPrepareFireEffect();
        // With the counter starting at 0 the loop body is skipped, so firing follows in the same
        // frame that the prepare effect starts.
        _currentCounterTime = 0;
        _cannonBehaviour.isPrepareFiring = true;
        while (_currentCounterTime > 0f)
        {
            m_textCounter.text = _currentCounterTime.ToString();
            yield return new WaitForSeconds(1f);
            _currentCounterTime--;
        }
        _cannonBehaviour.isPrepareFiring = false;
        m_textCounter.SetActive(false);
        _cannonBehaviour.Fire(angle, isBackRow);
        _cannonBehaviour.ShowFiringEffect();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_textCounter.SetActive(false);
    }
}
