// Stand-in for the Unity engine: UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, EventTrigger).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        /// <summary>
        /// The argument is dropped here, while Unity's BaseEventData keeps the event system to
        /// answer currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    /// <summary>EventSystem.current is never null here: the live EventSystem component if there is one, else a
    /// detached instance. IsPointerOverGameObject() answers the flag the host sets with SetPointerOverUI.</summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Live = new List<EventSystem>();
        static EventSystem s_Current, s_Detached;
        static bool s_PointerOverUI;

        internal override void OnAttach()
        {
            base.OnAttach();
            s_Live.Add(this);
        }

        internal override void DestroyComponent()
        {
            s_Live.Remove(this);
            base.DestroyComponent();
        }

        public static EventSystem current
        {
            get
            {
                if (s_Current != null && s_Current.isActiveAndEnabled) return s_Current;
                foreach (var es in s_Live)
                    if (es.isActiveAndEnabled) return s_Current = es;
                return s_Detached ??= new EventSystem();
            }
            set => s_Current = value;
        }

        /// <summary>Non-Unity extra: whether the pointer is over UI (default false).</summary>
        public static void SetPointerOverUI(bool over) => s_PointerOverUI = over;

        public bool IsPointerOverGameObject() => s_PointerOverUI;
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16,
    }

    /// <summary>
    /// Nothing here receives pointer events or invokes the triggers, whereas Unity's EventTrigger
    /// calls the callbacks of each entry whose eventID matches the incoming event.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry : IInstantiateCopy
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();

            object IInstantiateCopy.CopyForInstantiate() => new Entry { eventID = eventID };
        }

        List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get => m_Delegates ??= new List<Entry>();
            set => m_Delegates = value;
        }
    }
}
