// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Marks engine bookkeeping fields that Instantiate must not copy.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    /// <summary>Plain (non-Object) values that Instantiate copies by their own rule (EventTrigger.Entry).</summary>
    internal interface IInstantiateCopy
    {
        object CopyForInstantiate();
    }

    public class Object
    {
        static int s_NextId;
        [NoClone] internal bool m_Destroyed;
        [NoClone] int m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextId);
        [NoClone] string m_Name = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";

        static bool CompareBaseObjects(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null), yNull = ReferenceEquals(y, null);
            if (xNull && yNull) return true;
            if (yNull) return x.m_Destroyed;
            if (xNull) return y.m_Destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);
        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);

        public override bool Equals(object other)
        {
            if (other is Object o) return CompareBaseObjects(this, o);
            return other == null && m_Destroyed;
        }

        public override int GetHashCode() => m_InstanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)CloneObject(original, null, false);
        public static Object Instantiate(Object original) => CloneObject(original, null, false);

        internal static Object CloneObject(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go:
                    return Cloner.CloneHierarchy(go, parent, worldPositionStays, out _);
                case Component c:
                    Cloner.CloneHierarchy(c.gameObject, parent, worldPositionStays, out var map);
                    return (Object)map[c];
                default:
                    var copy = (Object)original.MemberwiseClone();
                    copy.m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextId);
                    copy.m_Name = original.name + "(Clone)";
                    return copy;
            }
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => DestroyNow(obj);

        /// <summary>
        /// Destroy leads here and tears the object down at once. Unity's Destroy waits until after
        /// the current Update loop, so in Unity the object stays usable for the rest of the frame.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.DestroyHierarchy();
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    c.gameObject?.m_Components.Remove(c);
                    c.DestroyComponent();
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        string m_Tag = "Untagged";
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, typeof(Transform), true) { }

        internal GameObject(string name, bool placeholder, Type transformType, bool registerRoot)
        {
            this.name = name;
            isPlaceholder = placeholder;
            m_Transform = (Transform)Component.Create(this, transformType);
            m_Transform.OnAttach();
            if (registerRoot) s_Roots.Add(this);
        }

        /// <summary>Non-Unity extra: a blank object standing in for missing art (prefab or scene object).
        /// Find(path) on it creates missing children, GetComponent&lt;T&gt;() adds a missing concrete T.</summary>
        public static GameObject CreatePlaceholder(string name) => new GameObject(name, true, typeof(RectTransform), true);

        /// <summary>Non-Unity extra: true for placeholder objects (see CreatePlaceholder).</summary>
        public bool isPlaceholder { get; internal set; }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;

        public string tag
        {
            get => m_Tag;
            // Any string is accepted here, while Unity throws when the tag is not defined in the
            // tag manager.
            set => m_Tag = value ?? "Untagged";
        }

        public bool activeSelf => m_Active;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_Active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            m_Active = value;
            RefreshHierarchyState();
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a concrete Component type.");
                return null;
            }
            if (m_Destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) ConvertToRectTransform();
                return componentType.IsInstanceOfType(m_Transform) ? m_Transform : null;
            }
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(componentType) && !(m_Transform is RectTransform))
                ConvertToRectTransform();
            // AddComponent here ignores [RequireComponent] and [DisallowMultipleComponent]. Unity
            // honours both, adding the required components and refusing a duplicate.
            var c = Component.Create(this, componentType);
            c.OnAttach();
            c.RefreshState();
            return c;
        }

        internal void ConvertToRectTransform()
        {
            var old = m_Transform;
            var rt = (RectTransform)Component.Create(this, typeof(RectTransform));
            m_Components.Remove(rt);
            m_Components[m_Components.IndexOf(old)] = rt;
            rt.TakeOver(old);
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        static bool CanAutoAdd(Type t) =>
            typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
            && !typeof(Transform).IsAssignableFrom(t)
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
            && t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        /// <summary>On a placeholder, adds a missing concrete component; otherwise null.</summary>
        internal Component AutoAdd(Type type) =>
            isPlaceholder && !m_Destroyed && CanAutoAdd(type) ? AddComponent(type) : null;

        public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;

        public Component GetComponent(Type type) => FindComponent(type) ?? AutoAdd(type);

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Hierarchy(includeInactive))
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && c is T t) return t;
            // A placeholder resolves every lookup: add the component on itself.
            return AutoAdd(typeof(T)) is T added ? added : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in Hierarchy(includeInactive))
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive subtrees skipped unless includeInactive.</summary>
        internal List<GameObject> Hierarchy(bool includeInactive)
        {
            var list = new List<GameObject>();
            if (m_Destroyed || (!includeInactive && !activeInHierarchy)) return list;
            Collect(this, includeInactive, list);
            return list;
        }

        static void Collect(GameObject go, bool includeInactive, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.m_Transform.m_Children)
            {
                var cg = child.gameObject;
                if (cg.m_Destroyed || (!includeInactive && !cg.m_Active)) continue;
                Collect(cg, includeInactive, list);
            }
        }

        // ---- static finds ----
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (var root in s_Roots.ToArray())
                foreach (var go in root.Hierarchy(false))
                    yield return go;
        }

        /// <summary>
        /// A tag that is not defined just gives null in this stub, while Unity throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in ActiveObjects())
                if (go.m_Tag == tag) return go;
            return null;
        }

        // ---- lifecycle ----
        /// <summary>Brings every behaviour below this object in line with its active/enabled state
        /// (Awake, OnEnable, OnDisable, stopping coroutines of deactivated objects).</summary>
        internal void RefreshHierarchyState()
        {
            foreach (var go in Hierarchy(true))
                foreach (var c in go.m_Components.ToArray())
                    c.RefreshState();
        }

        internal void DestroyHierarchy()
        {
            var t = m_Transform;
            if (t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
            else s_Roots.Remove(this);
            foreach (var go in Hierarchy(true))
            {
                foreach (var c in go.m_Components.ToArray()) c.DestroyComponent();
                go.m_Destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        [NoClone] internal GameObject m_GameObject;

        internal static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        /// <summary>Called once the component sits on its GameObject (registers cameras, behaviours ...).</summary>
        internal virtual void OnAttach() { }
        /// <summary>Applies active/enabled changes (MonoBehaviour callbacks).</summary>
        internal virtual void RefreshState() { }
        internal virtual void DestroyComponent() => m_Destroyed = true;

        internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
        internal override void SetName(string value)
        {
            if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value);
        }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                RefreshState();
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
