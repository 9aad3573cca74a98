/*
 * Shows the upgrade screen for one building: its name and level, the next level and that level's
 * effect, a list of conditions, the upgrade time, and two actions. The normal upgrade goes through
 * WorkersPanel, and the instant upgrade is sent through UpgradeNow. ShowWithBuilding stores the
 * building and shows the highlight mask. Refresh then runs GetConditon through RefreshItem, which
 * rebuilds conditonList, costResList, canLevelUp and canLevelUpNow, and uses them to price the
 * instant upgrade and enable the buttons. The click handlers read those flags and costZuanshi as
 * the last Refresh left them. Condition rows are LeverUpItem objects created on demand and kept in
 * a static dictionary for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 升级界面
    /// </summary>
    public class LeverUpPanel : BaseViewModel<LeverUpPanel>
    {
        #region Ctrl
        Text textBuildingName = null;       // 建筑名称
        Text textNextLever = null;          // 下一等级
        Text textNextDesc = null;           // 下一等级效果
        Text textUpgradeNow = null;         // 时光加速器
        Text textTimeCoast = null;          // 升级时间花费
        Text textBtnLeverUp = null;         // 升级按钮文本
        Button btnClose = null;             // 关闭按键
        Button btnUpgradeNow = null;        // 时光加速器
        Button btnLeverUP = null;           // 升级按键
        ScrollRect scrollView = null;       // 滚动视图
        RectTransform scrollContentTs = null;    // Content
        Building building = null;           // 要升级的建筑
        BuildingCfg cfg = null;             // 建筑配置
        /// <summary>
        /// Set by Refresh from costResList and the upgrade time, then sent unchanged by
        /// BtnUpgradeNow_OnClick, so it reflects the conditions at the last Refresh rather than at
        /// the click.
        /// </summary>
        int costZuanshi = 0;                // 立即升级花费钻石
        public override void Init(GameObject go, int _layer)
        {
            /* 获取组件 */
            textBuildingName = go.transform.Find("Content/_TextBuildingName").GetComponent<Text>();
            textNextLever = go.transform.Find("Content/Buttom/Content/ImageMoveTip/_TextNextLever").GetComponent<Text>();
            textNextDesc = go.transform.Find("Content/Buttom/Content/ImageMoveTip/_TextNextDesc").GetComponent<Text>();
            textUpgradeNow = go.transform.Find("Content/Buttom/Content/BtnUpgradeNow/_TextUpgradeNow").GetComponent<Text>();
            textTimeCoast = go.transform.Find("Content/Buttom/Content/BtnLeverUP/_TextTimeCoast").GetComponent<Text>();
            textBtnLeverUp = go.transform.Find("Content/Buttom/Content/BtnLeverUP/_TextBtnLeverUp").GetComponent<Text>();
            btnClose = go.transform.Find("Content/TopLeft/BtnClose").GetComponent<Button>();
            btnUpgradeNow = go.transform.Find("Content/Buttom/Content/BtnUpgradeNow").GetComponent<Button>();
            btnLeverUP = go.transform.Find("Content/Buttom/Content/BtnLeverUP").GetComponent<Button>();
            scrollView = go.transform.Find("Content/Buttom/Scroll View").GetComponent<ScrollRect>();
            // Condition rows created later are parented to this content transform, because Init
            // assigns it to LeverUpItem.parentTs; a row built before Init has no parent set.
            scrollContentTs = go.transform.Find("Content/Buttom/Scroll View/Viewport/Content").GetComponent<RectTransform>();

            // 列表子对象
            LeverUpItem.parentTs = scrollContentTs;

            base.Init(go, _layer);
        }
        #endregion
        
        #region UIEvent
        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);             // 点击关闭按键
            btnUpgradeNow.onClick.AddListener(BtnUpgradeNow_OnClick);   // 点击时光加速器
            btnLeverUP.onClick.AddListener(BtnLeverUP_OnClick);         // 点击升级按键
        }
        // 点击关闭按键
        protected void BtnClose_OnClick()
        {
            // Close passes true so the camera animates back, while the two upgrade handlers below
            // pass false because they hand off to another screen.
            Singleton<CityMain>.Instance.showBuildingMask.Hide(true);
            Hide();
        }
        // 点击时光加速器
        protected void BtnUpgradeNow_OnClick()
        {
            // Returns silently when the last Refresh found an unmet building or population
            // condition. A shortfall in resources alone still allows this path, because the
            // missing resources are priced into costZuanshi.
            if (!canLevelUpNow) return;
            Singleton<UpgradeNow>.Instance.SendUpgradeNow((int)MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade, building.id, costZuanshi);
            Singleton<CityMain>.Instance.showBuildingMask.Hide(false);
            Hide();
        }
        // 点击升级按键
        protected void BtnLeverUP_OnClick()
        {
            // canLevelUp is false if any condition failed, resources included, so this path needs
            // every requirement met.
            if (!canLevelUp) return;
            BaseViewModel<WorkersPanel>.Instance.ShowWithState(MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade, building.id);
            Singleton<CityMain>.Instance.showBuildingMask.Hide(false);
            Hide();
        }
        #endregion

        /// <summary>
        /// 返回要升级的建筑
        /// </summary>
        /// <returns></returns>
        public Building GetLevelUpBuiding()
        {
            // Returns null until ShowWithBuilding has been called once; after Hide it still
            // returns the last building.
            return building;
        }

        #region BaseWork
        // 显示 包含特定建筑信息
        public void ShowWithBuilding(Building _building)
        {
            Singleton<CityMain>.Instance.showBuildingMask.Show(_building);
            building = _building;
            cfg = building.cfg;
            Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Returns early, changing nothing, while no building is set. Order matters here:
        /// RefreshItem runs GetConditon, which fills costResList and sets canLevelUp and
        /// canLevelUpNow. Only after that are costZuanshi and the two button states computed from
        /// them.
        /// </summary>
        public override void Refresh()
        {
            if (building == null) return;

            /* 刷新建筑文本属性如建筑名称 */
            textBuildingName.text = LocalizeMgr.GetStr(building.typeCfg.name) + " Lv." + building.cfg.Level;
            
            /* 下一等级 */
            textNextLever.text = Singleton<LocalizationMgr>.Instance.GetStr(56) + " " + (building.cfg.Level + 1);
            
            /* 下一等级效果 */
            textNextDesc.text = GetNextLevelDesc();

            /* 解锁条件列表 */
            RefreshItem();
        
            /* 立即升级花费时砖数目 */
            costZuanshi = Singleton<ResConvert>.Instance.GetCostZhuanshi(costResList, cfg.UpgradeTime);
            // costZuanshi comes from GetCostZhuanshi, given the resource entries that failed their
            // check and cfg.UpgradeTime; when no resource is missing, costResList is empty.
            textUpgradeNow.text = costZuanshi.ToString();
            btnUpgradeNow.interactable = canLevelUpNow;     // 是否可以点击

            /* 升级按键 */
            btnLeverUP.interactable = canLevelUp;

            /* 花费时间 */
            textTimeCoast.text = LocalizeMgr.GetEng("需要时间:") + Funcs.ToStrTime(cfg.UpgradeTime);

            base.Refresh();
        }
        #endregion
        
        #region Funcs
        /// <summary>
        /// 获取下一等级特效
        /// </summary>
        /// <returns></returns>
        string GetNextLevelDesc()
        {
            var desc = "";
            // A building whose id is 1 shows localized string 2999 in place of a next-level
            // effect.
            if (building.id == 1)
                desc = LocalizeMgr.GetStr(2999);    // 敬请期待
            else
            {
                // The next level's config id is the type ID times 100 plus the next level; a type
                // ID of 12 at level 3 reads config 1204.
                var nextcfg = CfgMgr.GetData<BuildingCfg>(building.typeCfg.ID * 100 + building.cfg.Level + 1);
                var ability_name = nextcfg.ability_name.Split(';');
                var ability_value = nextcfg.ability_value.Split(';');
                // Only the second ';'-separated entry of ability_name and ability_value is shown,
                // and only when both lists have at least two entries and that name entry is
                // non-empty; otherwise the effect text stays empty. Example: ability_name "4;7"
                // with ability_value "10;25" shows the name of ability 7 followed by a green
                // "+25".
                if (ability_name.Length >= 2 && ability_value.Length >= 2 && !string.IsNullOrEmpty(ability_name[1]))
                {
                    var cfg1 = CfgMgr.GetData<BuildingAbilityCfg>(int.Parse(ability_name[1]));
                    desc = LocalizeMgr.GetStr(cfg1.name) + "<color=#00ff00> +" + ability_value[1] + "</color>";
                }
            }
            return desc;
        }

        /// <summary>
        /// 根据条件刷新条件列表
        /// </summary>
        void RefreshItem()
        {
            // 1. 获取条件列表
            GetConditon();
            // 2. 依次刷新 列表
            foreach (var item in LeverUpItem.items.Values) item.Enable(false);
            // Rows are reused by index. When index i has no row yet, keys 0 to i-1 already exist,
            // so items.Count equals i and the new row registers itself under key i.
            for (int i = 0; i < conditonList.Count; i++)
            {
                LeverUpItem item = null;
                if (LeverUpItem.items.ContainsKey(i))
                    item = LeverUpItem.items[i];
                else
                    item = new LeverUpItem();

                item.Enable(true);
                item.SetCondition(conditonList[i]);
            }
            // Scrolling is turned on only above five rows. The content is moved back to the top
            // and sized at 58 units per row, so three conditions give a height of 174.
            scrollView.vertical = conditonList.Count > 5;
            scrollContentTs.transform.localPosition = new Vector3(scrollContentTs.transform.localPosition.x, 0, 0);
            scrollContentTs.sizeDelta = new Vector2(0, 58 * conditonList.Count);
        }

        /// <summary>
        /// 升级条件
        /// </summary>
        class LverUpCondition
        {
            public int id;      // 如果是资源则表示资源id，如果是建筑则表示建筑id
            public int type;    // 1 资源，2 建筑， 3 人口
            public int value;   // 具体数值
            /// <summary>
            /// isOK stays false when the type is none of 1, 2 or 3, or when a resource condition
            /// finds no entry for its id.
            /// </summary>
            public bool isOK;

            public LverUpCondition(int _type, int _id, int _value)
            {
                id = _id;
                type = _type;
                value = _value;
                // A resource condition is met when the player's amount of resource id is at least
                // value. A null entry logs an error and returns with isOK still false.
                if (type == 1)
                {
                    var player = Msgs.GetMsg<MsgGameClient.MsgPlayerData1Res>();
                    if (player.Resources[id] == null)
                    {
                        Debug.LogError("升级资源条件配置错误");
                        return;
                    }
                    isOK = (player.Resources[id].Value >= value);
                }

                if (type == 2)
                {
                    // A building condition uses the highest-level building of type id. It fails
                    // when no such building exists; otherwise that building's level must reach
                    // value.
                    if (Singleton<CityMain>.Instance.GetMaxLevelBuilding(id) == null)
                        isOK = false;
                    else
                        isOK = Singleton<CityMain>.Instance.GetMaxLevelBuilding(id).cfg.Level >= value;
                }
                if (type == 3)
                {
                    var player = Msgs.GetMsg<MsgGameClient.MsgPlayerData5Res>();
                    // A population condition is met when the player's current population is at
                    // least value.
                    isOK = player.Population >= value;
                }
            }
        }

        /// <summary>
        /// 建筑解锁条件列表
        /// </summary>
        List<LverUpCondition> conditonList = new List<LverUpCondition>();
        /// <summary>
        /// GetConditon sets both flags to true and then only lowers them. canLevelUpNow is lowered
        /// only by building and population failures.
        /// </summary>
        bool canLevelUp = false;
        bool canLevelUpNow = false;
        /// <summary>
        /// 获取需要升级的条件
        /// </summary>
        void GetConditon()
        {
            costResList.Clear();
            conditonList.Clear();
            canLevelUp = true;
            canLevelUpNow = true;
            // UpgradeBuilding and UpgradeResource hold "id,value" pairs separated by ';'. Empty
            // entries, such as the one produced by a trailing ';', are skipped. Example:
            // "3,2;5,1;" yields building type 3 at level 2 and building type 5 at level 1.
            string[] arrayStr = cfg.UpgradeBuilding.Split(';');
            for (int i = 0; i < arrayStr.Length; i++)
            {
                if (arrayStr[i] != "")
                {
                    string[] single = arrayStr[i].Split(',');
                    LverUpCondition Condition = new LverUpCondition(2, Convert.ToInt32(single[0]), Convert.ToInt32(single[1]));
                    // Building conditions are listed only when unmet, so a met building
                    // requirement produces no row.
                    if (!Condition.isOK)
                    {
                        conditonList.Add(Condition);
                        canLevelUp = false;
                        canLevelUpNow = false;
                    }
                }
            }
            // Population is checked only when the config requires more than zero, and, like
            // buildings, it is listed only when unmet.
            if (cfg.Population > 0)
            {
                LverUpCondition Condition = new LverUpCondition(3, 0, cfg.Population);
                if (!Condition.isOK)
                {
                    conditonList.Add(Condition);
                    canLevelUp = false;
                    canLevelUpNow = false;
                }
            }
            arrayStr = cfg.UpgradeResource.Split(';');
            for (int i = 0; i < arrayStr.Length; i++)
            {
                if (arrayStr[i] != "")
                {
                    string[] single = arrayStr[i].Split(',');
                    LverUpCondition Condition = new LverUpCondition(1, Convert.ToInt32(single[0]), Convert.ToInt32(single[1]));
                    // Resource conditions are listed whether met or not, so each row can show the
                    // amount with a tick or a cross.
                    conditonList.Add(Condition);
                    if (!Condition.isOK)
                    {
                        // Records the resource type and the amount configured in the entry.
                        // Refresh prices this list for the instant upgrade.
                        MsgGameClient.sResource Info = new MsgGameClient.sResource();
                        Info.Type = Convert.ToUInt32(single[0]);
                        Info.Value = Convert.ToUInt32(single[1]);
                        costResList.Add(Info);
                        canLevelUp = false;
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilt by GetConditon on every Refresh; it holds only the resource requirements that
        /// failed.
        /// </summary>
        List<MsgGameClient.sResource> costResList = new List<MsgGameClient.sResource>();
        /// <summary>
        /// 升级条件小项
        /// </summary>
        class LeverUpItem : Base
        {
            /// <summary>
            /// Bundle and prefab names used when a new row is instantiated. The prefab must contain
            /// BtnMore/_TextBtnMore, _TextValue, Content/ImageIcon and Content/ImageOK, which Init
            /// looks up by path.
            /// </summary>
            const string abName = "_main_uiprefabs_leveruppanel";
            const string assetName = "LeverUpItem";

            public static Transform parentTs { get; set; }  // 所有项目的父节点
            public int id { get; private set; }             // id号

            public GameObject obj = null;
            public Text textBtnMore = null;
            public Text textValue = null;
            public Text textGetMore = null;
            public Button btnMore = null;
            public Image imageIcon = null;
            public Image imageOK = null;
            LverUpCondition condition = null;

            /// <summary>
            /// Builds a row from a new copy of the prefab, while the GameObject overload wraps an
            /// existing object; Init treats both the same way.
            /// </summary>
            public LeverUpItem()
            {
                Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
            }
            
            public LeverUpItem(GameObject go)
            {
                Init(go);
            }
            void Init(GameObject go)
            {
                // 添加到parentTs
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                textBtnMore = go.transform.Find("BtnMore/_TextBtnMore").GetComponent<Text>();
                textValue = go.transform.Find("_TextValue").GetComponent<Text>();
                btnMore = go.transform.Find("BtnMore").GetComponent<Button>();
                textGetMore = btnMore.GetComponentInChildren<Text>();
                btnMore.onClick.AddListener(BtnMore_OnClick);
                imageIcon = go.transform.Find("Content/ImageIcon").GetComponent<Image>();
                imageOK = go.transform.Find("Content/ImageOK").GetComponent<Image>();

                // 生成id号并添加的容器中
                id = items.Count;
                // Rows are named LeverUpItem0, LeverUpItem1 and so on, using the dictionary count
                // before adding, which is also their key.
                go.name = assetName + id.ToString();
                items.Add(id, this);

                LocalizeGameObject(go);
            }

            /// <summary>
            /// Routes by condition type. Population opens RenkouInfoPanel and a resource opens
            /// ResInfoPanel for that resource, and both leave this panel open; a building condition
            /// closes this panel.
            /// </summary>
            protected void BtnMore_OnClick()
            {
                if (condition.type == 3)
                    BaseViewModel<RenkouInfoPanel>.Instance.Show();
                else if (condition.type == 1)
                    BaseViewModel<ResInfoPanel>.Instance.ShowWithResType(condition.id);
                else if (condition.type == 2)
                {
                    var building = Singleton<CityMain>.Instance.GetMaxLevelBuilding(condition.id);
                    // With no building of the required type yet, the player is sent to
                    // BuildingPanel for that type's group and the mask is hidden. Otherwise the
                    // instructions view is shown for the highest-level existing building.
                    if (building == null)
                    {
                        BaseViewModel<TipsPanel>.Instance.ShowTip("还未建造该建筑!", 1f);

                        var type = CfgMgr.GetData<BuildingTypeCfg>(condition.id);
                        BaseViewModel<CityMainPanel>.Instance.Hide();
                        BaseViewModel<BuildingPanel>.Instance.ShowWithBuildingGroup(type.group);
                        Singleton<CityMain>.Instance.showBuildingMask.Hide(true);

                    }
                    else
                    {
                        Singleton<CityMain>.Instance.buildingInstructions.ShowWithBuilding(building);
                    }
                    BaseViewModel<LeverUpPanel>.Instance.Hide();
                }
            }

            public void Enable(bool enable)
            {
                obj.gameObject.SetActive(enable);
                textBtnMore.gameObject.SetActive(enable);
                textValue.gameObject.SetActive(enable);
            }

            /// <summary>
            /// The condition is kept for the button handler. The icon and text depend on the type:
            /// a resource with id 3 loads the sprite "ziyuan03", and a building row reads the type
            /// name, localized string 58 and the required level.
            /// </summary>
            public void SetCondition(LverUpCondition _condition)
            {
                condition = _condition;

                if (condition.type == 1)
                {
                    imageIcon.sprite = ResMgr.LoadSprite("_main_uitextures_common", "ziyuan0" + condition.id);
                    textValue.text = Funcs.GetStrSpliteValue(condition.value);
                }

                if (condition.type == 2)
                {
                    var type = CfgMgr.GetData<BuildingTypeCfg>(condition.id);
                    imageIcon.sprite = ResMgr.LoadSprite(type.abName, type.spriteName);
                    textValue.text = LocalizeMgr.GetStr(type.name) + " " + LocalizeMgr.GetStr(58) + condition.value;
                }

                if (condition.type == 3)
                {
                    imageIcon.sprite = ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "renkou");
                    textValue.text = Funcs.GetStrSpliteValue(condition.value);
                }

                // 满足条件为白色，否则为红色
                textValue.color = (condition.isOK ? Color.white : Color.red);
                // 图片
                var iconName = condition.isOK ? "shengji_dui_01" : "shengji_cuo_01";
                // Met conditions get white text and the shengji_dui_01 sprite; unmet ones get red
                // text and shengji_cuo_01.
                imageOK.sprite = ResMgr.LoadSprite("_main_uitextures_common", iconName);

                // The more button and its label appear only for unmet conditions. Its text is
                // localized string 63, or 68 for building conditions.
                btnMore.gameObject.SetActive(!condition.isOK);
                textBtnMore.gameObject.SetActive(!condition.isOK);

                var str = LocalizeMgr.GetStr(63);
                if (condition.type ==2)
                {
                    str = LocalizeMgr.GetStr(68);
                }

                textGetMore.text = str;

            }

            // 收集
            public static Dictionary<int, LeverUpItem> items = new Dictionary<int, LeverUpItem>();
        }

        #endregion
    }
}
