/*
 * Shows population details: the current count, the cap and an hourly growth figure, plus an up or
 * down arrow and a status line. Refresh parses config entries 11 and 10 once and caches them in
 * fields, then reads MsgPlayerData5Res for the numbers. The growth direction comes from
 * GetRenkouState, which looks only at the first canteen building. Both the mask and the close
 * button just hide the panel.
 */
using MsgGameClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class RenkouInfoPanel : BaseViewModel<RenkouInfoPanel>
    {
        #region 成员声明
        private Text textTotal = null;
        private Text textValue1 = null;
        private Text textValue2 = null;
        private Text textDesc = null;
        private Image imageUp = null;
        private Image imageDown = null;

        /// 按钮---------------
        private Button btnMark = null;        // 遮罩按钮
        private Button btnClose = null;       // 关闭按钮

        private GameConfigCfg cfg = null;
        private GameConfigCfg cfgTime = null;
        /// <summary>
        /// Parallel lists filled once from config 11: cfgValues[i] and cfgSpeeds[i] come from the
        /// same value,speed pair.
        /// </summary>
        List<int> cfgValues = new List<int>();
        List<float> cfgSpeeds = new List<float>();

        //数据
        MsgPlayerData5Res userData = null;
        bool isAddState = false;
        int levelIndex = 0;
        #endregion

        #region 初始化
        public override void Init(GameObject go, int _layer)
        {
            // 绑定ui---------------
            textTotal = go.transform.Find("Cotent/_TextTotal").GetComponent<Text>();
            textValue1 = go.transform.Find("Cotent/_TextValue1").GetComponent<Text>();
            textValue2 = go.transform.Find("Cotent/_TextValue2").GetComponent<Text>();
            textDesc = go.transform.Find("Cotent/_TextDesc").GetComponent<Text>();
            imageUp = go.transform.Find("Cotent/_ImageUp").GetComponent<Image>();
            imageDown = go.transform.Find("Cotent/_ImageDown").GetComponent<Image>();
            //遮罩按钮
            btnMark = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose = go.transform.Find("Cotent/BtnClose").GetComponent<Button>();
            base.Init(go, _layer);
        }
        #endregion

        #region UI事件 
        /// <summary> 注册按钮事件（托管界面事件处理函数） </summary>
        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }

        protected void BtnMark_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }
        #endregion

        #region 逻辑函数
        public override void Refresh()
        {
            // cfg doubles as a loaded flag, so the parsing and the list appends happen on the
            // first Refresh only.
            if (cfg == null)
            {
                cfg = CfgMgr.GetData<GameConfigCfg>(11);
                // Pairs are separated by ';' and each holds 'value,speed'; for example,
                // '1000,2;5000,3.5;' gives values 1000 and 5000 with speeds 2 and 3.5, and the
                // empty piece after the trailing ';' is skipped.
                string[] strs = cfg.Cfg.Split(';');
                for (int i = 0; i < strs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(strs[i]))
                    {
                        string[] strs2 = strs[i].Split(',');
                        cfgValues.Add(int.Parse(strs2[0]));
                        // InvariantCulture keeps '.' as the decimal point regardless of device
                        // locale.
                        cfgSpeeds.Add(float.Parse(strs2[1], CultureInfo.InvariantCulture));
                    }
                }

                cfgTime = CfgMgr.GetData<GameConfigCfg>(10);
            }

            userData = Msgs.GetMsg<MsgPlayerData5Res>();

            isAddState = GetRenkouState();
            imageUp.gameObject.SetActive(isAddState);
            imageDown.gameObject.SetActive(!isAddState);

            // Picks the speed tier from the cap: below cfgValues[0] is tier 0, below cfgValues[1]
            // is tier 1, anything else is tier 2, so only the first two thresholds and three
            // speeds are read.
            if (userData.PopulationMax < cfgValues[0])
                levelIndex = 0;
            else if (userData.PopulationMax < cfgValues[1])
                levelIndex = 1;
            else
                levelIndex = 2;

            textTotal.text = userData.Population.ToString();
            // Hourly growth is speed × PopulationMax / 100 × 3600, divided by the integer in
            // config 10 and truncated to uint; for example, speed 5, cap 2000 and config 60 give
            // 100 × 3600 / 60 = 6000.
            textValue1.text = Funcs.GetStringValue((uint)(cfgSpeeds[levelIndex] * userData.PopulationMax / 100f * 3600 / int.Parse(cfgTime.Cfg))) + "/h";
            textValue2.text = Funcs.GetStringValue((uint)userData.PopulationMax);

            // 状态
            textDesc.color = isAddState ? Color.green : Color.red;
            // A full population shows string 4002 regardless of state; otherwise 4000 or 4001 is
            // shown, depending on growth.
            if (userData.Population < userData.PopulationMax)
                textDesc.text = isAddState ? LocalizeMgr.GetStr(4000) : LocalizeMgr.GetStr(4001);
            else
                textDesc.text = LocalizeMgr.GetStr(4002);


            base.Refresh();
        }

        /// <summary>
        /// Growth counts as active only when a canteen exists, the first one is not flagged
        /// noFillingRes by BuildingFilling, and it is valid; other canteens are not checked.
        /// </summary>
        bool GetRenkouState()
        {
            List<Building> builds = CityMain.Instance.GetBuildings((int)eBuildingType.BuildingTypeCanteen);
            if (builds == null || builds.Count == 0)
                return false;
            if (BuildingFilling.Instance.GetFillingInfo(builds[0].id).noFillingRes)
                return false;
            if (!builds[0].IsValid)
                return false;

            return true;
        }
        #endregion
    }
}
