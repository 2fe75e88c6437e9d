// Stand-in for Unity's Camera (plain state; pinhole projection from the camera's pose; Render() leaves a blank target; used by the photo booth, HUD labels and camera controllers).
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public bool allowHDR, allowMSAA;
        public int renderCount;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Object.FindObjectsOfType<Camera>())
                {
                    if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.gameObject.activeInHierarchy); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } set { } }

        // Draws nothing: the target keeps its blank pixels.
        public void Render() { renderCount++; }

        Vector3 Right() { Vector3 u = transform.up, f = transform.forward; return new Vector3(u.y * f.z - u.z * f.y, u.z * f.x - u.x * f.z, u.x * f.y - u.y * f.x); }
        float TanHalf() { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); }

        // Viewport (0..1, z = distance along forward) <-> world.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float x = v.x * 2f - 1f, y = v.y * 2f - 1f;
            Vector3 f = transform.forward, u = transform.up, r = Right(), p = transform.position;
            if (orthographic) return p + r * (x * orthographicSize * aspect) + u * (y * orthographicSize) + f * v.z;
            float t = TanHalf();
            return p + (f + r * (x * t * aspect) + u * (y * t)) * v.z;
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 d = w - transform.position, f = transform.forward, u = transform.up, r = Right();
            float z = Vector3.Dot(d, f), x = Vector3.Dot(d, r), y = Vector3.Dot(d, u);
            if (orthographic) return new Vector3(x / (orthographicSize * aspect) * 0.5f + 0.5f, y / orthographicSize * 0.5f + 0.5f, z);
            float t = TanHalf(), zz = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            return new Vector3(x / (zz * t * aspect) * 0.5f + 0.5f, y / (zz * t) * 0.5f + 0.5f, z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Math.Max(1, pixelWidth), s.y / Math.Max(1, pixelHeight), s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : (near - transform.position);
            return new Ray(near, dir.normalized);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }
}
