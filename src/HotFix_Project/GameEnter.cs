/*
 * Bootstraps the hot-fix code and serves as its frame clock. Init sets the language, registers the
 * network hook and loads asset bundles; half a second after loading it starts panels, config and
 * the main loader, whose completion closes the update panel and starts login. The host must call
 * Update and LateUpdate every frame. Update runs due delayed callbacks, then every-frame
 * subscribers, then one of four throttled groups chosen by the frame count modulo 5. Subscribers
 * and pending callbacks live in static fields that all callers share.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameWork;

namespace HotFix_Project
{
    public class GameEnter : Base
    {
        public const string IpAddress = "203.0.113.10";
        public const int account_Port = 14011;
        public const int login_Port = 14021;
        public static bool UsePosz = true;
        public static bool LoadWithTest = false;
        public static bool PlayStory = true;
        public static void Init()
        {
            Debug.Log("初始化执行热更代码~~~~~~~~~");
            LocalizeMgr.type = eLanguageType.English;
            _NetWork.Init();
            // OnInitialize is only queued in inovkeList here, so it runs only once Update is being
            // called each frame and 0.5 s of frame time has added up.
            ResMgr.Initialize("StreamingAssets", () => { //加载AB资源
                GameMgr.gameObject.AddComponent<AtlasLoad>();
                GameEnter.AddInvokeFunc(() => {
                    OnInitialize();
                }, 0.5f);
            } );
        }

        public static void ApplicationQuit()
        {
            Debug.Log("关闭热更DLL");
        }
        static void OnInitialize()
        {
            PanelMgr.Init();
            CfgMgr.Init();

            // The callback runs once MainLoader finishes: progress jumps to 100, the update panel
            // closes 0.2 s later, then ResConvert and Login are started in that order.
            Singleton<MainLoader>.Instance.StartLoad(() => {
                GameWork.UpdatePanel.Instance.SetProcess(100);
                GameWork.UpdatePanel.Instance.CloseWithDelTime(0.2f);
                Singleton<ResConvert>.Instance.Init();
                Login.Instance.Init();
            });
        }

        public static void Update()
        {
            // FrameCount picks which throttled group UpdateLow fires; time only accumulates here
            // and is zeroed with it.
            FrameCount++;
            time += Time.deltaTime;
            if (inovkeList.Count > 0)
            {
                // Walking backwards lets the current entry be removed without skipping others.
                // Callbacks queued from inside DoInvoke land above index i, so they are first
                // checked next frame.
                for (int i = inovkeList.Count - 1; i >= 0; i--)
                {
                    InvokeData temp = inovkeList[i];
                    temp.time += Time.deltaTime;
                    // The delay is measured by summing deltaTime from when the callback was
                    // queued. For example, a 0.5 s delay at 60 fps fires after about 30 frames.
                    if (!temp.isOpen && temp.time >= temp.delay)
                    {
                        temp.isOpen = true;
                        temp.DoInvoke();
                        inovkeList.Remove(temp);
                    }
                }
            }

            // Every-frame subscribers receive this frame's deltaTime.
            if (e_UpdateEvent != null) e_UpdateEvent(Time.deltaTime);
            UpdateLow();
            // Wrapping well before int overflow keeps the modulo arithmetic in UpdateLow valid.
            if (FrameCount > 99999999)
            {
                FrameCount = 0;
                time = 0;
            }
        }

        private static float time = 0;
        private static int FrameCount = 0;

        /// <summary>
        /// Each group is called on one frame in five with the time accumulated since its last call,
        /// so at 60 fps a group gets about 5/60 s. Frames with remainder 4 call no group. An empty
        /// group keeps accumulating, so its first subscriber's first call can receive a large
        /// value.
        /// </summary>
        private static void UpdateLow()
        {
            float time = Time.deltaTime;
            lowEventTime0 += time;
            lowEventTime1 += time;
            lowEventTime2 += time;
            lowEventTime3 += time;
            int temp = FrameCount % 5;
            if (temp == 0 && e_UpdateEventLow0 != null)
            {
                e_UpdateEventLow0(lowEventTime0);
                lowEventTime0 = 0;
            }
            else if (temp == 1 && e_UpdateEventLow1 != null)
            {
                e_UpdateEventLow1(lowEventTime1);
                lowEventTime1 = 0;
            }
            else if (temp == 2 && e_UpdateEventLow2 != null)
            {
                e_UpdateEventLow2(lowEventTime2);
                lowEventTime2 = 0;
            }
            else if (temp == 3 && e_UpdateEventLow3 != null)
            {
                e_UpdateEventLow3(lowEventTime3);
                lowEventTime3 = 0;
            }
        }

        /// <summary>
        /// Forwards the host's late-update tick to every registered handler; no time value is
        /// passed.
        /// </summary>
        public static void LateUpdate()
        {
            if (e_LateUpdateEvent != null) e_LateUpdateEvent();
        }

        /// <summary>
        /// These are multicast delegates: adding the same action twice makes it run twice per call,
        /// and each remove takes out one copy.
        /// </summary>
        private static Action<float> e_UpdateEvent;
        private static Action<float> e_UpdateEventLow0;
        private static Action<float> e_UpdateEventLow1;
        private static Action<float> e_UpdateEventLow2;
        private static Action<float> e_UpdateEventLow3;
        private static Action e_LateUpdateEvent;
        public static void AddUpdate(Action<float> action)
        {
            e_UpdateEvent += action;
        }

        public static void RemoveUpdate(Action<float> action)
        {
            e_UpdateEvent -= action;
        }

        private static float lowEventTime0 = 0;
        private static float lowEventTime1 = 0;
        private static float lowEventTime2 = 0;
        private static float lowEventTime3 = 0;
        /// <summary>
        /// Only ever increases, so removals never rebalance the four groups.
        /// </summary>
        private static int lowUpdateCount = 0;
        public static void AddUpdateLow(Action<float> action)
        {
            // Spreads new throttled hooks across the four groups in turn; RemoveUpdateLow takes
            // them out again.
            int temp = lowUpdateCount % 4;
            if (temp == 0) e_UpdateEventLow0 += action;
            if (temp == 1) e_UpdateEventLow1 += action;
            if (temp == 2) e_UpdateEventLow2 += action;
            if (temp == 3) e_UpdateEventLow3 += action;
            lowUpdateCount++;
        }

        /// <summary>
        /// The group an action was put in is not recorded, so it is removed from all four; removing
        /// from a group that lacks it changes nothing.
        /// </summary>
        public static void RemoveUpdateLow(Action<float> action)
        {
            e_UpdateEventLow0 -= action;
            e_UpdateEventLow1 -= action;
            e_UpdateEventLow2 -= action;
            e_UpdateEventLow3 -= action;
        }

        public static void AddLateUpdate(Action action)
        {
            e_LateUpdateEvent += action;
        }
        public static void RemoveLateUpdate(Action action)
        {
            e_LateUpdateEvent -= action;
        }

        /// <summary>
        /// Pending delayed callbacks; each is removed right after it runs, so it fires once.
        /// </summary>
        private static List<InvokeData> inovkeList = new List<InvokeData>();
        /// <summary>
        /// The args object is stored with the action in InvokeData and is handed over when it
        /// fires.
        /// </summary>
        public static void AddInvokeFunc(Action<object> action, float delay, object args)
        {
            InvokeData data = new InvokeData(action, delay, args);
            inovkeList.Add(data);
        }

        public static void AddInvokeFunc(Action action, float delay)
        {
            InvokeData data = new InvokeData(action, delay);
            inovkeList.Add(data);
        }
    }
}
