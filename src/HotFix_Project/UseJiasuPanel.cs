/*
 * Lists speed-up items for a building under construction and sends the accelerate request for the
 * one the player picks. ShowWithJiasuType records the building and action type. For the Build
 * type, Refresh reads the building's progress data and fills a pool of rows, owned time items
 * first and unowned ones after. A low-frequency update registered in Init redraws the progress
 * bar, stores the remaining seconds in timeSecond, and hides this panel and its confirmation
 * dialog once time runs out. Each row asks IsNeedShow whether its item would overshoot, then
 * either opens UseJisuTipsPanel or sends the request directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using MsgGameClient;
using Google.Protobuf;

namespace HotFix_Project
{
    public class UseJiasuPanel : BaseViewModel<UseJiasuPanel>
    {
        /// <summary>
        /// Pairs an item config with how many the player owns; GetItemsData fills in count.
        /// </summary>
        public class ItemData
        {
            public int count;
            public ItemCfg cfg;
            public ItemData(ItemCfg _cfg)
            {
                cfg = _cfg;
                count = 0;
            }
        }

        /// <summary>
        /// One row in the scroll list. Rows are pooled in the static items list and reused across
        /// refreshes.
        /// </summary>
        public class UseJiasuItem : Base
        {
            public int id { get; private set; }
            const string abName = "_main_uiprefabs_usejiasupanel";
            const string assetName = "UseJiasuItem";
            public static List<UseJiasuItem> items = new List<UseJiasuItem>();
            /// <summary>
            /// Must be set before any row is constructed; the panel's Init points it at the scroll
            /// content.
            /// </summary>
            public static Transform parentTs{get;set;}
            public GameObject obj = null;
            public Text textBtnWork=null;
            public Text textCenterDesc = null;
            public Text textCount = null;

            public Text textCost = null;

            public Image imageIcon = null;
            public Button btnUse = null;
            public Button btnCost = null;

            public ItemData data = null;

            public UseJiasuItem()
            {
                Init(UnityEngine.Object.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
            }

            void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;


                textBtnWork = go.transform.Find("BtnUse/_TextBtnWork").GetComponent<Text>();
                textCenterDesc = go.transform.Find("_TextCenterDesc").GetComponent<Text>();
                textCount = go.transform.Find("_TextCount").GetComponent<Text>();
                textCost = go.transform.Find("BtnCost/_TextCost").GetComponent<Text>();

                imageIcon = go.transform.Find("_ImageIcon").GetComponent<Image>();

                btnUse = go.transform.Find("BtnUse").GetComponent<Button>();
                btnUse.onClick.AddListener(BtnUse_OnClick);

                btnCost = go.transform.Find("BtnCost").GetComponent<Button>();
                btnCost.onClick.AddListener(BtnCost_OnClick);

                // id is the row's position in items, taken before the row is added, so ids run 0,
                // 1, 2 in creation order.
                id = items.Count;
                go.name = "UseResItem" + id;
                items.Add(this);
                LocalizeGameObject(go);
            }

            protected void BtnUse_OnClick()
            {
                if (BaseViewModel<UseJiasuPanel>.Instance.IsNeedShow(this))
                    UseJisuTipsPanel.Instance.ShowWithJisuItem(this);
                else
                    BaseViewModel<UseJiasuPanel>.Instance.SendUseJiasu(this);
            }
            /// <summary>
            /// Same path as BtnUse_OnClick: the buy button also goes through the overshoot check
            /// and sends an accelerate request.
            /// </summary>
            protected void BtnCost_OnClick()
            {
                if (BaseViewModel<UseJiasuPanel>.Instance.IsNeedShow(this))
                    UseJisuTipsPanel.Instance.ShowWithJisuItem(this);
                else
                    BaseViewModel<UseJiasuPanel>.Instance.SendUseJiasu(this);
            }
            public void SetData(ItemData _data)
            {
                data = _data;
                imageIcon.sprite = ResMgr.LoadSprite(data.cfg.abName, data.cfg.spriteName);
                textCount.text = data.count.ToString();
                textCenterDesc.text = LocalizeMgr.GetStr(data.cfg.name);
                textCost.text = data.cfg.buyValue0.ToString();

                // Owned items show the use button; items with a count of 0 show the price and buy
                // button instead.
                EnableUse(data.count > 0);
                EnableCost(data.count <= 0);
            }

            /// <summary>
            /// Hides or shows the whole row. RefreshJiasuItems turns every row off before switching
            /// on only the rows it fills.
            /// </summary>
            public void Enable(bool value)
            {
                textCenterDesc.enabled = value;
                textBtnWork.enabled = value;
                textCost.gameObject.SetActive(value);

                obj.SetActive(value);
            }
            private void EnableUse(bool value)
            {
                btnUse.enabled=value;
                textBtnWork.enabled=value;
            }

            private void EnableCost(bool enable)
            {
                textCost.gameObject.SetActive(enable);
                btnCost.gameObject.SetActive(enable);
            }
        }

        public override void Init(GameObject go, int _layer)
        {
            textValue = go.transform.Find("Top/_TextValue").GetComponent<Text>();
            textName = go.transform.Find("Top/TopBag/_TextName").GetComponent<Text>();
            imageValue = go.transform.Find("Top/_ImageValue").GetComponent<Image>();

            btnClose = go.transform.Find("Top/BtnClose").GetComponent<Button>();

            tsContent = go.transform.Find("Content/Scroll View/Viewport/Content").GetComponent<Transform>();
            // Set here because rows created later attach themselves to this parent.
            UseJiasuItem.parentTs = tsContent;

            // Update runs on this low-frequency tick from Init onward and returns early while the
            // panel is hidden.
            GameEnter.AddUpdateLow(Update);

            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }
        protected void BtnClose_OnClick()
        {
            Hide();
        }

        public void ShowWithJiasuType(eActionJiasuType type, Building _building)
        {
            building = _building;
            jiasuType = type;

            if (jiasuType == eActionJiasuType.Build)
            {
                // Only the Build type sets the item sub-type; other types keep the previous
                // selection.
                selectedType = eItemSubType.ItemSubTypeTime1;
            }

            Show();
        }

        public override void Refresh()
        {
            if (!IsShow) return;

            if (jiasuType == eActionJiasuType.Build)
            {
                progressData =CityMain.Instance.buildingState.GetProgressData(building.id);

                textName.text = LocalizeMgr.GetStr(building.typeCfg.name) + " Lv." + building.cfg.Level;
                RefreshJiasuItems();
            }

            base.Refresh();
        }

        private void Update(float detailTime)
        {
            if (!IsShow) return;
            if (jiasuType == eActionJiasuType.Build && progressData != null)
            {
                // Worked number: begTime 100, endTime 400 and now 250 give a fill of 150 / 300 =
                // 0.5 and timeSecond 150.
                imageValue.fillAmount = (STime.GetTimeNow() - progressData.begTime) / Convert.ToSingle(progressData.endTime - progressData.begTime);
                timeSecond = progressData.endTime - STime.GetTimeNow();
                textValue.text = Funcs.ToStrTime(timeSecond);
                // Once less than a second remains, both this panel and its confirmation dialog
                // close.
                if (progressData.endTime - STime.GetTimeNow() < 1)
                {
                    Hide();
                    if (BaseViewModel<UseJisuTipsPanel>.Instance.IsShow) BaseViewModel<UseJisuTipsPanel>.Instance.Hide();
                }
            }
        }

        private void RefreshJiasuItems()
        {
            GetItemsData();
            for (int i = 0; i < UseJiasuItem.items.Count; i++)
            {
                UseJiasuItem.items[i].Enable(false);
            }
            // Rows are reused in order. When dataList outgrows the pool, new rows are built and
            // register themselves in items, so the pool only grows.
            int n = 0;
            foreach (var data in dataList)
            {
                UseJiasuItem item = null;
                if (n < UseJiasuItem.items.Count)
                    item = UseJiasuItem.items[n];
                else
                    item = new UseJiasuItem();

                item.Enable(true);
                item.SetData(data);
                n++;
            }
        }

        private void GetItemsData()
        {
            dataList.Clear();
            zeroList.Clear();
            playerData2 = Msgs.GetMsg<MsgPlayerData2Res>();
            foreach (var cfg in CfgMgr.ItemCfg_Map.Values)
            {
                // Keeps time items whose sub_type is the selected one or the common Time0
                // sub-type.
                if (cfg.type == (int)eItemType.ItemTypeTime && (cfg.sub_type == (int)selectedType || cfg.sub_type == (int)commonType))
                {
                    ItemData data = new ItemData(cfg);
                    data.count = FindItemCount(cfg.ID);
                    if(data.count>0)dataList.Add(data);
                    else
                    {
                        zeroList.Add(data);
                    }
                }
            }
            // Owned items come first and unowned ones after. Within each group, order follows the
            // config map's enumeration.
            dataList.AddRange(zeroList);
        }
        private int FindItemCount(int cfgID)
        {
            // Linear search of the player's item list; an item that is not found counts as 0.
            for (int i = 0; i < playerData2.Items.Count; i++)
            {
                if (cfgID == (int)playerData2.Items[i].CfgId)
                    return (int)playerData2.Items[i].Count;
            }
            return 0;
        }

        public void SendUseJiasu(UseJiasuItem useItem)
        {
            // Asks for exactly one unit of the row's item against the stored building and action
            // type.
            MsgAccelereteReq msg = Msgs.NewMsg<MsgAccelereteReq>();
            sItem item = new sItem();
            item.CfgId = (uint)useItem.data.cfg.ID;
            item.Count = 1;
            msg.Items = item;
            msg.TargetId = building.id;
            msg.Type = (int)jiasuType;
            _NetWork.Send((int)Protocol.NmGameAccelerateReq, msg.ToByteArray());
        }

        public bool IsNeedShow(UseJiasuItem useItem)
        {
            // Asks for confirmation only when the item's value exceeds the remaining time by at
            // least 60 and by more than 20% of the item's own value. For example, value 3600 with
            // 600 left gives 3000 ≥ 60 and 3000 > 720, so the dialog opens. Value 600 with 550
            // left gives 50 < 60, so the request is sent directly.
            if (useItem.data.cfg.value - timeSecond >= 60)
            {
                if(useItem.data.cfg.value - timeSecond > useItem.data.cfg.value*0.2)//超过20%
                return true;
            }
            return false;
        }

        Text textValue = null;
        Text textName = null;
        Image imageValue = null;
        Button btnClose = null;
        Transform tsContent = null;

        eItemSubType commonType = eItemSubType.ItemSubTypeTime0;
        eItemSubType selectedType = eItemSubType.ItemSubTypeTime1;
        eActionJiasuType jiasuType = eActionJiasuType.None;

        Building building = null;

        ButtomProgressData progressData = null;

        /// <summary>
        /// Remaining seconds, written by Update on each tick and read by IsNeedShow and
        /// UseJisuTipsPanel.
        /// </summary>
        public int timeSecond = 0;

        List<ItemData> dataList = new List<ItemData>();

        List<ItemData> zeroList = new List<ItemData>();

        MsgPlayerData2Res playerData2 = null;
    }
}
