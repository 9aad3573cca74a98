/*
 * Shows short fading tip lines and a wait indicator with a spinning image, all on one shared
 * panel. Tip lines are pooled in Item.items: GetItem reuses the first hidden line or creates a new
 * one. A new line parents itself under the Items child and registers its own update with
 * GameEnter.AddUpdateLow. Each line stays fully visible for its delay and then fades until it
 * hides. The panel's own update spins the load image while the wait child is active.
 */
using System.Collections.Generic;
using GameWork;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    class TipsPanel : BaseViewModel<TipsPanel>
    {
        Text textWait = null;
        Image imageLoad = null;
        GameObject go_wait = null;
        GameObject go_Items = null;
        
      

        /// <summary>
        /// One pooled tip line; it registers itself in the static list and the low-rate update on
        /// creation, and leaves them when the panel is destroyed.
        /// </summary>
        private class Item
        {
            /// <summary>
            /// Set by TipsPanel.Init; every Item created afterwards parents under it, so Init must
            /// run before the first tip is shown.
            /// </summary>
            public static Transform parentTs { get; set; }

            public int id { get; private set; }
            public GameObject obj = null;
            public Text textTips = null;
            public CanvasGroup canvasGroup = null;
            float delayTime = 0;
            float showTime = 0;
            bool starClose = false;
            public bool isShow = false;

            const string abName = "_main_uiprefabs_tipspanel";
            const string assetName = "Item";

            public Item()
            {
                Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
            }

            void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(Item.parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                textTips = go.transform.Find("_TextTips").GetComponent<Text>();
                canvasGroup = go.GetComponent<CanvasGroup>();
                // The id is the pool size before this line is added, so lines are numbered 0, 1, 2
                // and named Item0, Item1, Item2.
                id = items.Count;
                go.name = assetName + id.ToString();
                items.Add(this);
                GameEnter.AddUpdateLow(Update);
            }

            public void Show(string text, Color color, float _delayTime)
            {
                textTips.text = text;
                textTips.color = color;
                obj.SetActive(true);
                canvasGroup.alpha = 1f;
                isShow = true;
                // Resetting showTime and starClose gives a reused line its full delay again.
                showTime = 0;
                this.delayTime = _delayTime;
                starClose = false;
            }

            public void Hide()
            {
                isShow = false;
                obj.SetActive(false);
            }
            public void Update(float deltaTime)
            {
                // obj == null is also true once Unity has destroyed the object, so the update
                // stops touching it.
                if (obj == null || !isShow)
                    return;
                showTime += deltaTime;
                if(showTime > delayTime)
                {
                    starClose = true;
                }
                if(starClose)
                {
                    // Fades at 8 alpha units per second. Starting from 1, alpha drops below 0.1
                    // after about 0.1125 s, so a tip with a 1 s delay hides roughly 1.11 s after
                    // Show.
                    canvasGroup.alpha -= deltaTime*8;
                    if (canvasGroup.alpha < 0.1)
                        Hide();
                }
            }
            public static List<Item> items = new List<Item>();
        }

        public override void Init(GameObject go, int _layer)
        {
            textWait = go.transform.Find("Wiat/Item/_TextWait").GetComponent<Text>();
            imageLoad = go.transform.Find("Wiat/_ImageLoad").GetComponent<Image>();
            go_wait = go.transform.Find("Wiat").gameObject;
            go_Items = go.transform.Find("Items").gameObject;
            // The wait indicator starts off, so Update does not spin the image until ShowWaitTip
            // runs.
            go_Items.SetActive(true);
            go_wait.SetActive(false);
            TipsPanel.Item.parentTs = this.go_Items.transform;
            GameEnter.AddUpdateLow(Update);
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
           
        }
        /// <summary>
        /// The lines go with the panel: their updates are removed and the pool is emptied, so a
        /// new panel makes new lines.
        /// </summary>
        public override void Destory()
        {
            GameEnter.RemoveUpdateLow(Update);
            // Unregistering must happen before Clear, because Clear discards the references needed
            // to remove each item's update.
            foreach (Item item in Item.items) GameEnter.RemoveUpdateLow(item.Update);
            Item.items.Clear();
            base.Destory();
        }

        /// <summary>
        /// 显示红字提示
        /// </summary>
        public void ShowRedTip(string text, float _delayTime = 1f)
        {
            ShowTip(text, Color.red, _delayTime);
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="_delayTime">Delay time.</param>
        public void ShowTip(string text, float _delayTime = 1f)
        {
            ShowTip(text, Color.white, _delayTime);
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        public void ShowTip(string text, Color color, float _delayTime = 1f)
        {
            Item item = GetItem();
            item.Show(text, color, _delayTime);
            // The lines are children of the panel, so the panel must be shown for them to appear.
            // Fading lines never hide the panel itself.
            Show();
        }

        Item GetItem()
        {
            for (int i = 0; i < Item.items.Count; i++)
            {
                if (!Item.items[i].isShow)
                    return Item.items[i];
            }
            // The new Item adds itself to the pool in its constructor, so no Add is needed here.
            return new Item();
        }

        public override void Hide()
        {
            // Hiding the panel also turns off the wait indicator, so the spin stops.
            HideWaitTip();
            base.Hide();
        }
        /// <summary>
        /// 显示等待提示
        /// </summary>
        public void ShowWaitTip(string text, Color color)
        {
            go_wait.SetActive(true);
            textWait.text = text;
            textWait.color = color;
            // Shows the panel as well, since the wait child sits under it.
            base.Show();
        }

        /// <summary>
        /// 隐藏等待提示
        /// </summary>
        public void HideWaitTip()
        {
            go_wait.SetActive(false);
        }

        public void Update(float deltaTime)
        {
            if(go_wait.activeSelf)
                imageLoad.transform.Rotate(new Vector3(0, 0, 1), -180f * deltaTime);
        }
    }
}
