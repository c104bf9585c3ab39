/*
 * Drives one pooled bullet: OnSpawn loads its state and look, then Update moves it and tests for
 * fish hits each frame. Movement reflects the velocity off screen bounds taken from ResolutionMgr,
 * and while a fish is locked the bullet homes on it instead of flying straight. A hit returns the
 * bullet to BulletMgr's pool, spawns a net through FishNetMgr, and passes the struck fish to
 * BulletHitFish or BulletHitFishByLock, which report to GunMgr and apply damage. The lock state
 * (isLocked, lockFish) is shared by the move and collision steps and is dropped once the target is
 * dead, dying, inactive or off screen.
 */
using UnityEngine;
using static NorvaBex.GameClient.Context;
using System.Collections.Generic;
using NorvaBex.GameClient.Fish;


public class BulletBehaviour : MonoBehaviour {

    /// <summary>
    /// One-based seat number; lookups subtract 1 to reach BulletMgr's per-seat lists and to compare
    /// against the zero-based SeatID.
    /// </summary>
    [HideInInspector]
    public int playerIndex;
    /// <summary>
    /// Id this bullet passes to GunMgr.HitFishToService when it hits.
    /// </summary>
    [HideInInspector]
    public int bulletIndex;

    private int gunValue;
    /// <summary>
    /// Velocity in world units per second; a bounce flips the sign of x or y and leaves its length
    /// unchanged.
    /// </summary>
    private Vector3 speed = Vector3.zero;
    private int bulletType;
    private bool bIsEnergy;
    /// <summary>
    /// Set together with lockFish in OnSpawn, and cleared together with it in MoveLogic and
    /// CheckCollision.
    /// </summary>
    private bool isLocked;
    private FishBehaviour lockFish;
    private float LimitX;
    /// <summary>
    /// Half-height bound, multiplied by AdaptionScaleY before use; the x bound is read live from
    /// _resolutionMgrIns.curLimitX instead.
    /// </summary>
    private float LimitY;

    ResolutionMgr _resolutionMgrIns;
    float AdaptionScaleY;
    /// <summary>
    /// Role id from the spawning object; when it equals the local role's id on another seat's
    /// bullet, this client reports that bullet's hits.
    /// </summary>
    long overtaker;
    /// <summary>
    /// Object id of the shooter, sent as the last HitFishToService argument in that case.
    /// </summary>
    long owner;
    int m_rageState;   // 狂暴状态 0 无 1 第一波狂暴 2第二波狂暴

    public TrailRenderer _trail;

    public long Overtaker
    {
        set { overtaker = value; }
    }

    public long Owner
    {
        set { owner = value; }    
    }

    public int RageState
    {
        get { return m_rageState;}
    }

    // Use this for initialization
    void Start () {
        // Start runs once per instance, not on each pooled reuse, so these bounds stay cached for
        // the bullet's whole life.
        _resolutionMgrIns = ResolutionMgr.Get();
        LimitY = ResolutionMgr.Get().limitY;
        AdaptionScaleY = ResolutionMgr.Get().adaptionScaleY;
    } 
	
	// Update is called once per frame
	void Update () {
        MoveLogic();
        CheckCollision();
    }

    /// <summary>
    /// Resets every per-shot field because a pooled object still holds its last shot's state; it
    /// also activates the object, so BulletMgr can call it straight after Spawn.
    /// </summary>
    public void OnSpawn(int playerIndex1, int bulletIndex1, bool bIsEnergy1, int gunValue1, float angle1, Vector3 pos1, Vector3 speed1, FishBehaviour lockFish1, int gunPiFuIndex1,
        int m_rageState)
    {
        playerIndex = playerIndex1;
        bulletIndex = bulletIndex1;
        bIsEnergy = bIsEnergy1;
        gunValue = gunValue1;
        speed = speed1;
        bulletType = gunPiFuIndex1;
        this.m_rageState = m_rageState;

        if (lockFish1 != null)
        {
            isLocked = true;
            lockFish = lockFish1;
        }

        else
        {
            isLocked = false;
            lockFish = null;
        }

        // Clears points left from the previous flight so no streak is drawn from the old position.
        if(_trail)
        {
            _trail.Clear();
        }

        transform.position = pos1;
        transform.localEulerAngles = new Vector3(0, 0, angle1);

        SpriteRenderer spriteRender = gameObject.GetComponent<SpriteRenderer>(); 
        if(spriteRender != null)
        {
            // The sprite file follows the gun skin index: index 3 loads the file ending in _3.png.
            spriteRender.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/Bullet/img_cannon_bullet _" + bulletType + ".png", false);
        }

        // The effect child is shown for energy shots and hidden otherwise, so a reused object
        // never keeps the other state.
        if (bIsEnergy)
        {
            gameObject.transform.Find("VFX_Normal_Bullet").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("VFX_Normal_Bullet").gameObject.SetActive(false);
        }
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hands the velocity to Move and stores the reflected copy back in speed, then runs its own
    /// bounds test and a movement step: homing on the target while locked, straight otherwise.
    /// </summary>
    public void MoveLogic()
    {
        // Target point for Move; for the fish whose fishName matches the string below, the parent
        // of its suodingObj is used instead of the fish's own transform.
        Vector3 fishPos = isLocked ? lockFish.transform.position : Vector3.zero;
        if (lockFish && lockFish.fishName == "雷龙")
        {
            fishPos = isLocked? lockFish.suodingObj.transform.parent.transform.position: Vector3.zero;
        }

        float outX = speed.x;
        float outY = speed.y;
        Move(speed.x, speed.y, isLocked, fishPos, out outX, out outY);
        speed.x = outX;
        speed.y = outY;

        float bPosX = transform.position.x;
        float bPosY = transform.position.y;

        float bSpeedX = speed.x;
        float bSpeedY = speed.y;

        // Reflects only while past a bound and still moving outward: with y above
        // LimitY*AdaptionScaleY and speed.y 3 it becomes -3, and next frame the negative speed
        // blocks a second flip as the bullet returns. Y is tested first, so at most one axis flips
        // per frame.
        if ( bPosY > LimitY * AdaptionScaleY && bSpeedY > 0 ||
             bPosY < -LimitY * AdaptionScaleY && bSpeedY < 0 )
        {
            speed.y = -1 * bSpeedY;
            SetRotation(speed);
        }
        else if (bPosX > _resolutionMgrIns.curLimitX && bSpeedX > 0 ||
                 bPosX < -_resolutionMgrIns.curLimitX && bSpeedX < 0 )
        {
            speed.x = -1 * bSpeedX;
            SetRotation(speed);
        }

        if (isLocked)
        {
            Vector3 fPos = lockFish.transform.position;
            if (lockFish)
            {
                if (!lockFish.gameObject.activeSelf || lockFish.isDead)
                {
                    isLocked = false;
                    lockFish = null;
                }
            }

            if(lockFish && lockFish.fishName == "雷龙")
            {
                fPos = lockFish.suodingObj.transform.parent.transform.position;
            }

            float x = fPos.x - transform.position.x;
            float y = fPos.y - transform.position.y;

            // cos and sin are the x and y of the unit vector from the bullet to the target.
            float cos = x / Mathf.Sqrt(x * x + y * y);
            float sin = y / Mathf.Sqrt(x * x + y * y);

            float radians = Mathf.Acos(cos);
            float angle = radians * 180 / 3.14159f;

            if (fPos.y < transform.position.y)
            {
                angle = fPos.x < transform.position.x ? angle - 180f : angle + 180f;
            }

            Vector3 nextPos = Vector3.zero;
            // Step length is the speed's magnitude times frame time, so homing keeps the
            // straight-flight pace: speed (3,4) with deltaTime 0.02 moves 0.1 toward the target.
            nextPos.x = transform.position.x + Mathf.Sqrt(bSpeedX * bSpeedX + bSpeedY * bSpeedY) * Time.deltaTime * cos;
            nextPos.y = transform.position.y + Mathf.Sqrt(bSpeedX * bSpeedX + bSpeedY * bSpeedY) * Time.deltaTime * sin;

            transform.position = nextPos;
        }
        else
        {
            // Lerp with t = 1 returns its end point, so this is position plus speed times
            // smoothDeltaTime.
            transform.position = Vector3.Lerp(transform.position, transform.position + speed * Time.smoothDeltaTime, 1);
        }
    }

    /// <summary>
    /// Writes the velocity after one bounce test to outX/outY and moves the transform: toward
    /// fishPos at the unchanged speed magnitude when isLocked, otherwise along the velocity. The
    /// isLocked parameter shadows the field.
    /// </summary>
    public void Move(float speedX, float speedY, bool isLocked, Vector3 fishPos, out float outX, out float outY)
    {
        outX = speedX;
        outY = speedY;
        Vector3 pos = transform.position;

        if ((speedY > 0 && pos.y > LimitY* AdaptionScaleY) || (speedY < 0 && pos.y < -LimitY* AdaptionScaleY))
        {
            outY = -speedY;
            SetRotation(new Vector3(outX, outY, 0));
        }
        else if ((speedX > 0 && pos.x > _resolutionMgrIns.curLimitX) || (speedX < 0 && pos.x < -_resolutionMgrIns.curLimitX))
        {
            outX = -speedX;
            SetRotation(new Vector3(outX, outY, 0)); 
        }

        if (isLocked)
        {
            float nextSpeed = Mathf.Sqrt(new Vector2(outX, outY).SqrMagnitude());
            Vector3 offset = fishPos - pos;
            transform.position += offset.normalized * nextSpeed * Time.deltaTime;
            // Faces the target each frame, replacing any bounce rotation set above.
            SetRotation(offset);
        }
        else
        {     
            transform.position += new Vector3(outX, outY) * Time.smoothDeltaTime; 
        }
    }

    /// <summary>
    /// Turns world up onto dir and keeps only the z angle: dir (1,0,0) gives z 270, and (-1,0,0)
    /// gives 90.
    /// </summary>
    public void SetRotation(Vector3 dir)
    {
        Quaternion q = new Quaternion();
        q.SetFromToRotation(Vector3.up, dir);
        Vector3 eulerAngles = q.eulerAngles;
        transform.localEulerAngles = new Vector3(0, 0, eulerAngles.z);
    }

    /// <summary>
    /// Runs after MoveLogic each frame. While locked, only the target fish counts and other fish
    /// are passed over; unlocked, any Layer8 collider stops the bullet. A hit despawns the bullet,
    /// spawns a net at z minus 2 and applies the hit.
    /// </summary>
    public void CheckCollision()
    {
        // Drops a lock whose target is dead, dying or off screen, so this frame's test falls
        // through to the unlocked branch.
        if (isLocked)
        {
            if(lockFish != null)
            {
                if (lockFish.isDead || lockFish.isDying || lockFish.isOutScreen)
                {
                    isLocked = false;
                    lockFish = null;
                }
            } 
        }

        if (isLocked)
        {
            // Zero distance makes this an overlap test: every Layer8 2D collider within 0.35 of
            // the bullet's centre.
            RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, 0.35f, Vector3.zero, 0f, LayerMask.GetMask("Layer8"));
            if (hit != null)
            {
                FishBehaviour fish = null;
                for (int i = 0; i < hit.Length; i++)
                {
                    GameObject collisionFish = hit[i].collider.gameObject;
                    FishBehaviour tempFish = FishMgr.Get().GetFishByObj(collisionFish);
                    float dis = (tempFish.transform.position - transform.position).sqrMagnitude;
                    // Accepts only the locked fish, and only once its centre is within about 0.55
                    // units (squared distance under 0.3), so touching the target's edge does not
                    // count yet.
                    if (tempFish.fishIndex == lockFish.fishIndex && dis < 0.3f)
                    {
                        fish = tempFish;
                        break;
                    }
                }

                if (fish != null)
                {
                    if (gameObject.activeSelf)
                    {
                        // The bullet goes back to the pool first; the hit code below still reads
                        // this transform's position.
                        BulletMgr.Get().Despawn(this);
                    }
                    Vector3 hitpos = fish.transform.position; 
                    FishNetMgr.Get().SpawnNet(new Vector3(hitpos.x, hitpos.y, hitpos.z -2), bulletType);
                    BulletHitFishByLock(transform.position, fish.transform.gameObject);
                    // Returns so the 3D test cannot report the same hit again.
                    return;
                }
            }

            RaycastHit hitInfo;
            // This second test, run only when the first found no hit, finds 3D colliders on the same
            // layer. It climbs the parent chain until it reaches the object that carries
            // FishBehaviour or the root.
            Physics.SphereCast(transform.position, 0.35f, Vector3.forward, out hitInfo, float.PositiveInfinity, LayerMask.GetMask("Layer8"));
            if (hitInfo.transform != null)
            {
                FishBehaviour fish = null;
                GameObject collisionFish = hitInfo.collider.gameObject;

                while(collisionFish.transform.GetComponent<FishBehaviour>() == null)
                {
                    if(collisionFish.transform.parent == null)
                    {
                        break;
                    }

                    collisionFish = collisionFish.transform.parent.transform.gameObject;
                }

                FishBehaviour tempFish = FishMgr.Get().GetFishByObj(collisionFish);
                // Unlike the 2D branch, there is no distance check: any 3D contact with the locked
                // fish counts.
                if (tempFish != null && tempFish.fishIndex == lockFish.fishIndex)
                {
                    fish = tempFish;
                }

                if (fish != null)
                {
                    if (gameObject.activeSelf)
                    {
                        
                        BulletMgr.Get().Despawn(this);
                    }
                    Vector3 hitpos = fish.transform.position;
                    FishNetMgr.Get().SpawnNet(new Vector3(hitpos.x, hitpos.y, hitpos.z - 2), bulletType);
                    BulletHitFishByLock(transform.position, fish.transform.gameObject);
                }
            }
        }
        else
        {
            // Any Layer8 collider counts here, and the net spawns at the bullet's position,
            // whereas locked hits place it on the fish.
            RaycastHit2D hit = Physics2D.CircleCast(transform.position, 0.35f, Vector3.zero, 0f, LayerMask.GetMask("Layer8"));
            if (hit.transform != null)
            {
                if (gameObject.activeSelf)
                {
                    BulletMgr.Get().Despawn(this);
                }
                FishNetMgr.Get().SpawnNet(new Vector3(transform.position.x, transform.position.y, transform.position.z -2), bulletType);
                BulletHitFish(transform.position, hit.transform.gameObject);
                // Skips the 3D test once a 2D hit has been handled.
                return;
            }

            RaycastHit hitInfo;
            Physics.SphereCast(transform.position, 0.35f, Vector3.forward, out hitInfo, float.PositiveInfinity, LayerMask.GetMask("Layer8"));
            if (hitInfo.transform != null)
            {
                if (gameObject.activeSelf)
                {
                    BulletMgr.Get().Despawn(this);
                }
                FishNetMgr.Get().SpawnNet(new Vector3(transform.position.x, transform.position.y, transform.position.z - 2), bulletType);
                BulletHitFish(transform.position, hitInfo.transform.gameObject);
            }
        }
    }

    /// <summary>
    /// Splash hit: gathers each live fish within 0.95 of the bullet from the 2D and 3D tests,
    /// reports the id list to GunMgr when this client is the one to report, then damages each
    /// gathered fish.
    /// </summary>
    public void BulletHitFish(Vector3 pos, GameObject collisionFish)
    {
        // Without a local role there is no seat to compare against, so the hit is ignored.
        if (NetObjMgr.Instance.GetMainRole() == null)
        {
            return;
        }

        List<FishBehaviour> fishCollList = new List<FishBehaviour>();
        List<int> hitIdList = new List<int>();
        
        bool bIsMyBullet = false;
        // SeatID is zero-based and playerIndex one-based, so seat 2 owns playerIndex 3.
        if (NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) == playerIndex - 1)
        {
            bIsMyBullet = true;
        }

        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, 0.95f, Vector3.zero, 0f, LayerMask.GetMask("Layer8"));
        for (int i = 0; i < hit.Length; i++)
        {
            GameObject gameObj = hit[i].collider.gameObject;
            FishBehaviour fish = FishMgr.Get().GetFishByObj(gameObj);
            // Contains stops a fish with several colliders from being listed twice; dead or dying
            // fish are left out of the report.
            if (fish != null && !fish.isDead && !fish.isDying && !fishCollList.Contains(fish))
            {
                fishCollList.Add(fish);
                hitIdList.Add(fish.fishIndex);
            }
        }

        RaycastHit hitInfo;
        // SphereCast returns only the first 3D contact, so this test adds at most one fish.
        Physics.SphereCast(transform.position, 0.95f, Vector3.forward, out hitInfo, float.PositiveInfinity, LayerMask.GetMask("Layer8"));
        if (hitInfo.transform != null)
        {
            GameObject gameObj = hitInfo.collider.gameObject;

            // Climbs from the child collider to the object holding FishBehaviour, stopping at the
            // root if none is found.
            while (gameObj.transform.GetComponent<FishBehaviour>() == null)
            {
                if (gameObj.transform.parent == null)
                {
                    break;
                }

                gameObj = gameObj.transform.parent.transform.gameObject;
            }

            FishBehaviour fish = FishMgr.Get().GetFishByObj(gameObj);
            if (fish != null && !fish.isDead && !fish.isDying)
            {
                if (!fishCollList.Contains(fish))
                {
                    fishCollList.Add(fish);
                    hitIdList.Add(fish.fishIndex);
                }
            }
        }

        // Own bullets report with owner -1; another seat's bullet is reported only when its
        // Overtaker is the local role, passing the shooter's id.
        if (bIsMyBullet)
        {
            GunMgr.Get().HitFishToService(bulletIndex, fishCollList.Count, hitIdList, -1);
        }
        else if (overtaker == NetObjMgr.Instance.GetMainRole().m_objid)
        {
            GunMgr.Get().HitFishToService(bulletIndex, fishCollList.Count, hitIdList, owner);
        }

        // Damage is applied whether or not this client sent a report; bIsMyBullet tells TakeDamage
        // which case applies.
        for (int i = 0; i < fishCollList.Count; i++)
        {
            fishCollList[i].TakeDamage(bIsMyBullet);
        }
    }

    /// <summary>
    /// Same reporting rules as BulletHitFish, but the list holds only the struck locked fish, so a
    /// locked shot never splashes.
    /// </summary>
    public void BulletHitFishByLock(Vector3 pos, GameObject collisionFish)
    {
        if(NetObjMgr.Instance.GetMainRole()== null)
        {
            return;
        }

        List<FishBehaviour> fishCollList = new List<FishBehaviour>();
        List<int> hitIdList = new List<int>();
        bool bIsMyBullet = false;

        if (NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0) == playerIndex - 1)
        {
            bIsMyBullet = true;
        }

        FishBehaviour fish = FishMgr.Get().GetFishByObj(collisionFish);
        // If the target has died by now the list stays empty, and the report is still sent with
        // count 0.
        if (fish != null && !fish.isDead && !fish.isDying)
        {
            fishCollList.Add(fish);
            hitIdList.Add(fish.fishIndex);
        }

        if (bIsMyBullet)
        {
            GunMgr.Get().HitFishToService(bulletIndex, fishCollList.Count, hitIdList, -1);
        }
        else if (overtaker == NetObjMgr.Instance.GetMainRole().m_objid)
        {
            GunMgr.Get().HitFishToService(bulletIndex, fishCollList.Count, hitIdList, owner);
        }
        for (int i = 0; i < fishCollList.Count; i++)
        {
            fishCollList[i].TakeDamage(bIsMyBullet);
        }
    }
}
