/*
 * Drives one projectile of a skill cannon through its launch, flight and explosion. Init plays the
 * acceleration animation and schedules the idle loop, Fire sets the position, angle and launch
 * velocity, and every Update moves it and bounces it off the screen bounds. Four seconds into the
 * flight, the speed is cut along a curve over three more seconds and the explosion animation
 * starts. When the curve input reaches one, the bomb effect shows and the parent cannon's
 * OnSkillEnd runs. Particle groups in m_goParticleList are switched by index throughout, so the
 * list needs at least six entries, and OnDisable resets the flight state so the object can be
 * fired again.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using UnityEngine;
using Google.Protobuf;
using Spine.Unity;


public class TBBullentBehaviour : MonoBehaviour
{
    #region 属性
    [SerializeField]
    private SkeletonGraphic m_spineAni;
    private readonly string at_jiaSu = "jiasu";
    private readonly string at_daiji = "daiji";
    private readonly string at_zhakai = "zhakai";
    /// <summary>
    /// Fire sets this and ControlSpeed clears it, so the explosion animation is started only once
    /// per flight.
    /// </summary>
    private bool isDestorying = false;
    private float _limitX = 0;
    private float _limitY = 0;
    private float _adaptionScaleY;
    private Vector3 _speed;
    /// <summary>
    /// Launch speed in world units per second; ControlSpeed shrinks _speedValue down from it.
    /// </summary>
    private float _startSpeed = 12;
    private float _speedValue = 0;
    /// <summary>
    /// True from Fire until the slowdown curve ends; it gates ControlSpeed and the trigger
    /// handling, and it makes a second Fire return early.
    /// </summary>
    private bool _isFlying = false;
    [SerializeField]
    private AnimationCurve _curve;
    float _currentTime = 0;

    [SerializeField]
    private TBSkillCannon _CannonParent;
    [SerializeField]
    private Transform[] m_goParticleList;

    private float _normalRotateSpeed = 1f;
    private float _currentRoatateSpeed;

    public bool isRotate { get; set; } = false;

    [SerializeField]
    private AnimationCurve _rotateCurve;
    private bool _isPreparedFiring = false;
    public bool isPrepareFiring
    {
        get { return _isPreparedFiring; }
        // Setting either value also turns isRotate on.
        set
        {
            isRotate = true;
            _isPreparedFiring = value;
        }
    }
    private float currentTimeForPrepareFiring = 0;
    #endregion

    #region 方法
    void Start()
    {
        // 由于碰撞范围调整0.8，因此界限也需要进行缩放
        _limitX = ResolutionMgr.Get().curLimitX - 0.8f;
        _limitY = ResolutionMgr.Get().limitY - 0.8f;
        // MoveLogic multiplies only the vertical bound by this factor.
        _adaptionScaleY = ResolutionMgr.Get().adaptionScaleY;
    }


    /// <summary>
    /// Makes the particle switch at the four-second mark happen once per Init.
    /// </summary>
    private bool m_isPlayHuoyan = false;
    /// <summary>
    /// 进入加速， 2秒后播放待机
    /// </summary>
    public void Init()
    {
        m_isPlayHuoyan = false;
        m_spineAni.gameObject.SetActive(true);
        m_spineAni.AnimationState.SetAnimation(0, at_jiaSu, false);

        // The call is made by method name, so renaming DelayPayDaiji silently stops the idle loop.
        Invoke("DelayPayDaiji", 2);
        // Turns index 0 on and indexes 2–5 off; index 1 keeps its current state.
        PlayEffect(m_goParticleList[0], true);
        PlayEffect(m_goParticleList[2], false);
        PlayEffect(m_goParticleList[3], false);
        PlayEffect(m_goParticleList[4], false);
        PlayEffect(m_goParticleList[5], false);
    }

    void Update()
    {
        MoveLogic();
        ControlSpeed();
    }

    /// <summary>
    /// 发射
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="backRow"></param>
    public void Fire(float angle, bool backRow)
    {
        if (_isFlying)
        {
            return;
        }
        _isFlying = true;
        isDestorying = true;
        float a = angle;
        if (PanDuanStatus(_CannonParent.seatId))
        {
            a += 180;
        }

        GlobalCSharpCallLua.Get().PlayAudio("fapao");

        // 是否后排发射
        angle = backRow ? angle + 180 : angle;
        Vector3 pos = transform.position;
        pos = new Vector3(pos.x, pos.y, 0);
        // The start speed is restored here because ControlSpeed shrinks _speedValue during the
        // previous flight.
        _speedValue = _startSpeed;
        _speed = GetSpeedVec(_speedValue, angle, backRow);
        transform.position = pos;
        transform.localEulerAngles = new Vector3(0, 0, angle);
        gameObject.SetActive(true);

        PlayEffect(m_goParticleList[4], true);
    }

    /// <summary>
    /// 根据角度、速度得到发射方向的向量
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSpeedVec(float speed, float angle, bool isBackRow)
    {
        // Example: Fire with angle 0 and backRow true passes 180 here; down rotated by 180° is up,
        // and the negation gives (0, -12, 0), straight down, while the front row at angle 0 gets
        // (0, 12, 0).
        Vector3 dir = isBackRow ? Vector3.down : Vector3.up;
        Quaternion q = new Quaternion { eulerAngles = new Vector3(0, 0, angle) };
        dir = q * dir;
        if (!isBackRow)
        {
            return speed * dir.normalized;
        }
        else
        {
            return -speed * dir.normalized;
        }
    }  
    /// <summary>
    /// 根据座位ID判断状态是发射上还是下
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>


    public bool PanDuanStatus(int index)
    {
        bool isUp = false;
        // Adding one to the main role's seat puts it on the same scale as index. Example: with
        // myid 1, index 4 gives true; with myid 3, index 4 gives false; an equal index always
        // gives false.
        int myid = NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) + 1;
        if (index != myid)
        {
            if (myid <= 2)
            {
                if (index >= 3)
                {
                    isUp = true;
                }
            }
            else
            {
                if (index <= 2)
                {
                    isUp = true;
                }
            }
        }
        return isUp;
    }
    /// <summary>
    /// 移动逻辑
    /// </summary>
    public void MoveLogic()
    {
        // A Lerp with t = 1.0 returns its second argument, so this is a plain step of velocity
        // times smoothed frame time.
        transform.position = Vector3.Lerp(transform.position, transform.position + _speed * Time.smoothDeltaTime, 1.0f);
        float positionX = transform.position.x;
        float positionY = transform.position.y;
        float speedX = _speed.x;
        float speedY = _speed.y;
        // The speed sign check reverses only outward motion, so an object still past the limit
        // after a bounce is not flipped back; the return skips the side check for this frame.
        if (positionY > _limitY * _adaptionScaleY && speedY > 0 || positionY < -_limitY * _adaptionScaleY && speedY < 0)
        {
            _speed.y = -1 * speedY;
            ShowCrashEffect(transform.position);
            return;
        }
        if (positionX > _limitX && speedX > 0 || positionX < -_limitX && speedX < 0)
        {
            _speed.x = -1 * speedX;
            ShowCrashEffect(transform.position);
        }
    }

    /// <summary>
    /// 控制速度
    /// </summary>
    private void ControlSpeed()
    {
        if (!_isFlying)
        {
            return;
        }
        // 秒表开始计时
        _currentTime += Time.deltaTime;
        if (_currentTime >= 4)
        {
            if (!m_isPlayHuoyan)
            {
                m_isPlayHuoyan = true;

                PlayEffect(m_goParticleList[5], true);
                PlayEffect(m_goParticleList[1], false);
                PlayEffect(m_goParticleList[4], false);

                // Index 5 is switched off again 2.8 seconds after it starts.
                StartCoroutine(Delay(2.8f, () => {
                    PlayEffect(m_goParticleList[5], false);
                }));
            }


            // Example: at _currentTime 5.5, cruveValue is 0.5; if the curve gives 0.25 there,
            // _speedValue is 0.75 × 12 = 9, and the velocity keeps its direction with length 9.
            float cruveValue = (_currentTime - 4) / 3;
            float percentage = _curve.Evaluate(cruveValue);
            _speedValue = (1 - percentage) * _startSpeed;
            _speed = _speed.normalized * _speedValue;


            if (isDestorying)
            {
                m_spineAni.AnimationState.SetAnimation(0, at_zhakai, false);
                isDestorying = false;
            }

            // Reached seven seconds into the flight; clearing _isFlying stops further slowdown and
            // collision handling.
            if (cruveValue >= 1)
            {
                ShowBombEffect();
                _isFlying = false;
                _CannonParent.OnSkillEnd();
            }
        }
    }

    /// <summary>
    /// 设置炮弹方向
    /// </summary>
    public void SetRotation(Vector3 dir)
    {
        Quaternion q;
        q = Quaternion.identity;
        // Only the z angle of the up-to-dir rotation is applied.
        q.SetFromToRotation(Vector3.up, dir);
        transform.localEulerAngles = new Vector3(0, 0, q.eulerAngles.z);
    }

    /// <summary>
    /// 碰撞逻辑
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!_isFlying)
        {
            return;
        }
        // 只和鱼碰撞
        if ((1 << other.gameObject.layer & LayerMask.GetMask("Layer8")) > 0)
        {
            // Only the owning player's cannon reports hits; every client still shows the hit
            // effect below.
            if (_CannonParent.isPlayer)
            {
                _CannonParent.BulletHitFish(transform.position, other.gameObject);
            }
            // 做个假的效果
            EffectMgr.Get().CreateEffect(transform.position, EffectType.EFFECT_TONGBAOGUI_HITFISH);
        }
    }

    /// <summary>
    /// 延迟播放待机
    /// </summary>
    public void DelayPayDaiji()
    {
        m_spineAni.AnimationState.SetAnimation(0, at_daiji, true);

        if(_CannonParent.isPlayer)
        {
            GlobalCSharpCallLua.Get().PlayAudio("tongbao06");
            StartCoroutine(LoopMusic());
        }
    }

    /// <summary>
    /// Replays the sound every 1.8 seconds by chaining a new coroutine, and stops once Fire sets
    /// _isFlying.
    /// </summary>
    IEnumerator LoopMusic()
    {
        yield return new WaitForSeconds(1.8f);
        if (!_isFlying)
        {
            GlobalCSharpCallLua.Get().PlayAudio("tongbao06");
            StartCoroutine(LoopMusic());
        }
    }

    public void ShowRotateEffect()
    {
        PlayEffect(m_goParticleList[1], true);
    }

    public void ShowPrepareFireEffect()
    {
        ShowRotateEffect();
        PlayEffect(m_goParticleList[2], true);

        if(_CannonParent.isPlayer)
        {
            // The idle loop sound is stopped before the prepare-fire sounds play.
            GlobalCSharpCallLua.Get().StopAudio("tongbao06");
            GlobalCSharpCallLua.Get().PlayAudio("tongbao01");
            GlobalCSharpCallLua.Get().PlayAudio("tongbao07");
        }
    }

    public void ShowFiringEffect()
    {
        PlayEffect(m_goParticleList[2], false);
    }

    private void ShowBombEffect()
    {
        PlayEffect(m_goParticleList[1], false);
        // The skeleton is hidden, and Init shows it again.
        m_spineAni.gameObject.SetActive(false);
        PlayEffect(m_goParticleList[3], true);

        GlobalCSharpCallLua.Get().PlayAudio("tongbao03");
    }

    private void ShowCrashEffect(Vector3 pos)
    {
        GlobalCSharpCallLua.Get().ShakeScene("small");
        EffectMgr.Get().CreateEffect(pos, EffectType.EFFECT_TONGBAOGUI_PENGZHUANG);

        GlobalCSharpCallLua.Get().PlayAudio("tongbao04");
    }

    /// <summary>
    /// Every direct child of tr needs a ParticleSystem, or the Play call throws; Play(true) also
    /// plays nested systems.
    /// </summary>
    private void PlayEffect(Transform tr, bool isPlay)
    {
        if (!isPlay)
        {
            Utilss.SetActive(tr, false);
            return;
        }
        Utilss.SetActive(tr, true);
        foreach (Transform item in tr)
        {
            item.GetComponent<ParticleSystem>().Play(true);
        }
    }

    IEnumerator Delay(float delayTime, Action action)
    {
        yield return new WaitForSeconds(delayTime);
        action?.Invoke();
    }

    private void ControlIconRotate()
    {
        float speed = 0;
        // While preparing to fire, the speed is twice the rotate-curve value over the first five
        // seconds plus the base speed, and 0 after that. In flight it is a third of the current
        // speed, and otherwise it is the base speed.
        if (isRotate)
        {
            if (isPrepareFiring)
            {
                currentTimeForPrepareFiring += Time.deltaTime;

                if (currentTimeForPrepareFiring <= 5)
                {
                    speed = _rotateCurve.Evaluate(currentTimeForPrepareFiring / 5) * 2;
                    speed += _normalRotateSpeed;
                }
            }
            else
            {
                if (_isFlying)
                {
                    speed = _speedValue / 3f;
                }
                else
                {
                    speed = _normalRotateSpeed;
                }
            }
        }

        SetIconRotate(speed);
    }

    private void SetIconRotate(float speed)
    {
        // Each call halves the gap to the target speed.
        _currentRoatateSpeed = Mathf.Lerp(_currentRoatateSpeed, speed, 0.5f);
        var rotation = Vector3.forward * 10 * speed;
    }

    #endregion

    private void OnDisable()
    {
        // Clears the flight timer and flags so the next Init and Fire start from a fresh state.
        _currentTime = 0;
        _isFlying = false;

        m_spineAni.gameObject.SetActive(false);
        isRotate = false;
        currentTimeForPrepareFiring = 0;
    }
}
