/*
 * Shows the player's bag as a grid of pooled item slots, with a detail pane for the chosen slot.
 * Init binds the panel's widgets, points the static BagItem.parentTs at the scroll content and
 * pre-builds 20 hidden slots. Each BagItem registers itself in the static BagItem.items list, so
 * its id equals its index there. Refresh reads the item list from MsgPlayerData2Res, drops zero
 * counts, sorts it and binds entries to slots in order, creating slots only when the data outgrows
 * the pool. A slot click goes through the panel singleton to OnSelectedItem, which moves the
 * highlight and fills the detail pane that the use button hands to UseItemPanel.
 */
using System;
using System.Collections.Generic;
using MsgGameClient;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemBagPanel : BaseViewModel<ItemBagPanel>
    {
        public class BagItem
        {
            const string abName = "_main_uiprefabs_itembagpanel";
            const string assetName = "BagItem";
            public static Transform parentTs { get;set; }
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textCount = null;
            public Image imageValue = null;
            public Image imageSelected = null;
            public Button btnImage = null;
            public sItem data = null;
            public ItemCfg cfg = null;

            /// <summary>
            /// Shared pool of every slot created so far, in creation order; Refresh binds data
            /// entry i to items[i], and the list never shrinks, so extra slots are hidden rather
            /// than destroyed.
            /// </summary>
            public static List<BagItem> items = new List<BagItem>();

            /// <summary>
            /// parentTs must already be set, since Init parents the new instance under it
            /// immediately.
            /// </summary>
            public BagItem()
            {
                Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
            }

            void Init(GameObject go)
            {
                obj = go;
                // SetParent keeps the world transform by default, so local position, rotation and
                // scale are reset afterwards to seat the slot inside the content.
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                textCount = go.transform.Find("Scale/_TextCount").GetComponent<Text>();
                imageValue = go.transform.Find("Scale/_ImageValue").GetComponent<Image>();
                imageSelected = go.transform.Find("Scale/_ImageSelected").GetComponent<Image>();
                btnImage = go.transform.Find("Scale/BtnImage").GetComponent<Button>();
                btnImage.onClick.AddListener(BtnImage_OnClick);
                imageSelected.gameObject.SetActive(false);

                // Reads the count before adding itself, so the first slot gets id 0 and is named
                // BagItem0, the third BagItem2.
                id = items.Count;
                go.name = assetName + (id).ToString();
                items.Add(this);
            }

            #region 逻辑函数
            protected void BtnImage_OnClick()
            {
                // Slots hold no reference to the panel, so the click is forwarded to the singleton
                // Instance.
                Instance.OnSelectedItem(this);
            }

            public void SetData(sItem _data)
            {
                data = _data;
                // When no ItemCfg exists for the id, cfg becomes null, an error is logged, and the
                // slot keeps the sprite and count text it showed before.
                cfg = CfgMgr.GetData<ItemCfg>((int)data.CfgId);
                if (cfg != null)
                {
                    imageValue.sprite = ResMgr.LoadSprite(cfg.abName, cfg.spriteName);
                    textCount.text = data.Count.ToString();
                }
                else
                {
                    Debug.LogError("ItemCfg 配置不存在！cfgID:"+ data.CfgId);
                }
            }

            /// <summary>
            /// Toggles the count text along with the root, so enabling a slot also brings its count
            /// back.
            /// </summary>
            public void Enable(bool enabel)
            {
                obj.SetActive(enabel);
                textCount.gameObject.SetActive(enabel);
            }
            #endregion
        }

        #region 成员声明
        private Text texItemtName = null;
        private Text texItemtDesc = null;
        private Image imageValue = null;
        private Button btnClose = null;
        private Button btnUse = null;
        List<sItem> dataList = new List<sItem>();
        /// <summary>
        /// Holds a pooled slot rather than a data entry; Refresh rebinds slots without clearing
        /// this field or the highlight.
        /// </summary>
        BagItem selectItem = null;
        #endregion

        #region 初始化
        public override void Init(GameObject go, int _layer)
        {
            texItemtName = go.transform.Find("DetailContent/_TexItemtName").GetComponent<Text>();
            texItemtDesc = go.transform.Find("DetailContent/_TexItemtDesc").GetComponent<Text>();
            imageValue = go.transform.Find("DetailContent/SelectItem/Scale/_ImageValue").GetComponent<Image>();
            btnClose = go.transform.Find("Bg/TopBag/BtnClose").GetComponent<Button>();
            btnUse = go.transform.Find("DetailContent/BtnUse").GetComponent<Button>();

            // Must be assigned before any BagItem is constructed, because each slot parents itself
            // to it in its own Init.
            BagItem.parentTs = go.transform.Find("Content/Scroll View/Viewport/Content").transform;
            // Warms the pool with 20 hidden slots, so bags of up to 20 entries need no
            // instantiation during Refresh.
            for (int i = 0; i < 20; i++)
            {
                BagItem item = new BagItem();
                item.Enable(false);
            }

            base.Init(go, _layer);
        }
        #endregion

        #region UI事件 
        /// <summary> 注册按钮事件（托管界面事件处理函数） </summary>
        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnUse.onClick.AddListener(BtnUse_OnClick);
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        protected void BtnUse_OnClick()
        {
            // Hands the selected slot's message entry and config to the UseItemPanel singleton;
            // the bag panel stays open.
            BaseViewModel<UseItemPanel>.Instance.ShowWithResItem(selectItem.data,selectItem.cfg);
            
        }
        #endregion

        #region 逻辑函数
        public override void Refresh()
        {
            // Skips all work while the panel is hidden.
            if (!IsShow) return;
            GetData();

            // Hides every slot first so slots beyond the new data count stay hidden; for example,
            // 12 entries leave slots 12 to 19 of a 20-slot pool off.
            for (int i = 0; i < BagItem.items.Count; i++)
                BagItem.items[i].Enable(false);

            for (int i = 0; i < dataList.Count; i++)
            {
                BagItem item = null;
                // When the data outgrows the pool, the new slot appends itself to items at index
                // i, keeping slot and entry indices aligned.
                if (i < BagItem.items.Count)
                    item = BagItem.items[i];
                else
                    item = new BagItem();

                item.Enable(true);
                item.SetData(dataList[i]);
            }

            base.Refresh();
        }

        void GetData()
        {
            MsgPlayerData2Res userData = Msgs.GetMsg<MsgPlayerData2Res>();
            dataList.Clear();
            for (int i = 0; i < userData.Items.Count; i++)
            {
                // Entries with a zero count are dropped, so they never take a slot.
                if (userData.Items[i].Count != 0)
                    dataList.Add(userData.Items[i]);
            }

            // Orders by config id ascending; the order among duplicates is not fixed.
            dataList.Sort((a, b) => { return a.CfgId.CompareTo(b.CfgId); });
        }

        //刷新选中的Item
        void RefreshSelectedItem()
        {
            if (selectItem == null)
            {
                Debug.LogError("选择了空的对象");
                return;
            }

            texItemtName.text = LocalizationMgr.Instance.GetStr(selectItem.cfg.name);
            texItemtDesc.text = LocalizationMgr.Instance.GetStr(selectItem.cfg.desc);
            // Reuses the sprite already loaded into the slot instead of loading it again.
            imageValue.sprite = selectItem.imageValue.sprite;

            // The use button shows only when the item's useInBag flag is exactly 1.
            btnUse.gameObject.SetActive( selectItem.cfg.useInBag == 1);
        }

        public void OnSelectedItem(BagItem item)
        {
            // Clearing the old highlight first keeps at most one slot marked; reselecting the same
            // slot turns it off and straight back on.
            if (selectItem != null)
                selectItem.imageSelected.gameObject.SetActive(false);

            item.imageSelected.gameObject.SetActive(true);
            selectItem = item;
            RefreshSelectedItem();
        }

        public void SelectedFristItem()
        {
            // Because dataList is sorted by CfgId, slot 0 holds the entry with the lowest config
            // id; with no data nothing is selected.
            if (dataList.Count > 0)
                OnSelectedItem(BagItem.items[0]);
        }
        #endregion
    }
}
