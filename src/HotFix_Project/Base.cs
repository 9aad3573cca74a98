/*
 * Gives hot-fix classes static shortcuts to the game's manager singletons, each looked up again on
 * every access through Singleton<T>.Instance or SingletonBehaviour<T>.Instance. It also adds
 * instance helpers for delayed calls, the main camera, and swapping UI text to English. Subclasses
 * such as the entity and ability classes call these properties directly instead of keeping their
 * own references.
 */
using System;
using LitJson;
using GameWork;

namespace HotFix_Project
{
    /// <summary>
    /// HotFix类的基类，添加了常用的GameFrame对象引用,借用了GameManager的Instance
    /// </summary>
    public class Base
    {
        protected static GameManager GameMgr
        {
            get { return SingletonBehaviour<GameManager>.Instance; }
        }
        protected static ThreadManager ThreadMgr
        {
            get { return SingletonBehaviour<ThreadManager>.Instance; }
        }
        protected static ResLoaderManager ResLoaderMgr
        {
            get { return SingletonBehaviour<ResLoaderManager>.Instance; }
        }
        protected static NetworkManager NetworkMgr
        {
            get { return SingletonBehaviour<NetworkManager>.Instance; }
        }

        protected static CfgManager CfgMgr
        {
            get { return Singleton<CfgManager>.Instance; }
        }

        protected static PanelManager PanelMgr
        {
            get { return Singleton<PanelManager>.Instance; }


        }
        protected static ResourceManager ResMgr
        {
            get { return SingletonBehaviour<ResourceManager>.Instance; }


        }
        protected static LocalizationMgr LocalizeMgr
        {
            get { return Singleton<LocalizationMgr>.Instance; }

        }
        protected static SoundManager SoundMgr
        {
            get { return SingletonBehaviour<SoundManager>.Instance; }
        }
        protected static SetingManager SetingMgr
        {
            get { return Singleton<SetingManager>.Instance; }
        }
        /// <summary>
        /// Both overloads only forward to GameEnter.AddInvokeFunc, passing the delay and the
        /// optional argument through unchanged; the scheduling itself is done there.
        /// </summary>
        protected void Invoke(Action<object> action, float delayTime, object args)
        {
            GameEnter.AddInvokeFunc(action, delayTime, args);
        }
        protected void Invoke(Action action, float delayTime)
        {
            GameEnter.AddInvokeFunc(action, delayTime);
        }
        protected UnityEngine.Camera mainCamera
        {
            get
            {
                return Singleton<GameMain>.Instance._mainCamera;
            }
        }
        /// <summary>
        /// Does nothing unless the current language is English. In that case every Text under go,
        /// inactive ones included, is looked up by its current text and replaced.
        /// </summary>
        protected void LocalizeGameObject(UnityEngine.GameObject go)
        {
            if (LocalizeMgr.type == eLanguageType.English)
            {
                UnityEngine.UI.Text[] arrText = go.GetComponentsInChildren<UnityEngine.UI.Text>(true);
                for (int i = 0; i < arrText.Length; i++)
                {
                    string old = arrText[i].text;
                    string eng = LocalizeMgr.GetEng(old);
                    // A text is left as it is when it is empty or has no English entry, so an
                    // untranslated string stays visible instead of being blanked.
                    if (!string.IsNullOrEmpty(old) && !string.IsNullOrEmpty(eng))
                    {
                        arrText[i].text = eng;
                    }
                }
            }
        }
    }
}
