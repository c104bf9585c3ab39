/*
 * Runs one pooled fish from setup to despawn. SetInfo resets the per-life flags, copies type data
 * from FishInfo, then sets sorting orders, colliders, the lock marker and speech. Each frame,
 * Update checks the screen bounds and hands the fish back to FishMgr once it has been seen and has
 * then left or finished its path. Update also watches for the fish's first entry when armed,
 * clears the hit tint and keeps the speech bubble above the fish. Die and DieBySameBomb disable
 * the colliders, stop movement, run the death animation and then SetDead, which waits dieDelay
 * before the despawn. CheckOutScreen reads fishMovement every frame, so fishMovement must be
 * assigned before the fish updates.
 */
using BansheeGz.BGSpline.Curve;
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Base fish: set up on spawn, sorting, flipping, on-screen tracking, hit flash, death and
    /// speech. Instances are pooled, so SetInfo must reset all per-life state.
    /// </summary>
    public class FishBehaviour : MonoBehaviour
    {
        [HideInInspector]
        public string fishName;
        [HideInInspector]
        public int fishType;
        [HideInInspector]
        public int contactFishType;
        [HideInInspector]
        public int fishIndex;
        /// <summary>
        /// Base sorting order from FishMgr for this type. Particles and "circle" sprites sit one
        /// below it and the lock marker one above it.
        /// </summary>
        [HideInInspector]
        public int fishOrder;
        /// <summary>
        /// Copied from FishInfo. A rate of 35 or less selects the fast death animation, and a rate
        /// of 60 or more allows the lock marker.
        /// </summary>
        [HideInInspector]
        public int rate;
        /// <summary>
        /// Per-type bounds used by checkComein and by the vertical despawn test. Only the y value
        /// is scaled by adaptionScaleY.
        /// </summary>
        [HideInInspector]
        public Vector2 limit;
        public FishMovement fishMovement;
        [HideInInspector]
        public Animator[] anis;
        /// <summary>
        /// Lock marker, created on the first SetSuoDing and kept as a child through pooled reuse.
        /// </summary>
        [HideInInspector]
        public GameObject suodingObj;
        [HideInInspector]
        public SpriteRenderer[] spriteRenderers;
        /// <summary>
        /// Stays null when there is no "ParticleUp" child, which is why SetInfo checks it for null.
        /// </summary>
        [HideInInspector]
        public Renderer[] partiUp_spriteRenderers;
        [HideInInspector]
        public BoxCollider2D[] boxCollider2ds;
        [HideInInspector]
        public CapsuleCollider2D[] capsuleCollider2ds;
        [HideInInspector]
        public CircleCollider2D[] circleCollider2ds;
        [HideInInspector]
        public bool isOutScreen;
        [HideInInspector]
        public bool isDying;
        [HideInInspector]
        public bool isDead;
        /// <summary>
        /// Becomes true on the first frame the fish is inside the visible area and is reset by
        /// SetInfo. Every despawn in CheckOutScreen requires it, so a fish spawned off screen is
        /// not removed before it enters.
        /// </summary>
        [HideInInspector]
        public bool hasShowed;
        /// <summary>
        /// Together with last, this times the hit tint that Update clears.
        /// </summary>
        [HideInInspector]
        public bool damageStart;
        [HideInInspector]
        public DateTime last = DateTime.Now;
        [HideInInspector]
        public Vector3 initialScale;
        public int PathId;
        [HideInInspector]
        public FishInfo fishInfo;
        /// <summary>
        /// Bubble created by ShowFishSpeak, repositioned every frame and returned to FishScoreMgr
        /// at the start of SetDead.
        /// </summary>
        [HideInInspector]
        public GameObject speakObj;
        /// <summary>
        /// Handles that let OnDisable stop these coroutines; only the DieBySameBomb path assigns
        /// them.
        /// </summary>
        Coroutine playFishDieAniIE;
        Coroutine setDeadIE;
        Coroutine diebBySameBombIE;
        /// <summary>
        /// Seconds that SetDead waits before the despawn. AniDefaultSet sets it again on every
        /// life.
        /// </summary>
        [HideInInspector]
        public float dieDelay = 0.6f;
        /// <summary>
        /// Margin from FishInfo, added to both the visible bounds and the despawn bounds.
        /// </summary>
        [HideInInspector]
        public float outScreenOffset;
        #region 生命周期相关
        /// <summary>
        /// Pooled instances keep what is cached here for every reuse. Colliders come from the root
        /// object only, while animators and sprites come from children.
        /// </summary>
        public virtual void Awake()
        {
            AniInit();
            // GetComponentsInChildren skips inactive children, so sprites that were inactive at
            // Awake are never sorted or tinted.
            spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            boxCollider2ds = GetComponents<BoxCollider2D>();
            capsuleCollider2ds = GetComponents<CapsuleCollider2D>();
            circleCollider2ds = GetComponents<CircleCollider2D>();
            // Taken once at Awake; OnSummon grows the fish back to it.
            initialScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            if (transform.Find("ParticleUp"))
            {
                partiUp_spriteRenderers = transform.Find("ParticleUp").GetComponentsInChildren<Renderer>();
            }
        }
        /// <summary>
        /// Virtual so that subclasses can change which animators are collected.
        /// </summary>
        public virtual void AniInit()
        {
            anis = GetComponentsInChildren<Animator>();
        }
        void Update()
        {
            // Runs first, so a fish despawned here still has its remaining steps run in the same
            // frame.
            CheckOutScreen();
            if (checkInFlag)
            {
                checkComein();
            }
            // A hit tint lasts about 230 ms before the colour is reset.
            if (damageStart)
            {
                // For example, a hit at time T keeps the tint until the first frame after T plus
                // 230 ms, and a new hit moves T forward.
                if ((DateTime.Now - last).TotalMilliseconds > 230)
                {
                    ResetFishColor();
                }
            }
            if (speakObj)
            {
                var posInUi = SuperUtils.SceneToUiPos(transform.position);
                // Places the bubble 60 UI units above the fish's converted screen position.
                speakObj.transform.localPosition = new Vector3(posInUi.x, posInUi.y + 60, 0);
            }
        }
        /// <summary>
        /// Listed types are drawn facing left or right by mirroring Y, not by rotation.
        /// </summary>
        public void SetFishMovement(FishMovement _fishMovement)
        {
            // Assigned before the mirror check because OpenMirrorCheck reads
            // fishMovement.isFromLeft. fishType here is whatever the latest SetInfo stored.
            fishMovement = _fishMovement;
            //鱼翻转
            if (fishType == 79 || fishType == 80 || fishType == 81 || fishType == 119 || fishType == 120 || fishType == 121 ||
                fishType == 102 || fishType == 103 || fishType == 109 || fishType == 104 || fishType == 105 || fishType == 106 ||
                fishType == 240 || fishType == 92 || fishType == 93 || fishType == 135 || fishType == 136 || fishType == 137 ||
                fishType == 138 || fishType == 139 || fishType == 148 || fishType == 149 || fishType == 150 || fishType == 151 ||
                fishType == 22 || fishType == 141 || fishType == 24 || fishType == 104 || fishType == 102 || fishType == 18 ||
                fishType == 142 || fishType == 145 || fishType == 143 || fishType == 146 || fishType == 107 || fishType >= 152 && fishType <= 157 ||
                fishType == 158 || fishType == 159 || fishType == 160 || fishType == 236 || fishType == 237 || fishType == 238 || fishType == 239 || fishType == 241) {
                OpenMirrorCheck();
            }
        }

        /// <summary>
        /// Stops death coroutines so a despawned fish does not run them again when reused.
        /// </summary>
        void OnDisable()
        {
            // All three handles are nulled so that a later check cannot stop a coroutine that has
            // already ended.
            if (playFishDieAniIE != null)
            {
                StopCoroutine(playFishDieAniIE);
                playFishDieAniIE = null;
            }
            if (setDeadIE != null)
            {
                StopCoroutine(setDeadIE);
                setDeadIE = null;
            }
            if (diebBySameBombIE != null)
            {
                StopCoroutine(diebBySameBombIE);
                diebBySameBombIE = null;
            }
        }
        void OnEnable()
        {

        }
        /// <summary>
        /// Visible means inside the screen limit plus outScreenOffset. A fish is despawned only
        /// after it has been seen once, either when its path ends or when it goes 2 units past the
        /// edge.
        /// </summary>
        public virtual void CheckOutScreen()
        {
            // For example, with curLimitX 9 and outScreenOffset 1, the fish counts as visible
            // while the absolute value of x is below 10.
            if (Mathf.Abs(transform.localPosition.x) < ResolutionMgr.Get().curLimitX + outScreenOffset &&
                Mathf.Abs(transform.localPosition.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY + outScreenOffset)
            {
                isOutScreen = false;
                if (!hasShowed)
                {
                    hasShowed = true;
                }
            }
            else {
                isOutScreen = true;
            }
            // A finished path despawns a fish that has been seen, even while it is still on
            // screen.
            if (fishMovement.isMoveEnd && hasShowed)
            {
                FishMgr.Get().DespawnSingleFish(this);
            }
            else if (Mathf.Abs(transform.localPosition.x) > ResolutionMgr.Get().curLimitX + 2 + outScreenOffset ||
                Mathf.Abs(transform.localPosition.y) > limit.y * ResolutionMgr.Get().adaptionScaleY + outScreenOffset)
            {
                if (hasShowed)
                {
                    // On desks of type 8, types 21 to 24 are kept even when off screen.
                    if(NetObjMgr.Instance.GetDesk()==null|| NetObjMgr.Instance.GetDesk().GetInt("Type") != 8|| fishType < 21 || fishType > 24){
                         FishMgr.Get().DespawnSingleFish(this);
                    }
                }
            }
        }
        /// <summary>
        /// Armed by showTransporter. While it is false, checkComein never runs.
        /// </summary>
        bool checkInFlag = false;
        bool isOpen = false;
        /// <summary>
        /// Once the fish first enters the screen, opens a gate effect on the nearest side edge,
        /// clamped to screen height, and removes it after 10 seconds. isOpen makes it fire once
        /// until showTransporter resets it.
        /// </summary>
        private void checkComein()
        {
            // Off the left side counts only when y is also within the vertical limit; off the
            // right side ignores y.
            Vector2 dir = Vector2.zero;
            if (transform.localPosition.x < -limit.x && Mathf.Abs(transform.localPosition.y) < limit.y * ResolutionMgr.Get().adaptionScaleY)
            {
                dir.x = -1f;
            }
            else if (transform.localPosition.x > limit.x)
            {
                dir.x = 1f;
            }
            else
            {
                dir.x = 0f;
            }
            if (transform.localPosition.y < -limit.y * ResolutionMgr.Get().adaptionScaleY)
            {
                dir.y = -1f;
            }
            else if (transform.localPosition.y > limit.y * ResolutionMgr.Get().adaptionScaleY)
            {
                dir.y = 1f;
            }
            else
            {
                dir.y = 0f;
            }
            // A zero dir means the fish is inside its limit box on both axes.
            if (dir == Vector2.zero && !isOpen)//是屏幕中的一員
            {
                isOpen = true;

                MB_Singleton<GlobalCSharpCallLua>.Get().DragonCome(fishType);

                SpawnPool gatePool = PoolManager.Pools["Transporter"];
                Transform gatePrefab = gatePool.prefabs["Transporter"];
                Transform parent = transform.parent;
                Transform inst = gatePool.Spawn(gatePrefab, parent);
                // The gate goes to the right edge for positive x; zero or negative x puts it on
                // the left edge.
                float x = transform.localPosition.x > 0 ? ResolutionMgr.Get().curLimitX : -ResolutionMgr.Get().curLimitX;
                // For example, with limitY 5, scale 1 and a fish at y 7, the gate is placed at y
                // 5.
                float y = Mathf.Clamp(transform.localPosition.y, -ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY, ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY);
                inst.transform.localPosition = new Vector3(x,y, transform.localPosition.z);
                // The gate is despawned after 10 seconds whatever happens to the fish in the
                // meantime.
                DOVirtual.DelayedCall(10, () =>
                {
                    gatePool.Despawn(inst);
                });
            }
        }
        /// <summary>
        /// Both arming and disarming clear isOpen, so after showTransporter(true) the next entry
        /// opens a new gate.
        /// </summary>
        public void showTransporter(bool flag)
        {
            checkInFlag = flag;
            isOpen = false;
        }

        /// <summary>
        /// Y sign flips for fish from the left and again for seats 3 and 4 (SeatID 2 and 3). For
        /// example, from the left in seat 3 the two flips cancel.
        /// </summary>
        public void OpenMirrorCheck(){
            // GetShort returns 0 when SeatID is absent, which takes the seat-1 branch.
            int   userIndex =NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0);
            // Mathf.Abs removes the current sign first, so repeated calls give the same result
            // instead of toggling.
            transform.localScale = new Vector3(transform.localScale.x, Mathf.Abs(transform.localScale.y) * ((fishMovement.isFromLeft ? -1 : 1)) * ((userIndex + 1 > 2) ? -1 : 1), transform.localScale.z);
            if(fishType==81 || fishType == 121 || fishType == 120 || fishType == 80 || fishType == 79 || fishType == 119){
                // Keeps this child sprite facing the same way when the parent is mirrored.
                transform.Find("VFX_HuaFei_QiPao/NewSprite").localScale = new Vector3((transform.localScale.y < 0 ? -1 : 1) * 0.3f, 0.3f, 0.3f);
            }
        }
        /// <summary>
        /// pathId defaults to -1 when the caller gives none.
        /// </summary>
        public virtual void SetInfo(int fishType, int fishIndex, FishInfo _fishInfo,int pathId = -1) {
            // Hidden first; SetSuoDing below decides whether it shows again.
            if (suodingObj != null)
            {
                suodingObj.SetActive(false);
            }
            // Clears the flags from the previous pooled life so that CheckOutScreen and the death
            // code start fresh.
            isOutScreen = false;
            isDying = false;
            isDead = false;
            hasShowed = false;
            fishInfo = _fishInfo;
            //添加飞盘修改大小的逻辑
            if (fishType == 146)
            {
                // Type 146 ends its death by scaling to zero, so its scale must be restored on
                // reuse.
                transform.localScale = new Vector3(1, 1, 1);
            }
            // The parameter shadows the field, so the check above uses the incoming type before
            // the field changes.
            this.fishType = fishType;
            this.fishIndex = fishIndex;
            belongType = fishInfo.belongType;
            contactFishType = (int)fishInfo.contactFishType;
            rate = fishInfo.rate;
            limit = fishInfo.limit;
            fishName = fishInfo.name;
            outScreenOffset = fishInfo.outScreenOffset;
            // Must come before the sorting loop, AniDefaultSet and SetSuoDing, which all read
            // fishOrder.
            fishOrder = FishMgr.Get().GetFishOrder((FishType)fishType);
            // Particles sort one below the fish body.
            if (partiUp_spriteRenderers != null && partiUp_spriteRenderers.Length != 0)
            {
                for (int i = 0; i < partiUp_spriteRenderers.Length; i++)
                {
                    partiUp_spriteRenderers[i].sortingOrder = fishOrder - 1;
                }
            }
            // Runs after all fields are set, because these calls read fishType, fishOrder, rate
            // and fishInfo.
            AniDefaultSet();
            SetCollide(true);
            SetSuoDing();
            FishSpeak();
            PathId = pathId;
        }
        #endregion
        /// <summary>
        /// Type 146 restarts a named state on its first animator. Other types get every animator's
        /// speed set back to 1, which undoes the triple speed from a fast death.
        /// </summary>
        public virtual void AniDefaultSet()
        {
            if(fishType == 146)
            {
                anis[0].Play("xukongzhiyan");
            }
            else
            {
                for (int i = 0; i < anis.Length; i++)
                {
                    anis[i].speed = 1;
                }
            }
            // Resets any hit tint left from a previous life and sorts "circle" sprites under the
            // body.
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                // Sprites are matched by a substring of their object name.
                if (spriteRenderers[i].name.Contains("circle"))
                {
                    spriteRenderers[i].sortingOrder = fishOrder - 1;
                }
                else {
                    spriteRenderers[i].sortingOrder = fishOrder;
                }
                if (spriteRenderers[i].name.Contains("fish")) {
                    spriteRenderers[i].color = Color.white;
                }
            }
            // Type 146 waits longer before despawn to cover its extra death animation.
            if (fishType == 146)
            {
                dieDelay = 1.4f;
            }
            else
            {
                dieDelay = 0.6f;
            }
        }
        /// <summary>
        /// Overwritten from FishInfo in SetInfo. Values 7 to 9 pick the fast death, and the value
        /// is also passed to the catch and hit audio calls.
        /// </summary>
        [HideInInspector]
        public int belongType = 1;//1:普通鱼2：大鱼；3：头目鱼；4：Boss鱼;
        public virtual void Die()
        {
            isDying = true;
            // Turning the colliders off stops further hits during the death animation.
            SetCollide(false);
            fishMovement.SetSpeed(0);
            // Clearing the rotation target stops the path rotation, so the spin in PlayFishDieAni
            // is not overridden.
            fishMovement.rotate.ObjectToManipulate = null;
            // A per-type death sound replaces the generic catch sound for this belongType.
            if (!string.IsNullOrEmpty(fishInfo.dieAudio))
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayLongFishAudio(fishInfo.dieAudio, 2);
            }
            else
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayCatchFishAudio(belongType);
            }
            // Type 139 is despawned at once, with no animation and no dieDelay wait.
            if (fishType == 139)//水神三叉戟的消失特效是另外添加的
            {
                isDying = false;
                isDead = true;
                FishMgr.Get().DespawnSingleFish(this);

            }
            else {
                // These coroutines are not stored, so OnDisable cannot stop them.
                StartCoroutine(PlayFishDieAni());
                StartCoroutine(SetDead());
            }
            //冰霜锤播放消失音效
            if (fishType == 145) {
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayAudio("tongbao02");
            }
        }
        /// <summary>
        /// Plays no audio here, unlike Die, and keeps the coroutine handle so OnDisable can cancel
        /// the delay.
        /// </summary>
        public void DieBySameBomb()
        {
            isDying = true;
            SetCollide(false);
            fishMovement.SetSpeed(0);
            fishMovement.rotate.ObjectToManipulate = null;
            diebBySameBombIE = StartCoroutine(DiebBySameBombIE());
        }
        /// <summary>
        /// The 1.5 s pause comes before the normal death animation and despawn.
        /// </summary>
        IEnumerator DiebBySameBombIE()
        {
            yield return new WaitForSeconds(1.5f);
            playFishDieAniIE = StartCoroutine(PlayFishDieAni());
            setDeadIE = StartCoroutine(SetDead());
        }
        public virtual IEnumerator PlayFishDieAni()
        {

            // Type 146 plays its own death state for 0.8 s before the shared branches below.
            if (fishType == 146)
            {
                anis[0].Play("xukongdie");
                yield return new WaitForSeconds(.8f);
            }
            // Cheap fish and belongTypes 7, 8 and 9 play their animation at triple speed. Others
            // spin 30 degrees every 0.02 s until deactivated.
            if (rate <= 35 || belongType == 7 || belongType == 9 || belongType == 8)
            {
                //鱼死亡动画片加快//添加鱼熔炉动画的判断
                for (int i = 0; i < anis.Length; i++)
                {
                    // At triple speed, the death clip finishes well within the 0.6 s dieDelay.
                    anis[i].speed = 3;
                }
            }
            else
            {
                // For type 146 with a rate above 35, the fish shrinks to nothing over 1 s instead
                // of spinning, and SetDead then waits 1.4 s.
                if(fishType == 146)
                {
                    //飞盘瘫倒过后变小消失
                    transform.DOScale(new Vector3(0,0,0),1f);
                    yield break;
                }
                // Ends when the despawn deactivates the object. Each step tweens 30 degrees over
                // 0.02 s, roughly 1500 degrees per second.
                while (gameObject.activeInHierarchy)
                {
                    yield return new WaitForSeconds(0.02f);
                    Vector3 angle = transform.localEulerAngles;
                    angle.z += 30;
                    transform.DOLocalRotate(angle, 0.02f, RotateMode.FastBeyond360);
                }
            }
        }
        public IEnumerator SetDead()
        {
            // The speech bubble is removed at once, not after the delay.
            if (speakObj)
            {
                FishScoreMgr.Get().DespawnPrefab(speakObj.transform);
                speakObj = null;
            }
            // isDying stays true throughout this wait.
            yield return new WaitForSeconds(dieDelay);
            isDying = false;
            isDead = true;
            // isDead is set before the hand-off, so FishMgr sees the fish as dead.
            FishMgr.Get().DespawnSingleFish(this);
        }
        /// <summary>
        /// Only the local player's hits tint and make sound; any hit restarts the reset timer.
        /// </summary>
        public virtual void TakeDamage(bool isMine)
        {
            // Set for every hit, including other players' hits, which still restart the timer
            // without tinting.
            damageStart = true;
            last = DateTime.Now;
            if (isMine)
            {
                for (int i = 0; i < spriteRenderers.Length; i++)
                {
                    if (spriteRenderers[i].name.Contains("fish"))
                    {
                        spriteRenderers[i].color = new Color(206 / 255f, 89 / 255f, 89 / 255f);
                    }
                }
                PlayHitMusic();
            }
        }
        /// <summary>
        /// The 0.001 s tween makes the reset effectively instant.
        /// </summary>
        public virtual void ResetFishColor()
        {
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                if (spriteRenderers[i].name.Contains("fish"))
                {
                    spriteRenderers[i].DOColor(Color.white, 0.001f);
                }
            }
            damageStart = false;
        }
        /// <summary>
        /// Only the root colliders cached in Awake are changed; colliders on children keep their
        /// state.
        /// </summary>
        public void SetCollide(bool show)
        {
            for (int i = 0; i < boxCollider2ds.Length; i++)
            {
                boxCollider2ds[i].enabled = show;
            }
            for (int i = 0; i < capsuleCollider2ds.Length; i++)
            {
                capsuleCollider2ds[i].enabled = show;
            }
            for (int i = 0; i < circleCollider2ds.Length; i++)
            {
                circleCollider2ds[i].enabled = show;
            }
        }
        public void OnDOPathComplete()
        {

        }
        public void SetFrozen(bool bFrozen) {
            
        }
        public virtual void SetSuoDing()
        {
            // With no main role the marker stays hidden, as SetInfo left it.
            if(NetObjMgr.Instance.GetMainRole()==null){
                  return;
            }
            if (suodingObj == null)
            {
                // The marker prefab is loaded and instantiated only once per fish instance.
                suodingObj = GameObject.Instantiate(Context.Game.Loader.LoadAsset<GameObject>("Assets/Art/Effect/Particles/VFX_DaoJu_SuoDing.prefab"));
            }
            suodingObj.transform.localScale = Vector3.one;
            // SetParent with false keeps the local values just set. The position is then zeroed so
            // the marker sits on the fish.
            suodingObj.transform.SetParent(transform, false);
            suodingObj.transform.localPosition = Vector3.zero;
            // Drawn one above the fish.
            suodingObj.transform.GetComponent<Renderer>().sortingOrder = fishOrder + 1;

            // The lock marker shows only while a lock is active, no fish is locked yet, and rate
            // is at least 60.
            if (NetObjMgr.Instance.GetMainRole().GetLong("LockEnd") > 0 && GunMgr.Get().lockFish == null && rate >= 60)
            {
                suodingObj.SetActive(true);
            }
            else
            {
                suodingObj.SetActive(false);
            }
        }
        //鱼说话
        public void FishSpeak()
        {
            // A fish with no speak lines does nothing. Only type 241 forwards its index to Lua.
            if (fishInfo.speakInfo == null)
            {
                return;
            }
            if (fishType == 241)//涩波鱼
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().ShowLotteryFishSpeak(fishIndex);
            }
        }
        //为了方便，弄一个延迟方法，在生成鱼的时候做调用，如果是需要说话的鱼就创建说话框
        public void ShowFishSpeak()
        {
            // The guards run in order: type, main role, lines, dying and an existing bubble. Any
            // one of them leaves the fish without a new bubble.
            if (fishType != 241)
            {
                return;
            }
            if(NetObjMgr.Instance.GetMainRole()==null){
                  return;
            }
            if (fishInfo.speakInfo == null)
            {
                return;
            }
            if (isDying)
            {
                return;
            }
            if (speakObj != null)
            {
                return;
            }
            if (speakObj == null)
            {
                speakObj = MB_Singleton<FishScoreMgr>.Get().CreateFishSpeak().gameObject;
            }
            // The integer overload of Random.Range excludes the maximum, so three lines give an
            // index of 0, 1 or 2.
            int rd = UnityEngine.Random.Range(0, fishInfo.speakInfo.Length);
            speakObj.GetComponent<FishSpeak>().initData(fishInfo.speakInfo[rd]);
        }
        /// <summary>
        /// A per-type attack sound replaces the generic hit sound.
        /// </summary>
        public void PlayHitMusic()
        {
            if (!string.IsNullOrEmpty(fishInfo.attackAudio))
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayLongFishAudio(fishInfo.attackAudio, 1);
            }
            else
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().PlayHitFishAudio(belongType);
            }
        }
        /// <summary>
        /// Grows from 0.2 to the start scale over 3 s, then OnSummonAppear changes the speed again.
        /// The fish faces the first segment of its curve, and needs at least two points for that.
        /// </summary>
        public void OnSummon()
        {
            // SetSpeed(true) here and SetSpeed(false) in OnSummonAppear bracket the 3 s growth.
            fishMovement.SetSpeed(true);
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            transform.DOScale(initialScale, 3);
            // Invoke finds the method by its name string, so renaming OnSummonAppear breaks this
            // call silently.
            Invoke("OnSummonAppear", 3);

            // Rotation
            BGCurve curve = fishMovement.curve;
            if (curve != null && curve.PointsCount >= 2)
            {
                Vector3 pos1 = curve.Points[0].PositionWorld;
                // The cast drops z, so the heading is measured only in the XY plane.
                Vector2 dir = (Vector2)(curve.Points[1].PositionWorld - pos1);
                // For example, a first segment of (1, 1) gives 45 degrees about the Z axis.
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
        void OnSummonAppear()
        {
            fishMovement.SetSpeed(false);
        }
    }
}
