/*
 * Shows details for one resource type: capacity, hourly yield, production efficiency, protected
 * amount, current stock and the value held as bag items. ShowWithResType stores the type and opens
 * the panel only when the city's heatPic exists, because the efficiency calculation reads its
 * engerCfgs. Refresh then fills the texts from the MsgPlayerData5Res, MsgPlayerData1Res and
 * MsgPlayerData2Res messages. It keeps the PlayerData5 message in userData, where
 * GetBuildingProductEfficiency reads it. Resource types 1 to 7 map to building types 68 to 74, and
 * type 74 gets its own status strings and a population factor.
 */
using MsgGameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ResInfoPanel : BaseViewModel<ResInfoPanel>
    {
        #region 成员声明
        private Text textkucunValue;
        private Text textTotal = null;
        private Text textValue1 = null;
        private Text textValue2 = null;
        private Text textValue3 = null;
        private Text textValue4 = null;
        private Text textValue5 = null;
        private Text textDesc = null;
        private Image imageIcon = null;
        private Image imageUp = null;
        private Image imageDown = null;

        /// 按钮---------------
        private Button btnMark = null;        // 遮罩按钮
        private Button btnClose = null;       // 关闭按钮
        private Button btnUse = null;
        #endregion

        #region 初始化
        public override void Init(GameObject go, int _layer)
        {
            // 绑定ui---------------
            textkucunValue = go.transform.Find("Cotent/_TextkucunValue").GetComponent<Text>();
            textTotal = go.transform.Find("Cotent/_TextTotal").GetComponent<Text>();
            textValue1 = go.transform.Find("Cotent/_TextValue1").GetComponent<Text>();
            textValue2 = go.transform.Find("Cotent/_TextValue2").GetComponent<Text>();
            textValue3 = go.transform.Find("Cotent/_TextValue3").GetComponent<Text>();
            textValue4 = go.transform.Find("Cotent/_TextValue4").GetComponent<Text>();
            textValue5 = go.transform.Find("Cotent/_TextValue5").GetComponent<Text>();
            textDesc = go.transform.Find("Cotent/_TextDesc").GetComponent<Text>();
            imageIcon = go.transform.Find("Cotent/_ImageIcon").GetComponent<Image>();
            imageUp = go.transform.Find("Cotent/_ImageUp").GetComponent<Image>();
            imageDown = go.transform.Find("Cotent/_ImageDown").GetComponent<Image>();
            //遮罩按钮
            btnMark = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose = go.transform.Find("Cotent/BtnClose").GetComponent<Button>();
            btnUse = go.transform.Find("Cotent/BtnUse").GetComponent<Button>();

            base.Init(go, _layer);
        }
        #endregion

        #region UI事件 
        /// <summary> 注册按钮事件（托管界面事件处理函数） </summary>
        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnUse.onClick.AddListener(BtnUse_OnClick);
        }

        protected void BtnMark_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        /// <summary>
        /// Opens UseResPanel for the same resource type before hiding this panel.
        /// </summary>
        protected void BtnUse_OnClick()
        {
            BaseViewModel<UseResPanel>.Instance.ShowWithResType(resType);
            Hide();
        }
        #endregion

        #region 逻辑函数
        /// <summary>
        /// Set only through ShowWithResType; it keeps the last type between showings and starts at
        /// 0, for which GetBuildingType returns 0.
        /// </summary>
        private int resType = 0;
        public void ShowWithResType(int _resType)
        {
            // Without heatPic the call returns silently and the panel is not shown.
            if (CityMain.Instance.city.heatPic == null)
                return;

            resType = _resType;
            Show();
        }

        MsgPlayerData5Res userData = null;
        public override void Refresh()
        {

            // The sprite name is 'ziyuan0' plus the type; for example, type 3 loads 'ziyuan03'.
            imageIcon.sprite = ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "ziyuan0" + resType);
            userData = Msgs.GetMsg<MsgPlayerData5Res>();

            // Takes the first ResMax entry whose Type matches; if none matches, textValue1 keeps
            // the text from the previous Refresh.
            for (int i = 0; i < userData.ResMax.Count; i++)
            {
                if (userData.ResMax[i].Type == resType)
                {
                    textValue1.text = Funcs.GetStringValue(userData.ResMax[i].Value);
                    break;
                }
            }

            // Type 7 always shows '--' for capacity, overriding any match above.
            if (resType == 7)
                textValue1.text = "--";


            // Same first-match lookup for yield; with no match the old text stays.
            for (int i = 0; i < userData.ResYield.Count; i++)
            {
                if (userData.ResYield[i].Type == resType)
                {
                    textValue2.text = Funcs.GetStringValue(userData.ResYield[i].Value) + "/h";
                    break;
                }
            }

            int efficiency = GetBuildingProductEfficiency();
            textValue3.text = efficiency.ToString() + "%";
            // White at 100% or more, red below.
            textValue3.color = efficiency >= 100 ? Color.white : Color.red;
            // The protected amount comes from the ability of the building returned by
            // GetBuilding(1).
            textValue4.text = Funcs.GetStringValue((uint)CityMain.Instance.GetBuilding(1).ability.GetResProtected(resType));

            MsgPlayerData1Res user1 = Msgs.GetMsg<MsgPlayerData1Res>();
            // Resources is indexed by resType directly, not searched by Type as ResMax and
            // ResYield are.
            textTotal.text = Funcs.GetStringValue(user1.Resources[resType].Value);

            // An efficiency of 0 shows string 4005 in white; this includes an unmapped type and
            // the case with no buildings.
            if (efficiency == 0)
            {
                textDesc.text = LocalizeMgr.GetStr(4005);
                textDesc.color = Color.white;
            }
            else
            {
                // Building type 74, reached from resource type 7, uses strings 2993/2994; every
                // other type uses 4003/4004.
                if (GetBuildingType() == 74)
                {
                    textDesc.text = efficiency >= 100 ? LocalizeMgr.GetStr(2993) : LocalizeMgr.GetStr(2994);
                    textDesc.color = efficiency >= 100 ? Color.green : Color.red;
                }
                else
                {
                    textDesc.text = efficiency >= 100 ? LocalizeMgr.GetStr(4003) : LocalizeMgr.GetStr(4004);
                    textDesc.color = efficiency >= 100 ? Color.green : Color.red;
                }
            }

            textkucunValue.text = GetResKucunValue();
            base.Refresh();
        }

        string GetResKucunValue()
        {
            // This local shadows the userData field and reads the item message instead.
            MsgPlayerData2Res userData = Msgs.GetMsg<MsgPlayerData2Res>();
            int totalValue = 0;
            foreach (var v in userData.Items)
            {
                ItemCfg item = CfgMgr.GetData<ItemCfg>((int)v.CfgId);
                // Only resource items whose sub_type equals the current resType count; for
                // example, items worth 100 × 3 and 500 × 1 give 800.
                if (item.type == (int)eItemType.ItemTypeResource
                    && item.sub_type == resType)
                {
                    totalValue += item.value * (int)v.Count;
                }
            }
            return Funcs.GetStringValue((uint)totalValue);
        }

        int GetBuildingProductEfficiency()
        {
            // Averages the heat energy of all buildings of the mapped type, and for type 74 scales
            // it by the population factor.
            int buildingType = GetBuildingType();
            if (buildingType == 0)
            {
                Debug.LogError("资源类型获取失败！！！！ buildingType:" + buildingType);
                return 0;
            }
            List<Building> buildingList = CityMain.Instance.GetBuildings(buildingType);
            int totalHeatEnger = 0;
            foreach (Building b in buildingList)
            {
                // Heat level n reads engerCfgs[n - 1]; levels above the table size are logged and
                // add nothing, though the building still counts in the divisor.
                if (b.data.HeatEnergyLevel <= CityMain.Instance.city.heatPic.engerCfgs.Count)
                    totalHeatEnger += CityMain.Instance.city.heatPic.engerCfgs[b.data.HeatEnergyLevel - 1];
                else
                    Debug.LogError("建筑的热能等级错误 bID：" + b.id + "---HeatEnergyLevel:" + b.data.HeatEnergyLevel);
            }
            // No buildings gives 0, avoiding a division by zero below.
            if (buildingList.Count == 0)
                return 0;

            float modulus = 1f;    // 系数 民众服务中心产出会根据当前人口的情况受到影响
            if (buildingType == 74)
            {
                // The ratio of Population to PopulationMax, capped at 1; it reads the userData
                // field, so Refresh must assign it before calling this method.
                modulus = (float)userData.Population / (float)userData.PopulationMax >= 1 ? 1 : (float)userData.Population / (float)userData.PopulationMax;
            }
            
            // The average uses integer division and truncates before scaling, and Math.Round
            // rounds halves to even; for example, 251 over 2 buildings is 125, times 0.5 is 62.5,
            // which rounds to 62.
            return (int)Math.Round(totalHeatEnger / buildingList.Count * modulus);
        }

        int GetBuildingType()
        {
            // Types 1 to 7 map to 68 to 74; for example, type 3 gives 70, and anything else
            // returns 0.
            if (resType > 0 && resType <= 7)
            {
                return 67 + resType;
            }
            return 0;
        }
        #endregion
    }
}
