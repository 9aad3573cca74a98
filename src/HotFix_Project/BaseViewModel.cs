/*
 * Gives each view class one shared, lazily created instance and a common lifecycle. Init binds a
 * GameObject, its name and layer, collects its TextCombin children and wires events. Show and Hide
 * toggle the object and a shown flag, and Refresh resets texts only while the view is shown.
 * Destory drops the instance, so the next Instance access builds a new one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameWork;

namespace HotFix_Project
{
    public abstract class BaseViewModel<class_T> : Base where class_T : Base, new()
    {
        /// <summary>
        /// Static per closed generic type, so each view class keeps its own instance.
        /// </summary>
        private static class_T instance;
        protected GameObject obj = null;
        private bool isShow = false;
        private TextCombin[] textCombinList = null;

        protected BaseViewModel()
        {
        }

        public static class_T Instance
        {
            get
            {
                lock (mLock)
                {
                    // The check and the creation both run under the lock, so concurrent first
                    // calls get one instance.
                    if (instance == null)
                        instance = new class_T();
                    return instance;
                }
            }
        }

        public string Name
        {
            get;
            set;
        }

        private int layer;
        public int Layer
        {
            get
            {
                return layer;
            }
            set
            {
                layer = value;
                ChangeLayer(layer);
            }
        }

        public virtual void Init(GameObject go, int _layer)
        {
            obj = go;
            // Name must be set before Layer, because the Layer setter passes Name to
            // PanelMgr.SetLayer.
            Name = go.name;
            Layer = _layer;
            textCombinList = go.GetComponentsInChildren<TextCombin>();
            LocalizeGameObject(go);
            AddUIEvent();
        }

        public virtual void Destory()
        {
            if (obj != null)
                UnityEngine.Object.Destroy(obj);
            instance = null;
        }

        public virtual void AddUIEvent()
        {
        }

        public virtual void Refresh()
        {
            if (IsShow)
            {
                foreach (TextCombin t in textCombinList)
                {
                    t.ResetTexts();
                }
            }
        }

        public virtual void Show()
        {
            if(obj == null)
                Debug.LogError(typeof(class_T).ToString() + "->未能获取正确的GameObjet，请检查Init函数");

            obj.SetActive(true);
            // isShow is set before Refresh, because Refresh does nothing while the view is hidden.
            isShow = true;
            Refresh();
        }

        public virtual void Hide()
        {
            if (obj == null)
            {
                Debug.LogError(typeof(class_T).ToString() + "->未能获取正确的GameObjet，请检查Init函数");
            }

            obj.SetActive(false);
            isShow = false;
        }

        public bool IsShow
        {
            get
            {
                return isShow;
            }
        }

        public void ChangeLayer(int layer)
        {
            PanelMgr.SetLayer(Name, layer);
        }

        private static object mLock = new object();
    }
}
