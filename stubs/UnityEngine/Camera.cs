// Stand-in for UnityEngine.Camera: no rendering, but real projection maths for the point conversions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> enabledCameras = new List<Camera>();
        public static Camera main => enabledCameras.FirstOrDefault(c => c && c.CompareTag("MainCamera"));

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public Rect pixelRect
        {
            get
            {
                float w = TargetWidth, h = TargetHeight;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }
        // a camera that renders into a texture uses the texture's size for its pixel maths
        public RenderTexture targetTexture { get; set; }
        float TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
        float TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect { get { return _aspect > 0 ? _aspect : pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f; } set { _aspect = value; } }
        float _aspect = -1;

        // view space: camera at origin looking down -z (OpenGL convention, as Unity does)
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
        /// <summary>
        /// Unity lets projectionMatrix and worldToCameraMatrix be assigned; here both are get-only
        /// and always rebuilt from the camera settings and the transform.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(p);
            Vector4 c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1);
            float w = c.w == 0 ? 1e-6f : c.w;
            return new Vector3((c.x / w + 1) * 0.5f, (c.y / w + 1) * 0.5f, -v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        // viewport (x, y) plus z = distance in front of the camera → world
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float nx = p.x * 2 - 1, ny = p.y * 2 - 1, z = p.z;
            Vector3 v;
            if (orthographic) v = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, -z);
            else
            {
                float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                v = new Vector3(nx * t * aspect * z, ny * t * z, -z);
            }
            return worldToCameraMatrix.inverse.MultiplyPoint3x4(v);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));

        internal override void OnEnabled() { enabledCameras.Add(this); }
        internal override void OnDisabled() { enabledCameras.Remove(this); }
        internal static void ResetState() { enabledCameras.Clear(); }
    }
}
