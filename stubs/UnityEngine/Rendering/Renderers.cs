// Stand-in for Unity's renderers, TextMesh and ParticleSystem (plain state; used by pets, blood sprites, highlight circles, labels and effects).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] Material[] _shared = new Material[0];
        bool instanced;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material sharedMaterial
        {
            get { return _shared != null && _shared.Length > 0 ? _shared[0] : null; }
            set { _shared = new[] { value }; instanced = false; }
        }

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
        void Instance()
        {
            _shared = Array.ConvertAll(_shared ?? new Material[0], m => m == null ? new Material() : new Material(m));
            instanced = true;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
    }
}
