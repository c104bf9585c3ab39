// Stands in for BG Curve's maths (BansheeGz.BGSpline.Curve.BGCurveBaseMath): cubic Bezier sections sampled into lengths, positions and tangents.
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
    public class BGCurveBaseMath
    {
        public enum Field { Position = 1, Tangent = 2 }

        public enum Fields { Position = 1, PositionAndTangent = 3 }

        // The section between two neighbouring points, with its distances from the curve's start.
        public class SectionInfo
        {
            public float DistanceFromStartToOrigin;
            public float DistanceFromEndToOrigin;
            internal Vector3 p0, p1, p2, p3;
            internal readonly List<float> distances = new List<float>();
            internal readonly List<Vector3> positions = new List<Vector3>();
            internal readonly List<Vector3> tangents = new List<Vector3>();

            public float Distance
            {
                get { return DistanceFromEndToOrigin - DistanceFromStartToOrigin; }
            }

            internal Vector3 Position(float t)
            {
                float u = 1 - t;
                return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
            }

            internal Vector3 Tangent(float t)
            {
                float u = 1 - t;
                Vector3 d = (p1 - p0) * (3 * u * u) + (p2 - p1) * (6 * u * t) + (p3 - p2) * (3 * t * t);
                return d.sqrMagnitude > 1e-10f ? d.normalized : (p3 - p0).normalized;
            }
        }

        public readonly List<SectionInfo> SectionInfos = new List<SectionInfo>();
        private readonly BGCurve curve;

        /// <summary>
        /// Only keeps the curve, so SectionInfos stays empty until Recalculate is called; the
        /// library's maths takes its settings in the constructor and calculates at once.
        /// </summary>
        internal BGCurveBaseMath(BGCurve curve)
        {
            this.curve = curve;
        }

        // Samples every section into parts straight pieces (one for a straight section when optimizeStraight is set).
        internal void Recalculate(int parts, bool tangents, bool optimizeStraight, bool tangentsFromPositions)
        {
            SectionInfos.Clear();
            var points = curve.Points;
            float total = 0;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                var a = points[i];
                var b = points[i + 1];
                var s = new SectionInfo { DistanceFromStartToOrigin = total, p0 = a.PositionWorld, p3 = b.PositionWorld };
                s.p1 = a.ControlType == BGCurvePoint.ControlTypeEnum.Absent ? s.p0 : a.ControlSecondWorld;
                s.p2 = b.ControlType == BGCurvePoint.ControlTypeEnum.Absent ? s.p3 : b.ControlFirstWorld;
                int n = optimizeStraight && s.p1 == s.p0 && s.p2 == s.p3 ? 1 : Mathf.Max(parts, 1);
                for (int k = 0; k <= n; k++)
                {
                    var p = s.Position((float)k / n);
                    if (k > 0)
                    {
                        total += Vector3.Distance(p, s.positions[k - 1]);
                    }
                    s.positions.Add(p);
                    s.distances.Add(total);
                }
                for (int k = 0; tangents && k <= n; k++)
                {
                    s.tangents.Add(tangentsFromPositions ? (s.positions[Mathf.Min(k + 1, n)] - s.positions[Mathf.Max(k - 1, 0)]).normalized : s.Tangent((float)k / n));
                }
                s.DistanceFromEndToOrigin = total;
                SectionInfos.Add(s);
            }
        }

        // The distance from the start to the given point, or the whole length for -1.
        public float GetDistance(int pointIndex = -1)
        {
            if (SectionInfos.Count == 0)
            {
                return 0;
            }
            if (pointIndex < 0 || pointIndex >= SectionInfos.Count)
            {
                return SectionInfos[SectionInfos.Count - 1].DistanceFromEndToOrigin;
            }
            return SectionInfos[pointIndex].DistanceFromStartToOrigin;
        }

        public int CalcSectionIndexByDistance(float distance)
        {
            int i = SectionInfos.FindIndex(s => distance <= s.DistanceFromEndToOrigin);
            return i < 0 ? SectionInfos.Count - 1 : i;
        }

        // Position and tangent at a distance along the curve (clamped to its ends); useSpline evaluates
        // the Bezier itself instead of the sampled pieces.
        public Vector3 CalcByDistance(float distance, out Vector3 tangent, bool useSpline = false)
        {
            tangent = Vector3.zero;
            if (SectionInfos.Count == 0)
            {
                return curve.PointsCount > 0 ? curve.Points[0].PositionWorld : curve.transform.position;
            }
            var s = SectionInfos[CalcSectionIndexByDistance(distance)];
            distance = Mathf.Clamp(distance, s.DistanceFromStartToOrigin, s.DistanceFromEndToOrigin);
            int n = s.positions.Count - 1;
            int k = s.distances.BinarySearch(distance);
            k = Mathf.Clamp(k < 0 ? ~k : k, 1, n);
            float piece = s.distances[k] - s.distances[k - 1];
            float r = piece > 0 ? (distance - s.distances[k - 1]) / piece : 0;
            if (useSpline)
            {
                float t = (k - 1 + r) / n;
                tangent = s.tangents.Count > 0 ? s.Tangent(t) : Vector3.zero;
                return s.Position(t);
            }
            if (s.tangents.Count > 0)
            {
                tangent = Vector3.Lerp(s.tangents[k - 1], s.tangents[k], r).normalized;
            }
            return Vector3.Lerp(s.positions[k - 1], s.positions[k], r);
        }

        // The point of the curve closest to the given one, with its distance along the curve.
        public Vector3 CalcPositionByClosestPoint(Vector3 point, out float distance)
        {
            distance = 0;
            float best = float.MaxValue;
            Vector3 result = curve.PointsCount > 0 ? curve.Points[0].PositionWorld : point;
            foreach (var s in SectionInfos)
            {
                for (int k = 1; k < s.positions.Count; k++)
                {
                    Vector3 a = s.positions[k - 1], ab = s.positions[k] - a;
                    float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(point - a, ab) / ab.sqrMagnitude) : 0;
                    Vector3 p = a + ab * t;
                    float d = (point - p).sqrMagnitude;
                    if (d < best)
                    {
                        best = d;
                        result = p;
                        distance = s.distances[k - 1] + (s.distances[k] - s.distances[k - 1]) * t;
                    }
                }
            }
            return result;
        }
    }
}
