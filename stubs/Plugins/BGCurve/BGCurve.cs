// Stands in for BG Curve (BansheeGz.BGSpline.Curve): a curve of points with Bezier control handles and custom point fields.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
    public class BGCurve : MonoBehaviour
    {
        [SerializeField] private List<BGCurvePoint> points = new List<BGCurvePoint>();

        // Goes up on every change of a point, so the maths knows to recalculate.
        internal int Version { get; private set; }

        public BGCurvePoint[] Points
        {
            get { return points.ToArray(); }
        }

        public int PointsCount
        {
            get { return points.Count; }
        }

        public void AddPoint(BGCurvePoint point)
        {
            points.Add(point);
            Changed();
        }

        public void Clear()
        {
            points.Clear();
            Changed();
        }

        /// <summary>
        /// Only counts the change, so BGCcMath can see it through Version; the library's BGCurve
        /// also raises a Changed event for listeners, which this stub does not have.
        /// </summary>
        internal void Changed()
        {
            Version++;
        }
    }

    // A custom value every point of a curve can carry, by name.
    public class BGCurvePointField
    {
        public string FieldName;
        public Type ValueType;
    }

    // One point: a position and the two handles of the Bezier sections on either side of it.
    // Local values are in the curve's space; handles are kept as offsets from the point.
    [Serializable]
    public class BGCurvePoint
    {
        public enum ControlTypeEnum { Absent, BezierSymmetrical, BezierIndependant }

        public enum FieldEnum
        {
            PositionLocal, PositionLocalTransformed, PositionWorld, ControlFirstLocal, ControlFirstLocalTransformed,
            ControlFirstWorld, ControlSecondLocal, ControlSecondLocalTransformed, ControlSecondWorld
        }

        // The values of the custom fields, by field name.
        [Serializable]
        public class FieldsValues
        {
            internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        }

        [SerializeField] private BGCurve curve;
        [SerializeField] private Transform pointTransform;
        [SerializeField] private Vector3 positionLocal, controlFirstLocal, controlSecondLocal;
        [SerializeField] private ControlTypeEnum controlType;
        [SerializeField] private FieldsValues fieldsValues = new FieldsValues();

        public BGCurvePoint(BGCurve curve, Vector3 position, bool setXZPlane = false)
            : this(curve, null, position, ControlTypeEnum.Absent, Vector3.zero, Vector3.zero, setXZPlane)
        {
        }

        public BGCurvePoint(BGCurve curve, Vector3 position, ControlTypeEnum controlType, bool setXZPlane = false)
            : this(curve, null, position, controlType, Vector3.zero, Vector3.zero, setXZPlane)
        {
        }

        public BGCurvePoint(BGCurve curve, Vector3 position, ControlTypeEnum controlType, Vector3 controlFirstLocal, Vector3 controlSecondLocal, bool setXZPlane = false)
            : this(curve, null, position, controlType, controlFirstLocal, controlSecondLocal, setXZPlane)
        {
        }

        // With a point transform the point follows that object; setXZPlane drops the values onto the XZ plane (y = 0).
        public BGCurvePoint(BGCurve curve, Transform pointTransform, Vector3 positionLocal, ControlTypeEnum controlType, Vector3 controlFirstLocal, Vector3 controlSecondLocal, bool setXZPlane = false)
        {
            this.curve = curve;
            this.controlType = controlType;
            this.positionLocal = setXZPlane ? new Vector3(positionLocal.x, 0, positionLocal.z) : positionLocal;
            this.controlFirstLocal = setXZPlane ? new Vector3(controlFirstLocal.x, 0, controlFirstLocal.z) : controlFirstLocal;
            this.controlSecondLocal = setXZPlane ? new Vector3(controlSecondLocal.x, 0, controlSecondLocal.z) : controlSecondLocal;
            if (pointTransform != null)
            {
                this.pointTransform = pointTransform;
                pointTransform.position = curve.transform.TransformPoint(this.positionLocal);
            }
        }

        public BGCurve Curve
        {
            get { return curve; }
        }

        public Transform PointTransform
        {
            get { return pointTransform; }
            set { pointTransform = value; Changed(); }
        }

        public ControlTypeEnum ControlType
        {
            get { return controlType; }
            set { controlType = value; Changed(); }
        }

        public FieldsValues PrivateValuesForFields
        {
            get { return fieldsValues; }
            set { fieldsValues = value; Changed(); }
        }

        public Vector3 PositionWorld
        {
            get { return pointTransform != null ? pointTransform.position : Owner.TransformPoint(positionLocal); }
            set
            {
                if (pointTransform != null)
                {
                    pointTransform.position = value;
                }
                positionLocal = Owner.InverseTransformPoint(value);
                Changed();
            }
        }

        public Vector3 PositionLocal
        {
            get { return Owner.InverseTransformPoint(PositionWorld); }
            set { PositionWorld = Owner.TransformPoint(value); }
        }

        public Vector3 PositionLocalTransformed
        {
            get { return PositionWorld - Owner.position; }
            set { PositionWorld = Owner.position + value; }
        }

        public Vector3 ControlFirstLocal
        {
            get { return controlFirstLocal; }
            set { SetControls(value, controlType == ControlTypeEnum.BezierSymmetrical ? -value : controlSecondLocal); }
        }

        public Vector3 ControlSecondLocal
        {
            get { return controlSecondLocal; }
            set { SetControls(controlType == ControlTypeEnum.BezierSymmetrical ? -value : controlFirstLocal, value); }
        }

        public Vector3 ControlFirstLocalTransformed
        {
            get { return Owner.TransformVector(controlFirstLocal); }
            set { ControlFirstLocal = Owner.InverseTransformVector(value); }
        }

        public Vector3 ControlSecondLocalTransformed
        {
            get { return Owner.TransformVector(controlSecondLocal); }
            set { ControlSecondLocal = Owner.InverseTransformVector(value); }
        }

        public Vector3 ControlFirstWorld
        {
            get { return PositionWorld + ControlFirstLocalTransformed; }
            set { ControlFirstLocalTransformed = value - PositionWorld; }
        }

        public Vector3 ControlSecondWorld
        {
            get { return PositionWorld + ControlSecondLocalTransformed; }
            set { ControlSecondLocalTransformed = value - PositionWorld; }
        }

        private Transform Owner
        {
            get { return curve.transform; }
        }

        public Vector3 Get(FieldEnum field)
        {
            switch (field)
            {
                case FieldEnum.PositionLocal: return PositionLocal;
                case FieldEnum.PositionLocalTransformed: return PositionLocalTransformed;
                case FieldEnum.PositionWorld: return PositionWorld;
                case FieldEnum.ControlFirstLocal: return ControlFirstLocal;
                case FieldEnum.ControlFirstLocalTransformed: return ControlFirstLocalTransformed;
                case FieldEnum.ControlFirstWorld: return ControlFirstWorld;
                case FieldEnum.ControlSecondLocal: return ControlSecondLocal;
                case FieldEnum.ControlSecondLocalTransformed: return ControlSecondLocalTransformed;
                default: return ControlSecondWorld;
            }
        }

        // A field with no value yet reads as the default of its type.
        public object GetField(string fieldName, Type type)
        {
            object value;
            if (fieldsValues.values.TryGetValue(fieldName, out value))
            {
                return value;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        public void SetField(string fieldName, object value, Type type)
        {
            fieldsValues.values[fieldName] = value;
            Changed();
        }

        public float GetFloat(string fieldName) { return (float)GetField(fieldName, typeof(float)); }
        public bool GetBool(string fieldName) { return (bool)GetField(fieldName, typeof(bool)); }
        public int GetInt(string fieldName) { return (int)GetField(fieldName, typeof(int)); }
        public Vector3 GetVector3(string fieldName) { return (Vector3)GetField(fieldName, typeof(Vector3)); }
        public Quaternion GetQuaternion(string fieldName) { return (Quaternion)GetField(fieldName, typeof(Quaternion)); }
        public Bounds GetBounds(string fieldName) { return (Bounds)GetField(fieldName, typeof(Bounds)); }
        public Color GetColor(string fieldName) { return (Color)GetField(fieldName, typeof(Color)); }
        public void SetFloat(string fieldName, float value) { SetField(fieldName, value, typeof(float)); }
        public void SetBool(string fieldName, bool value) { SetField(fieldName, value, typeof(bool)); }
        public void SetInt(string fieldName, int value) { SetField(fieldName, value, typeof(int)); }
        public void SetVector3(string fieldName, Vector3 value) { SetField(fieldName, value, typeof(Vector3)); }
        public void SetQuaternion(string fieldName, Quaternion value) { SetField(fieldName, value, typeof(Quaternion)); }
        public void SetBounds(string fieldName, Bounds value) { SetField(fieldName, value, typeof(Bounds)); }
        public void SetColor(string fieldName, Color value) { SetField(fieldName, value, typeof(Color)); }

        // A field added to the curve gets its default value in the point's values.
        public static void PrivateFieldAdded(BGCurvePointField field, FieldsValues privateValues)
        {
            privateValues.values[field.FieldName] = field.ValueType != null && field.ValueType.IsValueType ? Activator.CreateInstance(field.ValueType) : null;
        }

        // Values are kept by name here, so the field's index is not needed.
        public static void PrivateFieldDeleted(BGCurvePointField field, int index, FieldsValues privateValues)
        {
            privateValues.values.Remove(field.FieldName);
        }

        public override string ToString()
        {
            return "Point [localPosition=" + positionLocal + "]";
        }

        private void SetControls(Vector3 first, Vector3 second)
        {
            controlFirstLocal = first;
            controlSecondLocal = second;
            Changed();
        }

        private void Changed()
        {
            if (curve != null)
            {
                curve.Changed();
            }
        }
    }
}
