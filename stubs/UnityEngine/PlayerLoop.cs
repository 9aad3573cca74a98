// Stand-in for the Unity engine: the frame loop the host drives (non-Unity PlayerLoop), Time, Input, Screen, Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Non-Unity extra: the host drives frames with Advance(dt), Update(), LateUpdate(), EndOfFrame().
    /// Start runs before a behaviour's first Update; behaviours added during an Update call start on the next one.
    /// </summary>
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Waiting = new List<Coroutine>();

        /// <summary>Count of Update calls so far; a coroutine yielding null resumes in a later Update.</summary>
        internal static int s_Tick;

        /// <summary>Starts a new frame: sets Time.deltaTime, adds to Time.time,
        /// clears the input edges (button down/up, axes) that an Update has already seen.</summary>
        public static void Advance(float deltaTime)
        {
            Input.EndFrame();
            Time.Advance(deltaTime);
        }

        /// <summary>Start of pending behaviours, Update of live ones, then coroutines waiting for a frame or for seconds.</summary>
        public static void Update()
        {
            s_Tick++;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            var list = s_Behaviours.ToArray();
            foreach (var b in list)
            {
                if (b.m_Destroyed || b.m_Started || !b.m_EnabledState) continue;
                b.m_Started = true;
                b.Call(b.m_Cb.Start);
            }
            foreach (var b in list)
                if (!b.m_Destroyed && b.m_Started && b.m_EnabledState && b.m_Cb.Update != null) b.Call(b.m_Cb.Update);

            Resume(c => (c.m_Wait == Coroutine.Wait.NextFrame && s_Tick > c.m_Tick)
                        || (c.m_Wait == Coroutine.Wait.Seconds && s_Tick > c.m_Tick && Time.time >= c.m_Until));
        }

        public static void LateUpdate()
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Started && b.m_EnabledState && b.m_Cb.LateUpdate != null) b.Call(b.m_Cb.LateUpdate);
        }

        /// <summary>Resumes the coroutines waiting on WaitForEndOfFrame.</summary>
        public static void EndOfFrame() => Resume(c => c.m_Wait == Coroutine.Wait.EndOfFrame);

        internal static void Register(MonoBehaviour b) => s_Behaviours.Add(b);

        static void Resume(Predicate<Coroutine> ready)
        {
            var now = new List<Coroutine>();
            s_Waiting.RemoveAll(c =>
            {
                if (c.m_Done) return true;
                if (!ready(c)) return false;
                now.Add(c);
                return true;
            });
            foreach (var c in now)
                if (!c.m_Done) Step(c);
        }

        static void WaitFor(Coroutine co, Coroutine.Wait wait, float until = 0f)
        {
            co.m_Wait = wait;
            co.m_Tick = s_Tick;
            co.m_Until = until;
            s_Waiting.Add(co);
        }

        /// <summary>Runs a coroutine until its next yield and files it under what it waits for.</summary>
        internal static void Step(Coroutine co)
        {
            co.m_Wait = Coroutine.Wait.None;
            while (true)
            {
                if (co.m_Done) return;
                if (co.m_Owner.m_Destroyed) { Finish(co); return; }
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        WaitFor(co, Coroutine.Wait.Seconds, Time.time + w.m_Seconds);
                        return;
                    case WaitForEndOfFrame _:
                        WaitFor(co, Coroutine.Wait.EndOfFrame);
                        return;
                    case Coroutine other:
                        if (other.m_Done) continue;
                        co.m_Wait = Coroutine.Wait.Other;
                        other.m_Waiters.Add(co);
                        return;
                    case System.Collections.IEnumerator nested:
                        co.m_Stack.Push(nested);
                        continue;
                    default:
                        WaitFor(co, Coroutine.Wait.NextFrame);
                        return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
            var waiters = co.m_Waiters.ToArray();
            co.m_Waiters.Clear();
            foreach (var w in waiters)
                if (!w.m_Done) Step(w);
        }

        /// <summary>Stops a coroutine; whatever waited on it resumes on the next frame.</summary>
        internal static void Stop(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
            foreach (var w in co.m_Waiters)
                if (!w.m_Done) WaitFor(w, Coroutine.Wait.NextFrame);
            co.m_Waiters.Clear();
        }
    }

    public class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += deltaTime;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input set by the host (SetMousePosition, SetMouseButton, SetAxis are non-Unity extras).
    /// A button's down/up edge and an axis value are seen by one frame: they are cleared by the next
    /// PlayerLoop.Advance that follows an Update.</summary>
    public class Input
    {
        const int Buttons = 7;
        static Vector3 s_MousePosition;
        static readonly bool[] s_Held = new bool[Buttons];
        static readonly int[] s_DownTick = Filled(-1), s_UpTick = Filled(-1);
        static readonly Dictionary<string, KeyValuePair<float, int>> s_Axes = new Dictionary<string, KeyValuePair<float, int>>();
        static readonly Touch[] s_Touches = new Touch[0];

        static int[] Filled(int v)
        {
            var a = new int[Buttons];
            for (int i = 0; i < a.Length; i++) a[i] = v;
            return a;
        }

        public static Vector3 mousePosition => s_MousePosition;

        public static bool GetMouseButton(int button) => button >= 0 && button < Buttons && s_Held[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < Buttons && s_DownTick[button] >= 0;
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < Buttons && s_UpTick[button] >= 0;

        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v.Key : 0f;

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];

        // ---- host side ----
        public static void SetMousePosition(Vector3 position) => s_MousePosition = position;

        public static void SetMouseButton(int button, bool pressed)
        {
            if (button < 0 || button >= Buttons) throw new ArgumentOutOfRangeException(nameof(button));
            if (pressed && !s_Held[button]) s_DownTick[button] = PlayerLoop.s_Tick;
            else if (!pressed && s_Held[button]) s_UpTick[button] = PlayerLoop.s_Tick;
            s_Held[button] = pressed;
        }

        public static void SetAxis(string name, float value) => s_Axes[name] = new KeyValuePair<float, int>(value, PlayerLoop.s_Tick);

        internal static void EndFrame()
        {
            int tick = PlayerLoop.s_Tick;
            for (int i = 0; i < Buttons; i++)
            {
                if (s_DownTick[i] >= 0 && tick > s_DownTick[i]) s_DownTick[i] = -1;
                if (s_UpTick[i] >= 0 && tick > s_UpTick[i]) s_UpTick[i] = -1;
            }
            foreach (var key in new List<string>(s_Axes.Keys))
                if (tick > s_Axes[key].Value) s_Axes.Remove(key);
        }
    }

    public sealed class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Orthographic camera arithmetic: the view is centred on the camera's position,
    /// half the screen height spans orthographicSize world units; screen z is the distance from the camera.</summary>
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        internal override void OnAttach() => s_All.Add(this);
        internal override void DestroyComponent()
        {
            s_All.Remove(this);
            base.DestroyComponent();
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in s_All)
                    if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float UnitsPerPixel => orthographicSize / (Screen.height * 0.5f);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = UnitsPerPixel;
            var local = new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = UnitsPerPixel;
            return new Vector3(local.x / k + Screen.width * 0.5f, local.y / k + Screen.height * 0.5f, local.z);
        }
    }
}
