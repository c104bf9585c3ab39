/*
 * Moves a bullet Transform each frame, bouncing its velocity off the edges of a bounded area or
 * homing it on a fish. StaticInit sets the bounds shared by all instances and needs to run before
 * MoveLogic, because the bounds start at zero. Bind lets one instance be reused for another
 * transform. The circle casts test overlaps at the bullet's position.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class BulletCalc
{
    /// <summary>
    /// 子弹的位置
    /// </summary>
    private Transform transform;

    private static float LimitX;

    private static float LimitY;

    private static float AdaptionScaleX;

    private static float AdaptionScaleY;

    public static void StaticInit(float _LimitX,float _LimitY,float _AdaptionScaleX,float _AdaptionScaleY)
    {
        LimitX = _LimitX;
        LimitY = _LimitY;
        AdaptionScaleX = _AdaptionScaleX;
        AdaptionScaleY = _AdaptionScaleY;
    }

    public BulletCalc(Transform transform)
    {
        this.transform = transform;
    }

    public BulletCalc Bind(Transform transform)
    {
        this.transform = transform;
        return this;
    }

    public void MoveLogic(float speedX, float speedY, bool isLock, Vector3 fishPos, out float outX, out float outY)
    {
        // outX and outY start as the input speeds and carry back whichever component was
        // reflected.
        outX = speedX;
        outY = speedY;
        Vector3 pos = transform.position;
        // At most one axis bounces per call, with Y checked first, and only while the bullet still
        // moves outward; e.g. LimitY 5, AdaptionScaleY 1.2, y 6.1 and speedY 3 give outY -3.
        if (speedY > 0 && pos.y > LimitY * AdaptionScaleY
                        || speedY < 0 && pos.y < -LimitY * AdaptionScaleY)
        {
            outY = -speedY;
            SetRotation(new Vector3(outX, outY, 0));
        }
        else if (speedX > 0 && pos.x > LimitX * AdaptionScaleX
                            || speedX < 0 && pos.x < -LimitX * AdaptionScaleX)
        {
            outX = -speedX;
            SetRotation(new Vector3(outX, outY, 0));
        }

        if (isLock)
        {
            // Locked bullets keep the speed of (outX, outY) but head toward the fish; e.g. (3, 4)
            // moves 5 units per second along dir.
            float magnitude = Mathf.Sqrt(new Vector2(outX, outY).SqrMagnitude());//获得子弹的速度
            Vector3 dir = fishPos - pos;//获得子弹到鱼的向量
            this.transform.position += dir.normalized * magnitude * Time.deltaTime;
            SetRotation(dir);
        }
        else
        {
            // This branch scales by smoothDeltaTime, while the locked branch uses deltaTime.
            transform.position += new Vector3(outX, outY) * Time.smoothDeltaTime;
        }
    }

    public void SetRotation(Vector3 dir)
    {
        Quaternion rotation = default(Quaternion);
        // Takes the rotation from world up to dir and keeps only its Z Euler angle, so the
        // bullet's up axis points along dir in the 2D plane.
        rotation.SetFromToRotation(Vector3.up, dir);
        this.transform.localEulerAngles = new Vector3(0, 0, rotation.eulerAngles.z);
    }

    /// <summary>
    /// 获取一个与给出射线相交的射线 RaycastHit2D[]
    /// </summary>
    /// <param name="radius">射线半径</param>
    /// <returns>射线 RaycastHit2D[]</returns>
    public RaycastHit2D[] CircleCastAll(float radius, int layerMask)
    {
        // With zero distance the cast is an overlap test of a circle at the bullet's position.
        return Physics2D.CircleCastAll(transform.position, radius, Vector3.zero, 0, layerMask);
    }

    public RaycastHit2D CircleCast(float radius, int layerMask)
    {
        return Physics2D.CircleCast(transform.position, radius, Vector3.zero, 0, layerMask);
    }

    public static float GetAngle(Vector3 dir, Vector3 up)
    {
        // Unsigned angle in degrees, from 0 to 180.
        return Vector3.Angle(up, dir);
    }
}
