/*
 * Drives the client's start-up and keeps its copy of player data in step with the game server
 * through network-message callbacks. Init subscribes one handler per reply or sync protocol and
 * adds Update to GameEnter's low-rate loop, and Destory undoes both, so the two calls must be
 * paired. GetGameData sends six requests, and each successful reply is recorded by protocol until
 * all six are in. That triggers OnReiveAllMsgs, which picks the story or city start and turns on
 * polling. After that, sync messages patch the stored lists in place and refresh the panels that
 * show them, while Update re-requests player data 5 roughly every ten seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google.Protobuf;
using GameWork;
using MsgGameClient;

namespace HotFix_Project
{
    /// <summary>
    /// 功能：游戏流程管理
    /// </summary>
    public class GameMain : Singleton<GameMain>
    {
        public BuildState buildState = BuildState.None;                                                                         //建筑状态
        /// <summary>
        /// Protocol ids of the start-up replies received since GetGameData last cleared the list;
        /// each id is kept once, so a repeated reply does not count twice toward the six.
        /// </summary>
        public List<int> reciveMsgPotos = new List<int>();
        public GameState gameState = GameState.None;                                                                            //游戏状态

        /// <summary>
        /// Set from the player data 1 reply; GetResourceValue and OnReiveAllMsgs read it, so both
        /// need that reply to have arrived first.
        /// </summary>
        public MsgPlayerData1Res userData = null; 																				//客户端存储的的用户数据

        public MsgTaskChapterRes taskData = null;																				//客户端存储的用户任务数据
        public Camera _mainCamera;

        public int buildingTypeId = -1;
        public int taskType = -1;   

        /// <summary>
        /// Starts above the 10.1 second threshold, so the first Update after all replies arrive
        /// requests player data 5 at once instead of waiting a full interval.
        /// </summary>
        private float time = 20f;

        /// <summary>
        /// Set by OnReiveAllMsgs; until then Update does nothing.
        /// </summary>
        public bool bReiveMsgs = false;
        /// <summary>
        /// Set at the end of OnReiveAllMsgs, after the story or city start has been chosen.
        /// </summary>
        public bool bInit = false;


        //获取资源数量
        public int GetResourceValue(eResourceType type)
        {
            // Uses the enum value as a list index, so userData must be set and the list must be
            // long enough; for example, a type with value 3 reads the fourth entry.
            return (int)userData.Resources[(int)type].Value;
        }

        //初始化
        public void Init()
        {
            // main
            _Event.AddListener((int)Protocol.NmGameSrvInfoRes, Msg_NmGameSrvInfoRes);
            // Each listener added here has a matching removal in Destory with the same protocol
            // and handler; keep the two lists matched.
            _Event.AddListener((int)Protocol.NmGamePlayerData1Res, Msg_NmGamePlayerData1Res);
            _Event.AddListener((int)Protocol.NmGamePlayerData2Res, Msg_NmGamePlayerData2Res);
            _Event.AddListener((int)Protocol.NmGamePlayerData3Res, Msg_NmGamePlayerData3Res);
            _Event.AddListener((int)Protocol.NmGameWorkerListRes, Msg_NmGameWorkerListRes);

            // The six listeners from the server info one through this one each feed
            // CheckeMsgProto; the player data 5 and sync listeners below take no part in the
            // start-up count.
            _Event.AddListener((int)Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);

            _Event.AddListener((int)Protocol.NmGamePlayerData5Res, Msg_NmGamePlayerData5Res);

            _Event.AddListener((int)Protocol.NmGameBuildingSyn, Msg_NmGameBuildingSyn);
            _Event.AddListener((int)Protocol.NmGameResourceSyn, Msg_NmGameResourceSyn);
            _Event.AddListener((int)Protocol.NmGameWorkerSyn, Msg_NmGameWorkerSyn);
            _Event.AddListener((int)Protocol.NmGameItemSyn, Msg_NmGameItemSyn);
            _Event.AddListener((int)Protocol.NmGameBuildMaterialSyn, Msg_NmGameBuildMaterialSyn);
            _Event.AddListener((int)Protocol.NmGameExpediteSyn, Msg_NmGameExpediteSyn);

            // Update runs through GameEnter's low-rate update list. Destory removes it with the
            // message listeners.
            GameEnter.AddUpdateLow(Update);

            // FindWithTag returns null when no active object has the MainCamera tag, so Init needs
            // such an object in the scene or GetComponent fails.
            GameObject go = GameObject.FindWithTag("MainCamera");
            _mainCamera = go.GetComponent<Camera>();
        }

        /// <summary>
        /// Undoes Init by removing the same thirteen listeners and the low-rate update, so none of
        /// these handlers run after this call.
        /// </summary>
        public void Destory()
        {
            // main
            _Event.RemoveListener((int)Protocol.NmGameSrvInfoRes, Msg_NmGameSrvInfoRes);
            _Event.RemoveListener((int)Protocol.NmGamePlayerData1Res, Msg_NmGamePlayerData1Res);
            _Event.RemoveListener((int)Protocol.NmGamePlayerData2Res, Msg_NmGamePlayerData2Res);
            _Event.RemoveListener((int)Protocol.NmGamePlayerData3Res, Msg_NmGamePlayerData3Res);
            _Event.RemoveListener((int)Protocol.NmGameWorkerListRes, Msg_NmGameWorkerListRes);

            _Event.RemoveListener((int)Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);

            _Event.RemoveListener((int)Protocol.NmGamePlayerData5Res, Msg_NmGamePlayerData5Res);

            _Event.RemoveListener((int)Protocol.NmGameBuildingSyn, Msg_NmGameBuildingSyn);
            _Event.RemoveListener((int)Protocol.NmGameResourceSyn, Msg_NmGameResourceSyn);
            _Event.RemoveListener((int)Protocol.NmGameWorkerSyn, Msg_NmGameWorkerSyn);
            _Event.RemoveListener((int)Protocol.NmGameItemSyn, Msg_NmGameItemSyn);
            _Event.RemoveListener((int)Protocol.NmGameBuildMaterialSyn, Msg_NmGameBuildMaterialSyn);
            _Event.RemoveListener((int)Protocol.NmGameExpediteSyn, Msg_NmGameExpediteSyn);
            GameEnter.RemoveUpdateLow(Update);
        }

        /// <summary>
        /// 流程管理
        /// </summary>
        /// <param name="deltatime"></param>
        private void Update(float deltatime)
        {
            if (bReiveMsgs) {
                time += deltatime;
                // Worked case: time starts at 20, so the first tick sends at once and resets to 0;
                // with a deltatime of 0.5 the next send comes after 21 ticks, when time reaches
                // 10.5. Resetting to zero drops any overshoot past 10.1.
                if (time > 10.1f) {
                    GetPlayerData5();
                    time = 0;
                }
            }
        }

        #region user data
        /// <summary>
        /// Starts a full data load: the received list is cleared first so a reload counts its six
        /// replies afresh, then the six requests are sent; their replies come back through the
        /// handlers registered in Init and are counted by CheckeMsgProto.
        /// </summary>
        public void GetGameData()
        {
            reciveMsgPotos.Clear();

            GetServerInfo();
            GetBaseData();
            GetBagData();
            GetBuildingData();
            GetWorkersData();
            GetTaskData();

            // On a reconnect the black mask is not shown; the reconnect flag is cleared once every
            // reply is in (OnReiveAllMsgs).
            if(!_NetWork.isReconnet) BaseViewModel<BlackMaskPanel>.Instance.Show();
            BaseViewModel<ServerPanel>.Instance.Hide();
        }

        /// <summary>
        /// Records a reply protocol once and runs OnReiveAllMsgs when six distinct ones are stored.
        /// Only successful replies reach here, so a failed reply keeps the count short, and
        /// start-up does not finish until a successful reply of that kind arrives.
        /// </summary>
        void CheckeMsgProto(int proto)
        {
            if (!reciveMsgPotos.Contains(proto))
                reciveMsgPotos.Add(proto);
			if (reciveMsgPotos.Count >= 6)
				OnReiveAllMsgs ();
        }

        /// <summary>
        /// Finishes start-up: hides the wait tip, turns on polling and picks the game state. A
        /// StoryIdx below 2 means play the story unless GameEnter.PlayStory is off; for example,
        /// StoryIdx 1 with PlayStory on gives PlayStroy and enters story 1, while StoryIdx 2 or
        /// PlayStory off gives None.
        /// </summary>
        void OnReiveAllMsgs(){
			BaseViewModel<TipsPanel>.Instance.HideWaitTip ();
			bReiveMsgs = true;

            if (userData.StoryIdx >= 2)
                gameState = GameState.None;
            else
                gameState = GameState.PlayStroy;
            if(!GameEnter.PlayStory)
                gameState = GameState.None;

            // The story manager and citizens are only set up on a first load, not on a reconnect.
            if (!_NetWork.isReconnet)
            {
                StoryMgr.Instance.Init();
                if (gameState == GameState.PlayStroy)
                {
                    StoryMgr.Instance.EnterStory(userData.StoryIdx);
                }
                else
                {
                    // Without a story, citizens are created and the black mask shown in
                    // GetGameData is hidden here; on the story path this method does not hide it.
                    NpcMgr.Instance.CreateCityZen();
                    BaseViewModel<BlackMaskPanel>.Instance.ProcessHide();
                }
            }
            // Cleared after the checks above, so a reconnect skips the first-load setup exactly
            // once.
            _NetWork.isReconnet = false;
			bInit = true;
        }

        //获取服务器信息
        public void GetServerInfo()
        {
            _NetWork.Send((int)Protocol.NmGameSrvInfoReq, null);
        }

        //获取基础数据
        public void GetBaseData()
        {
            _NetWork.Send((int)Protocol.NmGamePlayerData1Req, null);
        }

        //获取仓库数据
        public void GetBagData()
        {
            _NetWork.Send((int)Protocol.NmGamePlayerData2Req, null);
        }

        //获取建筑数据
        public void GetBuildingData()
        {
            _NetWork.Send((int)Protocol.NmGamePlayerData3Req, null);
        }

        //获取工人数据
        public void GetWorkersData()
        {
            _NetWork.Send((int)Protocol.NmGameWorkerListReq, null);
        }

        //获取当前任务数据
        public void GetTaskData()
        {
            _NetWork.Send((int)Protocol.NmGameTaskChapterReq, null);
        }
        #endregion

        #region 【回复】服务器信息
        /// <summary>
        /// Every reply and sync handler follows one pattern: on error code 0 it takes a message
        /// object from Msgs.NewMsg, fills it from the raw bytes with MergeFrom, then applies it. A
        /// nonzero code is ignored with no action at all.
        /// </summary>
        private void Msg_NmGameSrvInfoRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgGameSrvInfoRes msg = Msgs.NewMsg<MsgGameSrvInfoRes>();
                msg.MergeFrom(args.data);
                // Sets the client's server clock from the reply's system time.
                STime.SetServerTime(msg.SysTime);

                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【回复】玩家数据1
        private void Msg_NmGamePlayerData1Res(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgPlayerData1Res msg = Msgs.NewMsg<MsgPlayerData1Res>();
                msg.MergeFrom(args.data);
                // Kept as userData for GetResourceValue and the story check in OnReiveAllMsgs.
                userData = msg;
                BaseViewModel<CityMainPanel>.Instance.Refresh();

                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【回复】玩家数据2
        private void Msg_NmGamePlayerData2Res(NetArgs args)
        {
            if (args.errocode == 0)
            {
                // The parsed item data is not kept in a field here; SetItemData later edits the
                // message that Msgs.GetMsg returns for this type.
                MsgPlayerData2Res msg = Msgs.NewMsg<MsgPlayerData2Res>();
                msg.MergeFrom(args.data);
                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【回复】玩家建筑数据
        private void Msg_NmGamePlayerData3Res(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgPlayerData3Res msg = Msgs.NewMsg<MsgPlayerData3Res>();
                msg.MergeFrom(args.data);

                // The city and weather are refreshed on every successful reply of this kind,
                // including any that arrives after start-up.
                CityMain.Instance.Refresh();
                WeatherSystem.Instance.AutoSetWeather();

                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【回复】玩家工人数据
        private void Msg_NmGameWorkerListRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgWorkerListRes msg = Msgs.NewMsg<MsgWorkerListRes>();
                msg.MergeFrom(args.data);

                // Refreshes the worker panel, the building progress bar and the team manager; the
                // worker sync handler makes these same calls plus two more panel refreshes.
                BaseViewModel<CityMainPanel>.Instance.RefreshWorkers();
                CityMain.Instance.buildingState.RefreshButtomProgress();
            
                WorkerTeamsMgr.Instance.Refresh();

                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【回复】玩家任务
        private void Msg_NmGameTaskChapterRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgTaskChapterRes msg = Msgs.NewMsg<MsgTaskChapterRes>();
                msg.MergeFrom(args.data);
                taskData = msg;

                CheckeMsgProto(args.proto);
            }
        }
        #endregion

        #region 【响应】建筑数据改变
        //成功收到游戏服建筑改变的请求
        private void Msg_NmGameBuildingSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgBuildingSyn msg = Msgs.NewMsg<MsgBuildingSyn>();
                msg.MergeFrom(args.data);

                // Each changed building is written into the city one by one, and the city redraws
                // its buildings only once, after the whole batch.
                for (int i = 0; i < msg.Buildings.Count; i++){
                    CityMain.Instance.SetBuildingData(msg.Buildings[i]);
                }
                CityMain.Instance.RefreshBuildings();
            }
        }
        #endregion

        #region 【响应】资源数据改变
        //成功收到游戏服资源改变的请求
        private void Msg_NmGameResourceSyn(NetArgs args)
        {
            if (args.errocode == 0){
                MsgResourceSyn msg = Msgs.NewMsg<MsgResourceSyn>();
                msg.MergeFrom(args.data);

                // Edits resource values in place on the message that Msgs.GetMsg returns for
                // player data 1.
                MsgPlayerData1Res data = Msgs.GetMsg<MsgPlayerData1Res>();
                foreach (sResource newData in msg.Resources){
                    // Resource types at or beyond the list length are dropped, not appended: with
                    // five entries, type 3 overwrites the fourth value and type 5 is skipped.
                    if (data.Resources.Count > (int)newData.Type)
                        data.Resources[(int)newData.Type].Value = newData.Value;
                }

                BaseViewModel<CityMainPanel>.Instance.RefreshPlayerData1();
                BaseViewModel<UseResPanel>.Instance.Refresh();
            }
        }
        #endregion

        #region 【响应】工人数据改变
        //玩家工人变化数据
        private void Msg_NmGameWorkerSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgWorkerSyn msg = Msgs.NewMsg<MsgWorkerSyn>();
                msg.MergeFrom(args.data);
                Debug.Log("wokerCount:"+ msg.Workers.Count);
                // All changed workers in the batch are merged before any panel refresh, so every
                // refresh runs once per message rather than once per worker.
                for (int i = 0; i < msg.Workers.Count; i++)
                    SetWorkerData(msg.Workers[i]);

                BaseViewModel<CityMainPanel>.Instance.RefreshWorkers();
                BaseViewModel<WorkersPanel>.Instance.Refresh();
                CityMain.Instance.buildingState.RefreshButtomProgress();
            
                WorkerTeamsMgr.Instance.Refresh();

                BaseViewModel<UseJiasuPanel>.Instance.Refresh();
            }
        }

        /// <summary>
        /// 更新工人的数据
        /// </summary>
        /// <param name="worker"></param>
        private void SetWorkerData(sWorker worker)
        {
            // Upsert keyed on worker Type: the first entry with a matching Type is replaced and
            // the method returns; with no match, the worker is appended. If the list held two
            // entries of one Type, only the first would ever be replaced.
            MsgWorkerListRes data = Msgs.GetMsg<MsgWorkerListRes>();
            for (int i = 0; i < data.Workers.Count; i++) {
                if (data.Workers[i].Type == worker.Type){
                    (data.Workers[i]) = worker;
                    return;
                }
            }
            data.Workers.Add(worker);
        }
        #endregion

        #region 【响应】物品数据改变
        //玩家物品信息变化数据
        private void Msg_NmGameItemSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgItemSyn msg = Msgs.NewMsg<MsgItemSyn>();
                msg.MergeFrom(args.data);
                for (int i = 0; i < msg.Items.Count; i++)
                    SetItemData(msg.Items[i]);

                BaseViewModel<ItemBagPanel>.Instance.Refresh();

                BaseViewModel<UseJiasuPanel>.Instance.Refresh();
                BaseViewModel<UseResPanel>.Instance.Refresh();
            }
        }

        /// <summary>
        /// 更新物品的数据
        /// </summary>
        /// <param name="newData"></param>
        private void SetItemData(sItem newData)
        {
            // Same upsert as SetWorkerData, keyed on CfgId, on the item list of the message that
            // Msgs.GetMsg returns for player data 2.
            MsgPlayerData2Res data = Msgs.GetMsg<MsgPlayerData2Res>();
            for (int i = 0; i < data.Items.Count; i++) {
                if (data.Items[i].CfgId == newData.CfgId) {
                    (data.Items[i]) = newData;
                    return;
                }
            }
            data.Items.Add(newData);
        }
        #endregion

        #region 【响应】建材数据改变
        //我具有的材料数据
        private void Msg_NmGameBuildMaterialSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgBuildMaterialSyn msg = Msgs.NewMsg<MsgBuildMaterialSyn>();
                msg.MergeFrom(args.data);
                // Each material is stored and then passed to BuildingFilling one at a time; the
                // heat picture and RefreshWendu run once, after the loop.
                for (int i = 0; i < msg.Materials.Count; i++){
                    SetMaterialData(msg.Materials[i]);

                    BuildingFilling.Instance.RefreshBuildMaterial(msg.Materials[i]);
                }

                CityMain.Instance.city.heatPic.Refresh();
                BaseViewModel<CityMainPanel>.Instance.RefreshWendu();
            }
        }

        /// <summary>
        /// 更新建筑材料的数据
        /// </summary>
        /// <param name="newData"></param>
        private void SetMaterialData(sBuildMaterial newData)
        {
            // Upsert keyed on material Id in the Materials list of the player data 3 message from
            // Msgs.GetMsg.
            MsgPlayerData3Res data = Msgs.GetMsg<MsgPlayerData3Res>();
            for (int i = 0; i < data.Materials.Count; i++) {
                if (data.Materials[i].Id == newData.Id) {
                    (data.Materials[i]) = newData;
                    return;
                }
            }
            data.Materials.Add(newData);
        }
        #endregion

        #region 【响应】资源堆积消息
        private void Msg_NmGameExpediteSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgResourceExpediteSyn msg = Msgs.NewMsg<MsgResourceExpediteSyn>();
                msg.MergeFrom(args.data);
                for (int i = 0; i < msg.Expedites.Count; i++){
                    SetExpedite(msg.Expedites[i]);

                    // GetBuilding's result is used directly, so each Id sent here is expected to
                    // match a building in the city.
                    var building = CityMain.Instance.GetBuilding(msg.Expedites[i].Id);
                    // Durability below 100 turns the building's need-fix state on: Durable 99
                    // gives true and 100 gives false.
                    building.EnabelNeedFixed(msg.Expedites[i].Durable < 100);
                }
            }
        }

        /// <summary>
        /// 更新资源堆积的数据
        /// </summary>
        /// <param name="newData"></param>
        private void SetExpedite(sResourceExpedite newData)
        {
            // Upsert keyed on Id into the Expedites list of the same player data 3 message that
            // SetMaterialData edits.
            MsgPlayerData3Res data = Msgs.GetMsg<MsgPlayerData3Res>();
            for (int i = 0; i < data.Expedites.Count; i++) {
                if (data.Expedites[i].Id == newData.Id) {
                    (data.Expedites[i]) = newData;
                    return;
                }
            }
            data.Expedites.Add(newData);
        }
        #endregion

        #region 人口和占地
        //获取玩家数据5
        private void GetPlayerData5()
        {
            // Called only from Update, after start-up, about every 10.1 seconds.
            _NetWork.Send((int)Protocol.NmGamePlayerData5Req, null);
        }

        /// <summary>
        /// Neither stores the parsed reply nor reports to CheckeMsgProto; it only refreshes the
        /// main panel and, when they are showing, the two info panels.
        /// </summary>
        private void Msg_NmGamePlayerData5Res(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgPlayerData5Res msg = Msgs.NewMsg<MsgPlayerData5Res>();
                msg.MergeFrom(args.data);

                BaseViewModel<CityMainPanel>.Instance.RefreshPlayerData5();

                if (BaseViewModel<RenkouInfoPanel>.Instance.IsShow)
                    BaseViewModel<RenkouInfoPanel>.Instance.Refresh();

                if (BaseViewModel<ResInfoPanel>.Instance.IsShow)
                    BaseViewModel<ResInfoPanel>.Instance.Refresh();
            }
        }
        #endregion
    }
}
