/*
 * Runs the game's startup sequence. It creates every UI panel prefab one per frame, then binds the
 * panel scripts and initializes game systems in a fixed order, one step per frame. Finally it
 * calls the callback passed to StartLoad. InitViewModel looks panels up by the same names used to
 * create them, so it runs after the creation loop.
 */
using UnityEngine;
using System.Collections;
using System;

namespace HotFix_Project
{
    class MainLoader : Singleton<MainLoader>
    {
        /// <summary>
        /// Each name serves both to build the asset path and as the panelMap key; e.g. "TipsPanel"
        /// is created from "_main_uiprefabs_tipspanel".
        /// </summary>
        string[] panel_Names = {
            "TipsPanel",
            "MessageBox",
            "LoginPanel",
            "ServerPanel",
            "CityMainPanel",
            "BuildingPanel",
            "BuildingGroupPanel",
            "LeverUpPanel",
            "DetailPanel",
            "WorkersPanel",
            "BlackMaskPanel",
            "RolePanel",
            "UnLockNodePanel",
            "HotTipsPanel",
            "TransportPanel",
            "RenkouInfoPanel",
            "ResInfoPanel",
            "MoreDetailPanel",
            "ActionJisuPanel",
            "ActionFixedPanel",
            "ItemBagPanel",
            "UseItemPanel",
            "UseResPanel",
            "UseJiasuPanel",
            "UseJisuTipsPanel",
            "YinLeiTaGetPanel",
            "TaskPanel",
            "GetGoodsPanel"
        };

        Action onLoadOk = null;
        private void InitViewModel()
        {

            // Binds each panel script to the object created under the same name. The second
            // argument is a level from 1 to 6, and the calls are ordered by it.
            CityMainPanel.Instance.Init(PanelMgr.panelMap["CityMainPanel"], 1);
            HotTipsPanel.Instance.Init(PanelMgr.panelMap["HotTipsPanel"], 1);
            BuildingPanel.Instance.Init(PanelMgr.panelMap["BuildingPanel"], 2);
            BuildingGroupPanel.Instance.Init(PanelMgr.panelMap["BuildingGroupPanel"], 2);
            LeverUpPanel.Instance.Init(PanelMgr.panelMap["LeverUpPanel"], 2);
            DetailPanel.Instance.Init(PanelMgr.panelMap["DetailPanel"], 2);
            UnLockNodePanel.Instance.Init(PanelMgr.panelMap["UnLockNodePanel"], 2);
            ActionJisuPanel.Instance.Init(PanelMgr.panelMap["ActionJisuPanel"], 2);
            ActionFixedPanel.Instance.Init(PanelMgr.panelMap["ActionFixedPanel"], 2);
            ItemBagPanel.Instance.Init(PanelMgr.panelMap["ItemBagPanel"], 2);
            UseResPanel.Instance.Init(PanelMgr.panelMap["UseResPanel"], 2);
            WorkersPanel.Instance.Init(PanelMgr.panelMap["WorkersPanel"], 2);
            UseJiasuPanel.Instance.Init(PanelMgr.panelMap["UseJiasuPanel"], 2);
            TransportPanel.Instance.Init(PanelMgr.panelMap["TransportPanel"], 3);
            RenkouInfoPanel.Instance.Init(PanelMgr.panelMap["RenkouInfoPanel"], 3);
            ResInfoPanel.Instance.Init(PanelMgr.panelMap["ResInfoPanel"], 3);
            UseItemPanel.Instance.Init(PanelMgr.panelMap["UseItemPanel"], 3);
            UseJisuTipsPanel.Instance.Init(PanelMgr.panelMap["UseJisuTipsPanel"], 3);
            TaskPanel.Instance.Init(PanelMgr.panelMap["TaskPanel"], 3);
            RolePanel.Instance.Init(PanelMgr.panelMap["RolePanel"], 4);
            LoginPanel.Instance.Init(PanelMgr.panelMap["LoginPanel"], 4); ;
            ServerPanel.Instance.Init(PanelMgr.panelMap["ServerPanel"], 4);
            MoreDetailPanel.Instance.Init(PanelMgr.panelMap["MoreDetailPanel"], 4);
            YinLeiTaGetPanel.Instance.Init(PanelMgr.panelMap["YinLeiTaGetPanel"], 4);
            BlackMaskPanel.Instance.Init(PanelMgr.panelMap["BlackMaskPanel"], 5);
            MessageBox.Instance.Init(PanelMgr.panelMap["MessageBox"], 5);
            GetGoodsPanel.Instance.Init(PanelMgr.panelMap["GetGoodsPanel"], 5);
            TipsPanel.Instance.Init(PanelMgr.panelMap["TipsPanel"], 6);

        }
        /// <summary>
        /// Stores the callback and starts the sequence on GameMgr's coroutine runner, so this
        /// returns before loading finishes.
        /// </summary>
        public void StartLoad(Action LoadOk)
        {
            onLoadOk = LoadOk;
            GameMgr.DoCoroutine(Coroutine());
        }
        IEnumerator Coroutine()
        {
            //预先加载界面
            for (int i = 0; i < panel_Names.Length; i++)
            {
                GameObject go = PanelMgr.CreatePanel("_main_uiprefabs_" + panel_Names[i].ToLower(), panel_Names[i], 2);
                // Progress runs from 80 for the first panel to 107 for the 28th.
                GameWork.UpdatePanel.Instance.SetProcess(80 + i);
                // Yields a frame per panel, so creation is spread over many frames instead of
                // stalling a single one.
                yield return new WaitForEndOfFrame();

            }
            yield return new WaitForEndOfFrame();



            LocalizationMgr.Instance.Init();
            yield return new WaitForEndOfFrame();
            BuildingUnLock.Instance.Init();
            //依赖建筑工人需要等建筑解锁系统初始化完成
            yield return new WaitForEndOfFrame();
            //根据 通用界面控件绑定规则  初始化所有Panel 脚本绑定UI组件
            InitViewModel();

            yield return new WaitForEndOfFrame();
            //加载天气系统
            WeatherSystem.Instance.Init();
            //加载游戏核心系统
            yield return new WaitForEndOfFrame();
            // GameMain, CityMain and NpcMgr are initialized in this order, each a frame apart,
            // after the panels are bound.
            GameMain.Instance.Init();
            //加载建筑管理器
            yield return new WaitForEndOfFrame();
            CityMain.Instance.Init();
            //初始化场景NPC
            yield return new WaitForEndOfFrame();
            NpcMgr.Instance.Init();
            yield return new WaitForEndOfFrame();
            CityMain.Instance.LoadResBuilding();
            // Waits one extra frame when configs are not fully loaded; it does not wait until they
            // are.
            if (!CfgMgr.isLoadAll)
                yield return new WaitForEndOfFrame();

            // Runs once every step above has been started; a null callback is skipped.
            if (onLoadOk != null) onLoadOk();
        }
    }
}
