/*
 * Supports timed story sequences and their localized text. BasePart keeps an elapsed clock that
 * advances only while playing. On each Update it fires every queued StroyAction whose start time
 * has passed and that has not yet run. Begin resets the clock, ReStart resumes it, and End or Stop
 * pause it, so the owner must call Update each frame. BaseLocalizeCfg holds separate Chinese and
 * English id-to-text tables chosen by LocalizeMgr.type, and LocalizeCfg_Part1 fills only the table
 * for the language active when it is built.
 */
using System;
using MsgGameClient;
using Google.Protobuf;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class BasePart : Base
    {
        /// <summary>
        /// Hides the inherited member with a property that returns the StoryEvent singleton.
        /// </summary>
        public new StoryEvent sEvent
        {
            get
            {
                return Singleton<StoryEvent>.Instance;
            }
        }
        public new StoryObjPool sObjPool
        {
            get
            {
                return Singleton<StoryObjPool>.Instance;
            }
        }
        /// <summary>
        /// Seconds since the last Begin, summed from Time.deltaTime only while playing; ReStart
        /// continues from the current value.
        /// </summary>
        public float time = 0;
        private bool isPlay = false;
        private List<StroyAction> stroyActions = new List<StroyAction>();
        public virtual void Begin()
        {
            // Only the clock is reset; isDo flags stay set, so actions that already fired do not
            // fire again after Begin.
            time = 0;
            isPlay = true;
        }

        public virtual void End()
        {
            isPlay = false;
        }

        public virtual void ReStart()
        {
            isPlay = true;
        }

        public virtual void Stop()
        {
            isPlay = false;
        }

        public virtual void Update()
        {
            if (!isPlay)
                return;
            time += UnityEngine.Time.deltaTime;
            // Actions are never removed, so each frame scans the whole list in insertion order.
            // The test is strictly less-than: with 0.5 s frames, an action at 1.5 s fires on the
            // frame where time reaches 2.0, not at 1.5.
            for (int i = 0; i < stroyActions.Count; i++)
            {
                if (stroyActions[i] != null && stroyActions[i].time < time && !stroyActions[i].isDo)
                {
                    stroyActions[i].DoAction();
                }
            }
        }

        public virtual void AddAction(StroyAction action)
        {
            stroyActions.Add(action);
        }

        public void SendStoryIndex(int index)
        {
            MsgSotryIdxReq msg = Msgs.NewMsg<MsgSotryIdxReq>();
            msg.StoryIdx = index;
            _NetWork.Send((int)Protocol.NmGameSotryIdxReq, msg.ToByteArray());
        }

        protected BaseLocalizeCfg cfg = null;

        /// <summary>
        /// With GameEnter.UsePosz, z is -(x + size - y/100), so a larger x or size moves the point
        /// nearer and a larger y moves it back. Example: x 10, y 200, size 2 gives z = -(10 + 2 -
        /// 2) = -10.
        /// </summary>
        public Vector3 GetPostion(Vector2 pos, int size)
        {
            float x = pos.x;
            float y = pos.y;
            if (GameEnter.UsePosz)
                return new Vector3(x, y, -(x + size - (y / 100.0f)));
            else
                return new Vector3(x, y, 0);
        }

        public class StroyAction
        {
            private Action action = null;
            public float time = 0.0f;
            public bool isDo = false;
            public StroyAction(Action _action, float _time)
            {
                this.action = _action;
                this.time = _time;
                isDo = false;
            }

            public void DoAction()
            {
                if (action != null)
                {
                    // isDo is set before the delegate runs, so the action counts as done even if
                    // the delegate throws out of Update.
                    isDo = true;
                    action();
                }
            }
        }
    }

    public class BaseLocalizeCfg:Base
    {
        public Dictionary<int, string> localize_cn = new Dictionary<int, string>();
        public Dictionary<int, string> localize_eng = new Dictionary<int, string>();


        /// <summary>
        /// Only the table for the current language is searched; a missing id is logged and yields
        /// null, not an empty string.
        /// </summary>
        public string GetStr(int id)
        {
            if (LocalizeMgr.type == eLanguageType.English)
            {
                if (localize_eng.ContainsKey(id))
                    return localize_eng[id];
                Debug.LogError("eLanguageType:" + LocalizeMgr.type.ToString() + "->获取对话配置失败！id" + id.ToString());
            }
            else
            {
                if (localize_cn.ContainsKey(id))
                    return localize_cn[id];
                Debug.LogError("eLanguageType:" + LocalizeMgr.type.ToString() + "->获取对话配置失败！id" + id.ToString());
            }
            return null;
        }

        /// <summary>
        /// A duplicate id is logged and the first value is kept.
        /// </summary>
        public void AddCfg_CN(int id, string value)
        {
            if (localize_cn.ContainsKey(id))
                Debug.LogError("添加中文配置失败，配置ID已经存在！id:" + id.ToString());
            else
                localize_cn.Add(id, value);
        }

        public void AddCfg_Eng(int id, string value)
        {
            if (localize_eng.ContainsKey(id))
                Debug.LogError("添加中文配置失败，配置ID已经存在！id:" + id.ToString());
            else
                localize_eng.Add(id, value);
        }

    }

    class LocalizeCfg_Part1 : BaseLocalizeCfg
    {
        public LocalizeCfg_Part1()
        {
            // Only the table for the language active at construction is filled, so if
            // LocalizeMgr.type changes later, GetStr searches the empty table and returns null.
            if (LocalizeMgr.type == eLanguageType.English)
            {
                AddCfg_Eng(1, "For five years in a row, 99% of people were killed in winter");
                AddCfg_Eng(2, "Hank:");
                AddCfg_Eng(3, "Max:");
                AddCfg_Eng(4, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0Max, check the coordinates!！");
                AddCfg_Eng(5, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A030 degrees south latitude, 25 degrees east longitude, we are already in South Africa!");
                AddCfg_Eng(6, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0We are going to camp. The Blizzard is upgraded. We need to repair the high-pressure precombustion");
                AddCfg_Eng(7, "    Set up our workshop,Put on warm\r\nclothes and search around carefully!");
            }
            else
            {
                AddCfg_CN(1, "For five years in a row, 99% of people were killed in winter");
                AddCfg_CN(2, "汉克:");
                AddCfg_CN(3, "马克斯:");
                AddCfg_CN(4, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0马克斯， 检查坐标！");
                AddCfg_CN(5, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0南纬30度，东经25度，我们已经在南非了！");
                AddCfg_CN(6, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0我们要在这里扎营，暴风雪已经升级了，必须马上修好高压预燃器！");
                AddCfg_CN(7, "    搭建工作间，我们要仔细搜索一下\r\n周边，希望能找到一些有用的东西。");
            }
        }
    }
}
