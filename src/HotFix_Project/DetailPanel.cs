/*
 * Shows a read-only detail view for one building: its localized name with level, its description,
 * up to five ability rows, and a button that opens MoreDetailPanel for the same building. Init
 * binds the fixed row objects once into the shared DetailItem.items list. ShowWithBuilding stores
 * the building and shows both the highlight mask and the panel, and Refresh fills the texts and
 * rows from that stored building. The overridden Hide takes the mask down before hiding the base
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 建筑详细信息界面
    /// </summary>
    public class DetailPanel :  BaseViewModel<DetailPanel>
    {
        Text textBuildingName = null;       // 建筑名称
        Text textBuildingDesc = null;       // 建筑描述
        Text textBtnMoreInfo = null;     // 更多信息
        Button btnClose = null;             // 关闭界面按键
        Button btnMoreInfo = null;          // 更多信息按键
        Transform ts_Items = null;
        Building building = null;           // 当前建筑
        BuildingCfg cfg = null;             // 当前建筑配置

        public override void Init(GameObject go, int _layer)
        {
            /* 获取组件 */
            textBuildingName = go.transform.Find("Content/_TextBuildingName").GetComponent<Text>();
            textBuildingDesc = go.transform.Find("Content/Buttom/Content/ImageMoveTip/_TextBuildingDesc").GetComponent<Text>();
            textBtnMoreInfo = go.transform.Find("Content/Buttom/Content/BtnMoreInfo/_TextBtnMoreInfo").GetComponent<Text>();
            btnClose = go.transform.Find("Content/TopLeft/BtnClose").GetComponent<Button>();
            btnMoreInfo = go.transform.Find("Content/Buttom/Content/BtnMoreInfo").GetComponent<Button>();
            // ts_Items must hold children named DetailItem1 to DetailItem5, because the loop below
            // finds each one by that name.
            ts_Items = go.transform.Find("Content/Buttom/Content/Items");

            /* 建筑列表Item */
            DetailItem.parentTs = ts_Items;
            // Each constructed DetailItem adds itself to DetailItem.items, so after this loop
            // items[0] to items[4] match the scene children in order, and Refresh indexes them
            // directly.
            for (int i = 0; i < MaxItemCount; i++)
                new DetailItem(ts_Items.Find("DetailItem" + (i + 1).ToString()).gameObject);

            base.Init(go, _layer);
        }
        #region UIEvent
        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);             // 点击关闭界面按键
            btnMoreInfo.onClick.AddListener(BtnMoreInfo_OnClick);       // 点击更多详情按键
        }
        // 点击关闭界面按键
        protected void BtnClose_OnClick()
        {
            Hide();
        }
        // 点击更多详情按键
        protected void BtnMoreInfo_OnClick()
        {
            // Passes the building stored by the last ShowWithBuilding, so the further view opens
            // for the building currently shown here.
            BaseViewModel<MoreDetailPanel>.Instance.ShowWithBuilding(building);
        }
        #endregion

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
            // Passing true animates the camera back; the upgrade panel passes false when it moves
            // on to another screen, which puts the camera back at once.
            Singleton<CityMain>.Instance.showBuildingMask.Hide(true);
            base.Hide();
        }

        /// <summary>
        /// Returns early, changing nothing, until a building has been given through
        /// ShowWithBuilding. Rows are filled in two passes: every row is hidden first, so rows left
        /// over from a building with more abilities do not stay visible.
        /// </summary>
        public override void Refresh()
        {
            if (building == null) return;

            /* 刷新建筑文本属性如建筑名称和描述 */
            textBuildingName.text = LocalizeMgr.GetStr(building.typeCfg.name) + " Lv." + building.cfg.Level;
            textBuildingDesc.text = LocalizeMgr.GetStr(building.typeCfg.desc);

            /* item */
            int index = 0;
            // 1. 隐藏所有item
            for (int i = 0; i < MaxItemCount; i++)
            {
                DetailItem.items[i].Enable(false);
            }
            // 2. 依次显示
            index = 0;
            // index counts only rows actually shown, so an excluded ability takes no slot.
            // Example: with seven abilities where the second is excluded for this type, rows 0 to
            // 4 get abilities 1, 3, 4, 5 and 6, and ability 7 is dropped.
            for (int i = 0; i < building.ability.items.Count; i++)
            {
                var ability = building.ability.items[i];
                // Abilities excluded for this building type are skipped. Past MaxItemCount shown
                // rows the rest are dropped.
                if (ability.unShowTypeList.Contains(building.typeCfg.ID) ||
                    index >= MaxItemCount)
                {
                    continue;
                }

                DetailItem.items[index].Enable(true);
                DetailItem.items[index].SetData(ability);

                index++;
            }

            // The button and its label are shown only when the type config's can_upgrade is above
            // zero; for other types there is no way into MoreDetailPanel from here.
            btnMoreInfo.gameObject.SetActive(building.typeCfg.can_upgrade > 0);
            textBtnMoreInfo.gameObject.SetActive(building.typeCfg.can_upgrade > 0);
            base.Refresh();
        }
        #endregion

        #region item

        /// <summary>
        /// Row cap used by both Init and Refresh. Init expects this many DetailItemN children under
        /// ts_Items, so changing the value needs matching objects in the scene.
        /// </summary>
        int MaxItemCount = 5;
        /// <summary>
        /// 建筑列表单个选项
        /// </summary>
        class DetailItem
        {
            public static Transform parentTs { get; set; }  // 所有项目的父节点
            public int id { get; private set; }             // id号

            public GameObject obj = null;
            public Text textTittle = null;
            public Text textValue = null;

            public DetailItem(GameObject go)
            {
                Init(go);
            }
            void Init(GameObject go)
            {
                // 添加到parentTs
                obj = go;
                // The local position, rotation and scale are reset after reparenting to parentTs,
                // which the panel's Init assigns before any row is built.
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                textTittle = go.transform.Find("_TextTittle").GetComponent<Text>();
                textValue = go.transform.Find("_TextValue").GetComponent<Text>();

                // 生成id号并添加的容器中
                id = items.Count;
                // id is the list count before this row is added, so the object found as
                // DetailItem1 is renamed DetailItem0, DetailItem2 becomes DetailItem1, and so on.
                go.name = "DetailItem" + id.ToString();
                items.Add(this);
            }

            public void Enable(bool value)
            {
                obj.SetActive(value);
                textTittle.gameObject.SetActive(value);
                textValue.gameObject.SetActive(value);
            }
            
            /// <summary>
            /// The title is ability.name as given. The value format depends on the type: desc shows
            /// value_str, Baifengsu shows value_float with one decimal and a percent sign (12.34
            /// gives "12.3%"), and any other type shows value_int.
            /// </summary>
            public void SetData(BuildingAbility.AbilityItem ability)
            {
                textTittle.text = ability.name;
                if (ability.type == eAbilityItemType.desc)
                    textValue.text = ability.value_str;
                else if (ability.type == eAbilityItemType.Baifengsu)
                    textValue.text = ability.value_float.ToString("0.0") + "%";
                else
                    textValue.text = ability.value_int.ToString();
            }

            /// <summary>
            /// 收集详细信息项容器
            /// </summary>
            public static List<DetailItem> items = new List<DetailItem>();
        }

        #endregion
    }
}
