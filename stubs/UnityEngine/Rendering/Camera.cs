// Stand-in for Unity's Camera (plain state; pinhole projection from the camera's pose; Render() leaves a blank target; used by the photo booth, HUD labels and camera controllers).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public RenderTexture targetTexture;

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } set { } }

        // Draws nothing: the target keeps its blank pixels.
        public void Render() { }

        Vector3 Right() { Vector3 u = transform.up, f = transform.forward; return new Vector3(u.y * f.z - u.z * f.y, u.z * f.x - u.x * f.z, u.x * f.y - u.y * f.x); }
        float TanHalf() { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); }

        // Viewport (0..1, z = distance along forward) <-> world.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float x = v.x * 2f - 1f, y = v.y * 2f - 1f;
            Vector3 f = transform.forward, u = transform.up, r = Right(), p = transform.position;
            float t = TanHalf();
            return p + (f + r * (x * t * aspect) + u * (y * t)) * v.z;
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Math.Max(1, pixelWidth), s.y / Math.Max(1, pixelHeight), s.z); }

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 dir = near - transform.position;
            return new Ray(near, dir.normalized);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }
}
