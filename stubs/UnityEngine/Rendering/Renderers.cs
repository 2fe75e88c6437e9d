// Stand-in for Unity's renderers, TextMesh, ParticleSystem and Light (plain state; used by pets, blood sprites, highlight circles, labels and effects).
using System;

namespace UnityEngine
{
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] Material[] _shared = new Material[0];
        bool instanced;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public bool receiveShadows = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool isVisible { get { return _enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return _shared != null && _shared.Length > 0 ? _shared[0] : null; }
            set { _shared = new[] { value }; instanced = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])(_shared ?? new Material[0]).Clone(); } set { _shared = value != null ? (Material[])value.Clone() : new Material[0]; instanced = false; } }

        // As in Unity, reading `material` gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (_shared == null || _shared.Length == 0) { _shared = new[] { new Material() }; instanced = true; }
                if (!instanced) { Instance(); }
                return _shared[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { if (!instanced) Instance(); return sharedMaterials; }
            set { sharedMaterials = value; instanced = true; }
        }
        void Instance()
        {
            _shared = Array.ConvertAll(_shared ?? new Material[0], m => m == null ? new Material() : new Material(m));
            instanced = true;
        }
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
        public bool updateWhenOffscreen;
        public float GetBlendShapeWeight(int i) { return 0f; }
        public void SetBlendShapeWeight(int i, float w) { }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool flipX, flipY;
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = new Color(1f, 1f, 1f, 1f), endColor = new Color(1f, 1f, 1f, 1f);
        public bool useWorldSpace = true, loop;
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, Math.Max(0, value)); } }
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
        public Vector3 GetPosition(int i) { return points[i]; }
        public void SetPositions(Vector3[] ps) { points = (Vector3[])ps.Clone(); }
        public int GetPositions(Vector3[] ps) { int n = Math.Min(ps.Length, points.Length); Array.Copy(points, ps, n); return n; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f, startWidth = 1f, endWidth = 1f, widthMultiplier = 1f, minVertexDistance = 0.1f;
        public Color startColor = new Color(1f, 1f, 1f, 1f), endColor = new Color(1f, 1f, 1f, 1f);
        public bool emitting = true, autodestruct;
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int fontSize;
        public float characterSize = 1f, lineSpacing = 1f, offsetZ;
        public bool richText = true;
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
        public LightShadows shadows;
        public int cullingMask = -1;
    }

    public class ParticleSystem : Component
    {
        [SerializeField] int mode;   // 0 = as loaded (plays if playOnAwake), 1 = played, 2 = stopped, 3 = paused
        [SerializeField] bool emissionOn = true;
        [SerializeField] float duration = 5f;
        [SerializeField] bool looping = true;
        public bool playOnAwake = true;
        public float time;
        public bool isPlaying { get { return (mode == 1 || (mode == 0 && playOnAwake)) && gameObject.activeInHierarchy; } }
        public bool isStopped { get { return !isPlaying && mode != 3; } }
        public bool isPaused { get { return mode == 3; } }
        public bool isEmitting { get { return isPlaying && emissionOn; } }
        public int particleCount { get { return isEmitting ? 1 : 0; } }
        public void Play(bool withChildren = true) { mode = 1; }
        public void Stop(bool withChildren = true) { mode = 2; time = 0; }
        public void Pause(bool withChildren = true) { mode = 3; }
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { time = t; }
        public bool IsAlive(bool withChildren = true) { return isPlaying; }

        // Modules are views over the system, as in Unity (settable through a copy).
        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public MainModule main { get { return new MainModule { ps = this }; } }
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.emissionOn; } set { ps.emissionOn = value; } }
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.looping; } set { ps.looping = value; } }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
        }
    }
}
