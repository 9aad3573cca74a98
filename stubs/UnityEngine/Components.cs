// Stand-in for the Unity engine: assets (Sprite, Material, TextAsset) and plain-state components (renderers, Animator ...).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        /// <summary>Non-Unity extra: a blank sprite (real Unity makes them with Sprite.Create).</summary>
        public Sprite() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        /// <summary>Non-Unity extra: a blank material.</summary>
        public Material() { }
        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            color = source.color;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Color color { get; set; } = Color.white;
        public void SetFloat(string name, float value) => m_Props[name] = value;
    }

    public class TextAsset : Object
    {
        readonly string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text => m_Text;
        public override string ToString() => m_Text;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Records the parameters it is given; no animation runs.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => m_Params[name] = value;
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public int GetInteger(string name) => m_Params.TryGetValue(name, out var v) && v is int i ? i : 0;
    }

    /// <summary>
    /// Play and Stop only set flags, and no particles are emitted or simulated.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => { p.m_Playing = true; p.m_Paused = false; });
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => { p.m_Playing = false; p.m_Paused = false; });

        void Each(bool withChildren, System.Action<ParticleSystem> act)
        {
            if (!withChildren || gameObject == null) { act(this); return; }
            foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }
    }

    /// <summary>
    /// The alpha is only stored here, whereas in Unity it also fades every graphic below the group.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
