using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// Moves one fish along a BGCurve path by distance: the cursor advances at the current speed
    /// every frame, the fish is placed at the cursor's point and, while the rotate component still
    /// has it, turned along the tangent. Built and pooled by FishPathMgr.
    /// </summary>
    public class FishMovement : MonoBehaviour
    {
        public BGCurve curve;
        public BGCcMath math;
        public BGCcCursor cursor;
        public BGCcCursorObjectRotate rotate;
        // Set once the cursor has reached the end of the path.
        public bool isMoveEnd;
        // The path starts on the left half of the screen.
        public bool isFromLeft;

        private Transform fishTf;
        private float moveSpeed;
        private float curSpeed;
        private bool moving;

        /// <summary>
        /// Builds the path from its points (rotated by rotationZ around the centre) for the fish.
        /// Each control is an offset from its point; a point without controls is a sharp corner.
        /// </summary>
        public void Init(Transform fish, PointInfo[] points, float rotationZ)
        {
            fishTf = fish;
            isMoveEnd = false;
            moving = false;
            curve.Clear();
            Quaternion rot = Quaternion.Euler(0, 0, rotationZ);
            for (int i = 0; i < points.Length; i++)
            {
                PointInfo p = points[i];
                Vector3 pos = rot * ToVector(p.point);
                if (p.control != null && p.control.Length >= 2)
                {
                    curve.AddPoint(new BGCurvePoint(curve, pos, BGCurvePoint.ControlTypeEnum.BezierIndependant,
                        rot * ToVector(p.control[0]), rot * ToVector(p.control[1])));
                }
                else
                {
                    curve.AddPoint(new BGCurvePoint(curve, pos));
                }
            }
            math.Recalculate();
            cursor.Distance = 0;
            isFromLeft = curve.PointsCount > 0 && curve.Points[0].PositionWorld.x < 0;
            rotate.ObjectToManipulate = fish;
            Place();
        }

        private static Vector3 ToVector(float[] v)
        {
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }

        public void StartMove(float speed)
        {
            moveSpeed = speed;
            curSpeed = speed;
            moving = true;
            isMoveEnd = false;
            Place();
        }

        /// <summary>
        /// Jumps to a distance on the path, for a boss joining a battle in progress.
        /// </summary>
        public void SetMove(float distance)
        {
            cursor.Distance = distance;
            Place();
        }

        /// <summary>
        /// true stops the fish where it is (frozen, or growing in after a summon); false gives back
        /// the speed it started with.
        /// </summary>
        public void SetSpeed(bool stop)
        {
            curSpeed = stop ? 0 : moveSpeed;
        }

        /// <summary>
        /// Sets the speed outright: 0 on death, a high value to clear the screen before a fish tide.
        /// </summary>
        public void SetSpeed(float speed)
        {
            curSpeed = speed;
        }

        /// <summary>
        /// Stops and forgets the fish; FishPathMgr calls it when the movement goes back to its pool.
        /// </summary>
        public void Stop()
        {
            moving = false;
            fishTf = null;
            rotate.ObjectToManipulate = null;
        }

        void Update()
        {
            if (!moving || fishTf == null || isMoveEnd)
            {
                return;
            }
            float length = math.GetDistance();
            float distance = cursor.Distance + curSpeed * Time.deltaTime;
            if (distance >= length)
            {
                distance = length;
                isMoveEnd = true;
            }
            cursor.Distance = distance;
            Place();
        }

        private void Place()
        {
            if (fishTf == null || curve.PointsCount == 0)
            {
                return;
            }
            Vector3 pos = math.CalcPositionByDistance(cursor.Distance);
            fishTf.localPosition = new Vector3(pos.x, pos.y, fishTf.localPosition.z);
            if (rotate.ObjectToManipulate != null)
            {
                Vector3 tangent = math.CalcTangentByDistance(cursor.Distance);
                if (tangent != Vector3.zero)
                {
                    fishTf.localRotation = Quaternion.AngleAxis(Mathf.Atan2(tangent.y, tangent.x) * Mathf.Rad2Deg, Vector3.forward);
                }
            }
        }
    }
}
