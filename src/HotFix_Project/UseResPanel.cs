/*
 * Shows the player's amount and cap for one resource type, with seven resource tabs. Below them it
 * lists every resource item config of that type, owned items first and zero-count items after.
 * Refresh reads the latest player data messages, then rebuilds the tabs and the list. A tab click
 * rebuilds from the cached messages only. Rows with a count offer a use button; rows without one
 * offer a cost button for a single item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MsgGameClient;

namespace HotFix_Project
{
    public class UseResPanel : BaseViewModel<UseResPanel>
    {
        Text textDesc = null;
        Image imageValue = null;
        Button btnClose = null;
        Transform tsContent = null;

        public override void Init(GameObject go, int _layer)
        {
            textDesc = go.transform.Find("Top/_TextDesc").GetComponent<Text>();
            imageValue = go.transform.Find("Top/_ImageValue").GetComponent<Image>();
            btnClose = go.transform.Find("Top/BtnClose").GetComponent<Button>();
            tsContent = go.transform.Find("Content/Scroll View/Viewport/Content").GetComponent<Transform>();
            // Set before any row exists, because each UseResItem parents itself to this static
            // transform when created.
            UseResItem.parentTs = tsContent;

            // Each ResMenu adds itself to the static ResMenu.items and takes id = position + 1.
            // Tabs ResMenu1 to ResMenu7 therefore map to resource types 1 to 7.
            for (int i = 0; i < 7; i++)
            {
                GameObject obj = go.transform.Find("Top/ResTitles/ResMenu" + (i + 1)).gameObject;
                new ResMenu(obj);
            }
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
        /// <summary>
        /// Resource types run from 1. The value must be within 1 to the tab count before
        /// RefreshResMenu runs, because it indexes items[type - 1].
        /// </summary>
        int selectedResType = 0;
        public void ShowWithResType(int type)
        {
            selectedResType = type;
            Show();
        }
        public override void Refresh()
        {
            // While hidden, Refresh returns before reading messages or touching the UI.
            if (IsShow == false)
                return;
            userData1 = Msgs.GetMsg<MsgPlayerData1Res>();
            userData5 = Msgs.GetMsg<MsgPlayerData5Res>();
            RefreshResMenu();
            RefreshResItems();
            base.Refresh();
        }
        MsgPlayerData1Res userData1 = null;
        MsgPlayerData5Res userData5 = null;
        void RefreshResMenu()
        {
            for (int i = 0; i < ResMenu.items.Count; i++)
            {
                // Tab i shows Resources[i + 1], so tab 1 reads Resources[1] and slot 0 is not
                // shown. Only the tab whose id equals the selected type shows its highlight.
                ResMenu.items[i].textValue.text = Funcs.GetStringValue(userData1.Resources[i + 1].Value);
                ResMenu.items[i].imageSelected.gameObject.SetActive(this.selectedResType == i + 1);
            }
            // The current amount reuses the text just written to the selected tab. The line then
            // reads "name amount / cap", with "--" when no cap entry exists.
            textDesc.text = Funcs.GetResName(selectedResType) + " " + ResMenu.items[selectedResType - 1].textValue.text + " / " + GetMaxResCount();
            // The icon name is the prefix plus the type number, so type 3 gives "ziyuan03".
            imageValue.sprite = Base.ResMgr.LoadSprite("_main_uitextures_common", "ziyuan0" + selectedResType.ToString());
        }

        void RefreshResItems()
        {
            GetItemsData();
            // Rows are pooled by position: all are disabled first, then one is re-enabled per data
            // entry, and a new row is made when the pool runs short.
            for (int i = 0; i < UseResItem.items.Count; i++)
            {
                UseResItem.items[i].Enable(false);
            }
            int dataIndex = 0;
            foreach (ItemData data in dataList)
            {
                UseResItem item = null;
                if (dataIndex < UseResItem.items.Count)
                    item = UseResItem.items[dataIndex];
                else item = new UseResItem();
                // Enable must come before SetData. Enable(true) turns on both the use text and the
                // cost text, and SetData then switches off the one that does not apply. In the
                // opposite order, both would stay visible.
                item.Enable(true);
                item.SetData(data);
                dataIndex++;
            }
        }
        private void GetItemsData()
        {
            dataList.Clear();
            zeroList.Clear();
            playerData2 = Msgs.GetMsg<MsgPlayerData2Res>();
            // Order follows enumeration of the config map's values, split into owned and unowned
            // groups.
            foreach (ItemCfg cfg in Base.CfgMgr.ItemCfg_Map.Values)
            {
                if (cfg.type == (int)eItemType.ItemTypeResource && cfg.sub_type == selectedResType)
                {
                    ItemData data = new ItemData(cfg);
                    data.count = FindItemCount(cfg.ID);
                    if (data.count > 0)
                        dataList.Add(data);
                    else zeroList.Add(data);
                }
            }
            // Zero-count items are appended after owned ones. Each group keeps its config order.
            dataList.AddRange(zeroList);
        }
        List<ItemData> dataList = new List<ItemData>();
        List<ItemData> zeroList = new List<ItemData>();
        MsgPlayerData2Res playerData2 = null;
        /// <summary>
        /// Returns the first matching entry's count, or 0 when the item is not held.
        /// </summary>
        private int FindItemCount(int cfgID)
        {
            for (int i = 0; i < playerData2.Items.Count; i++)
            {
                if (cfgID == playerData2.Items[i].CfgId)
                    return (int)playerData2.Items[i].Count;
            }
            return 0;
        }

        /// <summary>
        /// Uses the userData1 and userData5 already cached by Refresh, without reading messages
        /// again.
        /// </summary>
        void OnChangeResMenu(int type)
        {
            selectedResType = type;
            RefreshResMenu();
            RefreshResItems();
        }

        /// <summary>
        /// Returns the cap for the selected type as a display string, or "--" when the list has no
        /// entry for that type.
        /// </summary>
        string GetMaxResCount()
        {
            for (int i = 0; i < userData5.ResMax.Count; i++)
            {
                if ((int)userData5.ResMax[i].Type == selectedResType)
                {
                    return Funcs.GetStringValue(userData5.ResMax[i].Value);
                }
            }
            return "--";
        }

        private class ResMenu
        {
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textValue = null;
            public Image imageSelected = null;
            public Button resMenu = null;

            public ResMenu(GameObject go)
            {
                Init(go);
            }
            private void Init(GameObject go)
            {
                obj = go;
                textValue = go.transform.Find("_TextValue").GetComponent<Text>();
                imageSelected = go.transform.Find("_ImageSelected").GetComponent<Image>();
                resMenu = go.GetComponent<Button>();
                resMenu.onClick.AddListener(ResMenu_OnClick);
                // Ids start at 1 so that each tab's id equals its resource type. The GameObject is
                // renamed to match.
                id = items.Count + 1;
                go.name = "ResMenu" + id.ToString();
                items.Add(this);
            }
            protected void ResMenu_OnClick()
            {
                // Forwards the tab id to the panel singleton, which switches the selected type and
                // rebuilds.
                Instance.OnChangeResMenu(id);
            }
            public static List<ResMenu> items = new List<ResMenu>();
        }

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

        private class UseResItem : Base
        {
            private const string abName = "_main_uiprefabs_userespanel";
            private const string assetName = "UseResItem";
            public static Transform parentTs { get; set; }
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textBtnWork = null;
            public Text textCenterDesc = null;
            public Text textCount = null;
            public Text textCost = null;
            public Image imageIcon = null;
            public Button btnUse = null;
            public Button btnCost = null;
            public UseResItem()
            {
                // Each new row instantiates its own copy of the row prefab.
                Init(GameObject.Instantiate<GameObject>(Base.ResMgr.LoadPrefab(abName, assetName)));
            }
            private void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                textBtnWork = go.transform.Find("BtnUse/_TextBtnWork").GetComponent<Text>();
                textBtnWork.text = Singleton<LocalizationMgr>.Instance.GetStr(82);

                textCenterDesc = go.transform.Find("_TextCenterDesc").GetComponent<Text>();
                textCount = go.transform.Find("_TextCount").GetComponent<Text>();
                textCost = go.transform.Find("BtnCost/_TextCost").GetComponent<Text>();
                imageIcon = go.transform.Find("_ImageIcon").GetComponent<Image>();

                btnUse = go.transform.Find("BtnUse").GetComponent<Button>();
                btnUse.onClick.AddListener(BtnUse_OnClick);

                btnCost = go.transform.Find("BtnCost").GetComponent<Button>();
                btnCost.onClick.AddListener(BtnCost_OnClick);

                // Row ids start at 0 and follow creation order, so the first row is named
                // UseResItem0.
                id = items.Count;
                go.name = assetName + id.ToString();
                items.Add(this);
                LocalizeGameObject(go);
            }

            private ItemData data = null;
            protected void BtnUse_OnClick()
            {
                sItem item = new sItem();
                item.CfgId = (uint)data.cfg.ID;
                item.Count = (uint)data.count;
                // With more than one held, the request goes through UseItemPanel's item dialog.
                // With exactly one, a use of 1 is sent directly.
                if (item.Count > 1)
                    BaseViewModel<UseItemPanel>.Instance.ShowWithResItem(item, data.cfg);
                else BaseViewModel<UseItemPanel>.Instance.SendUseItem(data.cfg.ID, 1);
            }
            protected void BtnCost_OnClick()
            {
                // Always sends a cost request for a single item of this row's config.
                BaseViewModel<UseItemPanel>.Instance.SendCostItem(data.cfg.ID, 1);
            }
            public void SetData(ItemData _data)
            {
                data = _data;
                imageIcon.sprite = Base.ResMgr.LoadSprite(data.cfg.abName, data.cfg.spriteName);
                textCount.text = data.count.ToString();
                textCenterDesc.text = Base.LocalizeMgr.GetStr(data.cfg.name);                
                textCost.text = data.cfg.buyValue0.ToString();
                //不为0则显示道具使用按钮
                EnableUse(data.count > 0);
                // The cost button and price show exactly when the use button is switched off, so
                // each row offers one action.
                EnableCost(data.count <= 0);
            }
            public void Enable(bool value)
            {
                textCenterDesc.enabled = value;
                textBtnWork.enabled = value;
                // The cost text's object is toggled with the row; SetData then decides whether it
                // stays visible.
                textCost.gameObject.SetActive(value);
                obj.SetActive(value);
            }
            private void EnableUse(bool value)
            {
                btnUse.enabled = value;
                textBtnWork.enabled = value;
            }
            private void EnableCost(bool enable)
            {
                textCost.gameObject.SetActive(enable);
                btnCost.gameObject.SetActive(enable);
            }
            public static List<UseResItem> items = new List<UseResItem>();
        }
    }
}
