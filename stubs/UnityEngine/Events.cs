// Stand-in for the Unity engine: UnityAction delegates and UnityEvent (runtime listeners only).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
        public int GetPersistentEventCount() => 0;
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null) m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call) => m_Calls.RemoveAll(c => c == call);
        public override void RemoveAllListeners() => m_Calls.Clear();

        /// <summary>Calls every listener in the order added (a snapshot, so listeners may change the list).</summary>
        public void Invoke()
        {
            foreach (var call in m_Calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null) m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call) => m_Calls.RemoveAll(c => c == call);
        public override void RemoveAllListeners() => m_Calls.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_Calls.ToArray()) call(arg0);
        }
    }
}
