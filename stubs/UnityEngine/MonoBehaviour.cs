// Stand-in for the Unity engine: MonoBehaviour callbacks found by name, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Other }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Tick;
        internal float m_Until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>The callbacks Unity finds by name, cached per type.</summary>
        internal sealed class Callbacks
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, Callbacks> s_Callbacks = new Dictionary<Type, Callbacks>();

        [NoClone] internal Callbacks m_Cb;
        [NoClone] internal bool m_Awoken, m_EnabledState, m_Started;
        [NoClone] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        static Callbacks CallbacksOf(Type type)
        {
            lock (s_Callbacks)
            {
                if (s_Callbacks.TryGetValue(type, out var cb)) return cb;
                cb = new Callbacks
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                };
                return s_Callbacks[type] = cb;
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters) return m;
            }
            return null;
        }

        /// <summary>Calls a callback; exceptions are logged as Unity does, and the loop goes on.</summary>
        internal void Call(MethodInfo method)
        {
            if (method == null) return;
            try
            {
                object result = method.Invoke(this, null);
                if (result is IEnumerator routine && !m_Destroyed) StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, this); }
            catch (Exception e) { Debug.LogException(e, this); }
        }

        internal override void OnAttach()
        {
            m_Cb = CallbacksOf(GetType());
            PlayerLoop.Register(this);
        }

        internal override void RefreshState()
        {
            if (m_Destroyed || m_GameObject == null || m_Cb == null) return;
            bool goActive = m_GameObject.activeInHierarchy;
            if (goActive && !m_Awoken)
            {
                m_Awoken = true;
                Call(m_Cb.Awake);
                if (m_Destroyed) return;
                goActive = m_GameObject.activeInHierarchy;
            }
            bool shouldBeEnabled = goActive && enabled;
            if (shouldBeEnabled && !m_EnabledState)
            {
                m_EnabledState = true;
                Call(m_Cb.OnEnable);
            }
            else if (!shouldBeEnabled && m_EnabledState)
            {
                m_EnabledState = false;
                Call(m_Cb.OnDisable);
            }
            if (!goActive) StopAllCoroutines();
        }

        internal override void DestroyComponent()
        {
            if (m_Destroyed) return;
            if (m_Cb == null) { m_Destroyed = true; return; }
            if (m_EnabledState) { m_EnabledState = false; Call(m_Cb.OnDisable); }
            if (m_Awoken) Call(m_Cb.OnDestroy);
            StopAllCoroutines();
            m_Destroyed = true;
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            PlayerLoop.Step(co);
            return co;
        }

        /// <summary>
        /// This is internal here, so game code cannot call it; in Unity, StopAllCoroutines is a
        /// public method of MonoBehaviour.
        /// </summary>
        internal void StopAllCoroutines()
        {
            if (m_Coroutines.Count == 0) return;
            foreach (var co in m_Coroutines.ToArray()) PlayerLoop.Stop(co);
        }
    }
}
