/*
 * Maintains the world-space status layer over city buildings. It shows bottom progress bars for
 * worker actions and for the reward timer of the BuildingTypeYlt building, top bubbles for
 * buildings with a bubble type, and markers for resource-producing buildings. The constructor
 * gives each container transform to its UI class through a static parentTs and registers Update on
 * the low-rate loop. Update hides the layer whenever GameMain's build state is not None, ticks
 * every bottom bar, and refreshes the resource markers every 10 seconds. RefreshButtomProgress
 * rebuilds bar data from the latest worker list message, then refreshes the bars, the text layout
 * and the bubbles.
 */
using MsgGameClient;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class BuildingState : Base
    {
        public GameObject gameObject;
        public BuildingTopProgressCtrl topProgressCtrl = null;
        public BuildingState()
        {
            gameObject = Singleton<PanelManager>.Instance.CreateWorldUI("_main_cityprefab_worldui", "BuildingState", 1);
            ButtomProgress.parentTs = gameObject.transform.Find("ButtomTips");
            TopBubble.parentTs = gameObject.transform.Find("TopBubbles");
            PreductRes.parentTs = gameObject.transform.Find("PreductRes");
            topProgressCtrl = gameObject.transform.Find("TopProgress").GetComponent<BuildingTopProgressCtrl>();
            combinButtom = ButtomProgress.parentTs.GetComponent<TextCombin>();
            // Config entry 26 holds, as a string, the duration used to compute the reward bar's
            // start time.
            cfgYinleiTaTime = CfgMgr.GetData<GameConfigCfg>(26);
            gameObject.SetActive(true);
            GameEnter.AddUpdateLow(Update);
        }
        BuildState lastBuildState = BuildState.None;
        private void Update(float deltaTime)
        {
            // Visibility is set only when the build state changes, not every frame.
            if (lastBuildState != Singleton<GameMain>.Instance.buildState)
            {
                gameObject.SetActive(Singleton<GameMain>.Instance.buildState == BuildState.None);
                lastBuildState = Singleton<GameMain>.Instance.buildState;
            }
            for (int i = 0; i < ButtomProgress.items.Count; i++)
                ButtomProgress.items[i].Update(deltaTime);
            time += deltaTime;
            // The timer resets to 0 rather than keeping the overshoot, so each interval runs
            // slightly over 10 seconds. The first automatic refresh waits a full interval.
            if (time > refreshResTime)
            {
                time = 0;
                RefreshProductRes();
            }
        }
        List<Building> preductResBuildings = new List<Building>();
        float refreshResTime = 10;
        float time = 0;
        public void RefreshProductRes()
        {
            // All markers are hidden first, then re-shown in order, so markers beyond the current
            // count stay hidden.
            for (int i = 0; i < PreductRes.items.Count; i++)
                PreductRes.items[i].obj.SetActive(false);
            int index = 0;
            for (int k = 0; k < preductResBuildings.Count; k++)
            {
                // Buildings at level 0 get no marker.
                if (preductResBuildings[k].cfg.Level > 0)
                {
                    PreductRes ui = null;
                    // Markers are pooled by position. An existing one is reused at this index;
                    // otherwise a new one is made.
                    if (index < PreductRes.items.Count)
                        ui = PreductRes.items[index];
                    else ui = new PreductRes();
                    ui.SetData(preductResBuildings[k]);
                    PreductRes.items[index].obj.SetActive(true);
                    index++;
                }
            }
            PreductRes.parentTs.gameObject.SetActive(true);
        }
        public void AddResBuilding(Building resBuilding)
        {
            // The building with id 1 is never added as a resource building.
            if (resBuilding.id != 1)
                preductResBuildings.Add(resBuilding);
        }
        public void RefreshButtomProgress()
        {
            GetButtomProgressData();
            RefreshButtomList();
            combinButtom.ResetTexts();
            RefreshTopBubble();
        }

        private Dictionary<int, ButtomProgressData> buttomDataMap = new Dictionary<int, ButtomProgressData>();
        GameConfigCfg cfgYinleiTaTime = null;
        TextCombin combinButtom = null;
        private void GetButtomProgressData()
        {
            // The map is rebuilt from scratch, so it holds only buildings with current work or a
            // running reward timer.
            buttomDataMap.Clear();
            MsgWorkerListRes workerList = Msgs.GetMsg<MsgWorkerListRes>();
            for (int i = 0; i < workerList.Workers.Count; i++)
            {
                sWorker work = workerList.Workers[i];
                // Idle workers produce no bar.
                if (work.Action == (int)eWorkerAction.WorkerActionNone)
                    continue;
                // Data is keyed by target building, so several workers on one building share one
                // entry. The last worker's times win.
                ButtomProgressData data = GetProgressData(work.TargetId);
                data.bID = work.TargetId;
                data.begTime = work.BegTime;
                data.endTime = work.EndTime;
                // While the work is running, upgrades map to LevelUp and transports to Transport.
                // After the end time, only upgrades keep LevelUp. Any other action leaves type as
                // this loop found it.
                if (work.EndTime > STime.GetTimeNow())
                {
                    if (work.Action == (int)eWorkerAction.WorkerActionBuildingUpgrade)
                    {
                        data.type = eButtomProcssType.LevelUp;
                    }
                    else if (work.Action == (int)eWorkerAction.WorkerActionTransport)
                    {
                        data.type = eButtomProcssType.Transport;
                    }
                }
                else
                {
                    if (work.Action == (int)eWorkerAction.WorkerActionBuildingUpgrade)
                        data.type = eButtomProcssType.LevelUp;
                }
            }
            Building yinleita = null;
            // Only the first building of this type is used.
            if (Singleton<CityMain>.Instance.GetBuildings((int)eBuildingType.BuildingTypeYlt).Count > 0)
                yinleita = Singleton<CityMain>.Instance.GetBuildings((int)eBuildingType.BuildingTypeYlt)[0];
            if (yinleita != null)
            {
                MsgPlayerData1Res mpd1r = Msgs.GetMsg<MsgPlayerData1Res>();
                // Remaining time is clamped at 0. For example, a reward time of 1000 at 940 gives
                // 60; at 1010 it gives 0. The building state is still refreshed, but no bar is
                // added.
                int remainTime = mpd1r.ReceiveRewardTime - STime.GetTimeNow();
                if (remainTime < 0) remainTime = 0;
                yinleita.RefreshYinLeiState(remainTime);
                if (remainTime > 0)
                {
                    ButtomProgressData data = GetProgressData(yinleita.id);
                    data.bID = yinleita.id;
                    // The start is the reward time minus the configured duration; for example,
                    // 5000 minus "3600" gives 1400. int.Parse throws if the config text is not an
                    // integer.
                    data.begTime = mpd1r.ReceiveRewardTime - int.Parse(cfgYinleiTaTime.Cfg);
                    data.endTime = mpd1r.ReceiveRewardTime;
                    data.type = eButtomProcssType.YinLeiTa;                    
                }
            }
        }
        /// <summary>
        /// Gets or creates the single entry for a building id, so repeated calls for one id return
        /// the same object.
        /// </summary>
        public ButtomProgressData GetProgressData(int bid)
        {
            ButtomProgressData data = null;
            if (buttomDataMap.ContainsKey(bid))
            {
                data = buttomDataMap[bid];
            }
            else
            {
                data = new ButtomProgressData();
                buttomDataMap.Add(bid, data);
            }
            return data;
        }
        private void RefreshButtomList()
        {
            int index = 0;
            foreach (KeyValuePair<int, ButtomProgressData> kv in buttomDataMap)
            {
                ButtomProgress ui = GetButtomProgress(kv.Key);
                ui.SetData(kv.Value);
                ui.Enable(true);
                index++;
            }
        }
        /// <summary>
        /// Reuses the bar already showing this building, else a finished one (its data cleared),
        /// else makes a new one; bars are not hidden here first.
        /// </summary>
        private ButtomProgress GetButtomProgress(int bID)
        {
            for (int i = 0; i < ButtomProgress.items.Count; i++)
            {
                ButtomProgressData data = ButtomProgress.items[i].GetData();
                if (data != null && data.bID == bID)
                    return ButtomProgress.items[i];
            }
            for (int i = 0; i < ButtomProgress.items.Count; i++)
            {
                if (ButtomProgress.items[i].GetData() == null)
                    return ButtomProgress.items[i];
            }
            return new ButtomProgress();
        }
        private Dictionary<int, TopBubbleData> TopBubbleDataMap = new Dictionary<int, TopBubbleData>();
        public void RefreshTopBubble()
        {
            GetTopBubbleData();
            RefreshTopBubbleList();
        }
        private void GetTopBubbleData()
        {
            // Data is rebuilt on each call. Add throws if two buildings share an id.
            TopBubbleDataMap.Clear();
            List<Building> buildingList = Singleton<CityMain>.Instance.GetAllBuildings();
            for (int i = 0; i < buildingList.Count; i++)
            {
                Building build = buildingList[i];
                if (build.topBubbleType != eTopBubbleType.None)
                {
                    TopBubbleData data = new TopBubbleData();
                    data.type = build.topBubbleType;
                    data.bID = build.id;
                    TopBubbleDataMap.Add(build.id, data);
                }
            }
        }
        private void RefreshTopBubbleList()
        {
            // Every bubble is disabled first, then the first N are re-enabled in map enumeration
            // order, one per entry.
            for (int i = 0; i < TopBubble.items.Count; i++)
            {
                TopBubble.items[i].Enable(false);
            }
            int dataIndex = 0;
            foreach (KeyValuePair<int, TopBubbleData> kv in TopBubbleDataMap)
            {
                TopBubble ui = null;
                // Bubbles are reused by position, and a new one is made only when the pool is too
                // short.
                if (dataIndex < TopBubble.items.Count)
                    ui = TopBubble.items[dataIndex];
                else ui = new TopBubble();
                ui.SetData(kv.Value);
                ui.Enable(true);
                dataIndex++;
            }
        }
    }
}
