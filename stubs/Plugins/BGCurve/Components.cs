// Stands in for BG Curve's components (BansheeGz.BGSpline.Components): the maths, a cursor at a distance, and the cursor turning an object.
using System;
using BansheeGz.BGSpline.Curve;
using UnityEngine;

namespace BansheeGz.BGSpline.Components
{
    // Base of the components; each sits on the object of its BGCurve.
    public abstract class BGCc : MonoBehaviour
    {
        public BGCurve Curve
        {
            get { return GetComponent<BGCurve>(); }
        }

        public virtual string Error
        {
            get { return Curve == null ? "No BGCurve on this object" : null; }
        }

        public virtual string Warning
        {
            get { return null; }
        }
    }

    // The curve's maths, recalculated when the curve, its object or these settings change.
    public class BGCcMath : BGCc
    {
        public enum MathTypeEnum { Base, Optimized }

        public enum UpdateModeEnum { Regular, RendererVisible }

        public event EventHandler ChangedMath;

        public MathTypeEnum MathType;
        public int SectionParts = 30;
        public bool OptimizeStraightLines;
        public float Tolerance = 0.2f;
        public BGCurveBaseMath.Fields Fields = BGCurveBaseMath.Fields.PositionAndTangent;
        public bool UsePositionToCalculateTangents;
        public UpdateModeEnum UpdateMode;
        // Editor-only settings, kept as set.
        public Renderer RendererForUpdateCheck;
        public float SpheresScale = 1;
        public Color SpheresColor = Color.white;
        public int SpheresCount = 100;

        private BGCurveBaseMath math;
        private object state;

        public BGCurveBaseMath Math
        {
            get
            {
                Recalculate();
                return math;
            }
        }

        public BGCurveBaseMath.SectionInfo this[int i]
        {
            get { return Math.SectionInfos[i]; }
        }

        public string Info
        {
            get { return Curve == null ? null : "Curve length " + GetDistance() + ", " + Math.SectionInfos.Count + " sections"; }
        }

        public bool SupportHandles
        {
            get { return true; }
        }

        public bool SupportHandlesSettings
        {
            get { return true; }
        }

        public void Start()
        {
            EnsureMathIsCreated();
        }

        public void OnDestroy()
        {
            math = null;
            state = null;
        }

        public void EnsureMathIsCreated()
        {
            if (math == null)
            {
                math = new BGCurveBaseMath(Curve);
            }
        }

        // Recalculates when something changed since the last time, or always when forced.
        public void Recalculate(bool force = false)
        {
            EnsureMathIsCreated();
            var curve = Curve;
            object now = (curve.Version, curve.transform.position, curve.transform.rotation, curve.transform.lossyScale,
                SectionParts, Fields, OptimizeStraightLines || MathType == MathTypeEnum.Optimized, UsePositionToCalculateTangents);
            if (!force && now.Equals(state))
            {
                return;
            }
            state = now;
            math.Recalculate(SectionParts, IsCalculated(BGCurveBaseMath.Field.Tangent), OptimizeStraightLines || MathType == MathTypeEnum.Optimized, UsePositionToCalculateTangents);
            ChangedMath?.Invoke(this, EventArgs.Empty);
        }

        public bool IsCalculated(BGCurveBaseMath.Field field)
        {
            return ((int)Fields & (int)field) != 0;
        }

        public float ClampDistance(float distance)
        {
            return Mathf.Clamp(distance, 0, GetDistance());
        }

        public float GetDistance(int pointIndex = -1)
        {
            return Math.GetDistance(pointIndex);
        }

        public Vector3 CalcByDistanceRatio(float distanceRatio, out Vector3 tangent, bool useSpline = false)
        {
            return CalcByDistance(distanceRatio * GetDistance(), out tangent, useSpline);
        }

        public Vector3 CalcByDistanceRatio(BGCurveBaseMath.Field field, float distanceRatio, bool useSpline = false)
        {
            return CalcByDistance(field, distanceRatio * GetDistance(), useSpline);
        }

        public Vector3 CalcPositionByDistanceRatio(float distanceRatio, bool useSpline = false)
        {
            return CalcByDistanceRatio(BGCurveBaseMath.Field.Position, distanceRatio, useSpline);
        }

        public Vector3 CalcTangentByDistanceRatio(float distanceRatio, bool useSpline = false)
        {
            return CalcByDistanceRatio(BGCurveBaseMath.Field.Tangent, distanceRatio, useSpline);
        }

        public Vector3 CalcPositionAndTangentByDistanceRatio(float distanceRatio, out Vector3 tangent, bool useSpline = false)
        {
            return CalcByDistanceRatio(distanceRatio, out tangent, useSpline);
        }

        public Vector3 CalcByDistance(float distance, out Vector3 tangent, bool useSpline = false)
        {
            return Math.CalcByDistance(distance, out tangent, useSpline);
        }

        public Vector3 CalcByDistance(BGCurveBaseMath.Field field, float distance, bool useSpline = false)
        {
            Vector3 tangent;
            Vector3 position = CalcByDistance(distance, out tangent, useSpline);
            return field == BGCurveBaseMath.Field.Position ? position : tangent;
        }

        public Vector3 CalcPositionByDistance(float distance, bool useSpline = false)
        {
            return CalcByDistance(BGCurveBaseMath.Field.Position, distance, useSpline);
        }

        public Vector3 CalcTangentByDistance(float distance, bool useSpline = false)
        {
            return CalcByDistance(BGCurveBaseMath.Field.Tangent, distance, useSpline);
        }

        public Vector3 CalcPositionAndTangentByDistance(float distance, out Vector3 tangent, bool useSpline = false)
        {
            return CalcByDistance(distance, out tangent, useSpline);
        }

        // The closest point found first wins; with useSpline the result is put back onto the Bezier itself.
        public Vector3 CalcPositionByClosestPoint(Vector3 point, bool firstMatchOnly = false, bool useSpline = false)
        {
            float distance;
            return CalcPositionByClosestPoint(point, out distance, firstMatchOnly, useSpline);
        }

        public Vector3 CalcPositionByClosestPoint(Vector3 point, out float distance, bool firstMatchOnly = false, bool useSpline = false)
        {
            Vector3 tangent;
            return CalcPositionByClosestPoint(point, out distance, out tangent, firstMatchOnly, useSpline);
        }

        public Vector3 CalcPositionByClosestPoint(Vector3 point, out float distance, out Vector3 tangent, bool firstMatchOnly = false, bool useSpline = false)
        {
            Vector3 position = Math.CalcPositionByClosestPoint(point, out distance);
            Vector3 onSpline = CalcByDistance(distance, out tangent, useSpline);
            return useSpline ? onSpline : position;
        }

        public int CalcSectionIndexByDistance(float distance)
        {
            return Math.CalcSectionIndexByDistance(distance);
        }

        public int CalcSectionIndexByDistanceRatio(float distanceRatio)
        {
            return CalcSectionIndexByDistance(distanceRatio * GetDistance());
        }
    }

    // A place on the curve, given as a distance from its start.
    public class BGCcCursor : BGCc
    {
        public float Distance;

        public BGCcMath Math
        {
            get { return GetComponent<BGCcMath>(); }
        }

        public Vector3 CalculatePosition()
        {
            return Math.CalcPositionByDistance(Distance);
        }

        public Vector3 CalculateTangent()
        {
            return Math.CalcTangentByDistance(Distance);
        }
    }

    // Base of the components that work at the cursor of the same object.
    public abstract class BGCcWithCursor : BGCc
    {
        public BGCcCursor Cursor
        {
            get { return GetComponent<BGCcCursor>(); }
        }

        public override string Error
        {
            get { return Cursor == null ? "No BGCcCursor on this object" : base.Error; }
        }

        // How far (0..1) the cursor is between the two points of its section (or of the given one).
        public float GetT(out int fromIndex, out int toIndex, int section = -1)
        {
            var math = Cursor.Math;
            float distance = math.ClampDistance(Cursor.Distance);
            if (section < 0)
            {
                section = math.CalcSectionIndexByDistance(distance);
            }
            fromIndex = Mathf.Max(section, 0);
            toIndex = Mathf.Min(fromIndex + 1, Mathf.Max(Curve.PointsCount - 1, 0));
            if (section < 0 || section >= math.Math.SectionInfos.Count)
            {
                return 0;
            }
            var s = math[section];
            return s.Distance > 0 ? Mathf.Clamp01((distance - s.DistanceFromStartToOrigin) / s.Distance) : 0;
        }

        // A custom point field interpolated between the points around the cursor.
        public Vector3 LerpVector(string propertyName, int section = -1)
        {
            int from, to;
            float t = GetT(out from, out to, section);
            var points = Curve.Points;
            return Vector3.Lerp(points[from].GetVector3(propertyName), points[to].GetVector3(propertyName), t);
        }

        public Quaternion LerpQuaternion(string propertyName, int section = -1)
        {
            int from, to;
            float t = GetT(out from, out to, section);
            var points = Curve.Points;
            return Quaternion.Lerp(points[from].GetQuaternion(propertyName), points[to].GetQuaternion(propertyName), t);
        }
    }

    // Turns the object to face along the curve at the cursor every frame.
    public class BGCcCursorObjectRotate : BGCcWithCursor
    {
        public enum RotationInterpolationEnum { None, Lerp, Slerp }

        public enum RotationUpEnum { WorldUp, WorldCustom, LocalUpCustom }

        public event EventHandler ChangedObjectRotation;

        public RotationInterpolationEnum RotationInterpolation;
        public float LerpSpeed = 5;
        public float SlerpSpeed = 5;
        public RotationUpEnum UpMode;
        public Vector3 UpCustom = Vector3.up;
        // Per-point fields: a rotation to use instead of the tangent's, and turns around the tangent in each section.
        public BGCurvePointField RotationField;
        public BGCurvePointField RevolutionsAroundTangentField;
        public BGCurvePointField RevolutionsClockwiseField;
        public int RevolutionsAroundTangent;
        public bool RevolutionsClockwise = true;
        public Vector3 OffsetAngle;
        public Transform ObjectToManipulate;
        // Editor-only settings, kept as set.
        public float HandlesScale = 1;
        public Color HandlesColor = Color.white;

        public Quaternion Rotation { get; private set; }

        public bool SupportHandles
        {
            get { return true; }
        }

        public bool SupportHandlesSettings
        {
            get { return true; }
        }

        public bool TryToCalculateRotation(ref Quaternion rotation)
        {
            if (Cursor == null || Cursor.Math == null || Curve.PointsCount < 2)
            {
                return false;
            }
            Vector3 tangent = Cursor.CalculateTangent();
            if (tangent.sqrMagnitude < 1e-10f)
            {
                return false;
            }
            int from, to;
            float t = GetT(out from, out to);
            Vector3 up = UpMode == RotationUpEnum.WorldUp ? Vector3.up : UpMode == RotationUpEnum.WorldCustom ? UpCustom : transform.rotation * UpCustom;
            var result = RotationField != null ? LerpQuaternion(RotationField.FieldName) : Quaternion.LookRotation(tangent, up);
            var point = Curve.Points[from];
            int turns = RevolutionsAroundTangentField != null ? point.GetInt(RevolutionsAroundTangentField.FieldName) : RevolutionsAroundTangent;
            bool clockwise = RevolutionsClockwiseField != null ? point.GetBool(RevolutionsClockwiseField.FieldName) : RevolutionsClockwise;
            if (turns != 0)
            {
                result = Quaternion.AngleAxis(360f * turns * t * (clockwise ? 1 : -1), tangent) * result;
            }
            rotation = result * Quaternion.Euler(OffsetAngle);
            return true;
        }

        private void Update()
        {
            var rotation = Quaternion.identity;
            if (ObjectToManipulate == null || !TryToCalculateRotation(ref rotation))
            {
                return;
            }
            Rotation = rotation;
            var current = ObjectToManipulate.rotation;
            if (RotationInterpolation == RotationInterpolationEnum.Lerp)
            {
                rotation = Quaternion.Lerp(current, rotation, LerpSpeed * Time.deltaTime);
            }
            else if (RotationInterpolation == RotationInterpolationEnum.Slerp)
            {
                rotation = Quaternion.Slerp(current, rotation, SlerpSpeed * Time.deltaTime);
            }
            if (current != rotation)
            {
                ObjectToManipulate.rotation = rotation;
                ChangedObjectRotation?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
