// Stand-in for the Unity engine: assets (Sprite, Material, TextAsset) and plain-state components (renderers, Animator ...).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        /// <summary>Non-Unity extra: a blank sprite (real Unity makes them with Sprite.Create).</summary>
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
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
        public float GetFloat(string name) => m_Props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public Color GetColor(string name) => m_Props.TryGetValue(name, out var v) && v is Color c ? c : Color.clear;
        public void SetInt(string name, int value) => m_Props[name] = value;
        public int GetInt(string name) => m_Props.TryGetValue(name, out var v) && v is int i ? i : 0;
        public bool HasProperty(string name) => m_Props.ContainsKey(name);
    }

    public class TextAsset : Object
    {
        readonly string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text => m_Text;
        public byte[] bytes => Encoding.UTF8.GetBytes(m_Text);
        public override string ToString() => m_Text;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Material material { get; set; }
        public Material sharedMaterial { get => material; set => material = value; }
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
    }

    /// <summary>Records the parameters it is given; no animation runs.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        /// <summary>The state last passed to Play (non-Unity read-back).</summary>
        public string currentStateName { get; private set; }

        public void SetBool(string name, bool value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public int GetInteger(string name) => m_Params.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => m_Params[name] = value;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetTrigger(string name) => m_Params[name] = true;
        public void ResetTrigger(string name) => m_Params.Remove(name);
        public void Play(string stateName) => currentStateName = stateName;
        public void Play(string stateName, int layer) => currentStateName = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => currentStateName = stateName;
    }

    public sealed class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing;

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => { p.m_Playing = true; p.m_Paused = false; });
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => { p.m_Playing = false; p.m_Paused = false; });
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) => Each(withChildren, p => { if (p.m_Playing) p.m_Paused = true; });
        public void Clear() { }
        public void Clear(bool withChildren) { }

        void Each(bool withChildren, System.Action<ParticleSystem> act)
        {
            if (!withChildren || gameObject == null) { act(this); return; }
            foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
