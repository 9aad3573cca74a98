/*
 * Holds the city scene's runtime state and rebuilds its buildings and roads from the player data
 * message. Init creates the helper objects, registers Update with GameEnter.AddUpdateLow and moves
 * the camera to the default position. Refresh then reads MsgPlayerData3Res and refreshes, in
 * order, the city, the resource blocks (first call only), the buildings and the roads. Road
 * rebuilding clears a position-keyed map, flood-fills validity outward from the worker start
 * position, overlays pending edits from BuildRoad and binds every entry to a reused pool of Road
 * objects. GetBuildingData and SetBuildingData read the stored message, so Refresh must have run
 * first.
 */
using MsgGameClient;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project {
    internal class CityMain : Singleton<CityMain> {

		#region 外部变量

		/// <summary> 城市 </summary>
		public City city = null;
		/// <summary> 场景 </summary>
		public CityMap map = null;
		/// <summary> 建造道路</summary>
		public BuildRoad buildRoad;
        /// <summary> 建造建筑</summary>
        public BuildBuilding buildBuilding;
        /// <summary> 操作建筑</summary>
        public BuildingActions buildingActions;
        /// <summary> 展示建筑遮罩</summary>
        public ShowBuildingMask showBuildingMask;
        /// <summary> 顶部状态</summary>
        public BuildingState buildingState;

		public BuildingInstructions buildingInstructions;

		#endregion

		#region 内部变量

		/// <summary>
		/// Building objects keyed by the server building Id; RefreshBuildings adds or updates
		/// entries and nothing in this class removes them.
		/// </summary>
		Dictionary<int, Building> buildingMap = new Dictionary<int, Building>();
        /// <summary>
        /// Pool of Road objects reused by index in RefreshRoads; entries past the current road
        /// count stay hidden with their old data.
        /// </summary>
        List<Road> roadList = new List<Road>();
        List<ResBuilding> resBuildingList = new List<ResBuilding>();

        /// <summary>
        /// Last player data message read by Refresh; null until then.
        /// </summary>
        MsgPlayerData3Res buildingData = null;
        /// <summary>
        /// Road entries keyed by Node.GetID(x, y), rebuilt on every RefreshRoads; each Road
        /// receives the whole map through SetData.
        /// </summary>
        Dictionary<int, RoadData> sRoadMap = new Dictionary<int, RoadData>();
        /// <summary>
        /// Pending road edits held by BuildRoad, keyed the same way as sRoadMap.
        /// </summary>
        Dictionary<int, sRoad> buildRoadList { get { return buildRoad.buildList; } }
        float roadAlpha = 1.0f;
        bool isAdd = true;
        /// <summary>
        /// Set by the first InitResBuildings so Refresh updates resource blocks only once.
        /// </summary>
        bool initRestBuidng = false;

        #endregion

        #region 公共方法

        /// <summary>
        /// Must run before Refresh, which uses city, buildRoad and buildingState created here.
        /// </summary>
        public void Init() {
            map = new CityMap();
            city = new City();
            buildRoad = new BuildRoad();
            buildBuilding = new BuildBuilding();
            buildingActions = new BuildingActions();
            showBuildingMask = new ShowBuildingMask();
			buildingState = new BuildingState();
			buildingInstructions = new BuildingInstructions();

            Singleton<UpgradeNow>.Instance.Init();

            GameEnter.AddUpdateLow(Update);
            EnterCity();
        }

        /// <summary>
        /// While placing or removing roads, pulses road transparency between about 0.2 and 0.8. The
        /// step of deltaTime * 0.01 is applied once per road inside the loop, so with n roads the
        /// alpha moves n steps per frame and consecutive roads get values one step apart; at
        /// deltaTime 0.02 one step is 0.0002.
        /// </summary>
        void Update(float deltaTime) {
            if (Singleton<GameMain>.Instance.buildState == BuildState.BuildRoad || Singleton<GameMain>.Instance.buildState == BuildState.RemoveRoad) {
                foreach (Road item in roadList) {
                    // The direction flips only after a bound is crossed, so the value can pass 0.8
                    // or 0.2 by one step.
                    if (roadAlpha > 0.8f && isAdd) isAdd = false;
                    if (roadAlpha < 0.2f && !isAdd) isAdd = true;

                    if (isAdd) roadAlpha += deltaTime * 0.01f;
                    else roadAlpha -= deltaTime * 0.01f;
                    if (item != null) item.UpdaeRenderAlpha(roadAlpha);
                }
            }
        }

        /// <summary>
        /// 进入城市
        /// </summary>
        public void EnterCity() {
            mainCamera.transform.position = GameDefine.CameraDefaultPostion;
            BaseViewModel<CityMainPanel>.Instance.Show();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh() {
            // Read first because every refresh below works from buildingData.
            buildingData = Msgs.GetMsg<MsgPlayerData3Res>();
            city.BigNodeCount = buildingData.BigNodeId;
            city.Refresh();

            // Later resource block changes need an explicit RefreshResBuildings.
            InitResBuildings();

            RefreshBuildings();
            RefreshRoads();

            Singleton<BuildingFilling>.Instance.Refresh();
        }

        /// <summary>
        /// 刷新道路
        /// </summary>
        public void RefreshRoads() {
            // 隐藏道路
            for (int i = 0; i < roadList.Count; i++) {
                // Hides the whole pool; the final loop reactivates only as many roads as there are
                // entries.
                roadList[i].gameObject.SetActive(false);
            }

            // Cleared every time, so the ContainsKey branch below fires only when the message
            // lists one position twice; the later entry then replaces the road and resets state to
            // 0.
            sRoadMap.Clear();
            // 重新读取道路
            for (int i = 0; i < buildingData.Roads.Count; i++) {
                int _id = Node.GetID(buildingData.Roads[i].PosX, buildingData.Roads[i].PosY);
                RoadData _roadData = null;
                if (!sRoadMap.ContainsKey(_id)) {
                    _roadData = new RoadData(0, buildingData.Roads[i]);
                    sRoadMap.Add(_id, _roadData);
                } else {
                    _roadData = sRoadMap[_id];
                    _roadData.state = 0;
                    _roadData.sRoad = buildingData.Roads[i];
                }
                // Only positions in Road.InitialList start valid; isCalculat is reset so the flood
                // fill can visit every entry again.
                _roadData.IsValid = Road.InitialList.Contains(_id);
                _roadData.isCalculat = false;
            }

            // 计算路径
            CalculatRoadValid((int)GameDefine.WorkerBegPos.x, (int)GameDefine.WorkerBegPos.y, 0, null);

            // 加载添加道路
            foreach (var item in buildRoadList) {
                // Pending edits get state 2 in remove mode and 1 otherwise, replacing any loaded
                // entry at that position with a fresh RoadData. They are added after the flood
                // fill, so it gives them no distance or parent.
                int _state = Singleton<GameMain>.Instance.buildState == BuildState.RemoveRoad ? 2 : 1;
                if (!sRoadMap.ContainsKey(item.Key))
                    sRoadMap.Add(item.Key, new RoadData(_state, item.Value));
                else sRoadMap[item.Key] = new RoadData(_state, item.Value);
            }

            // Binds entries to pooled roads in dictionary order: the i-th entry reuses roadList[i]
            // and a new Road is made only when the pool runs out, so 5 pooled roads and 7 entries
            // create 2 more.
            int index = 0;
            foreach (var item in sRoadMap) {
                Road _road = null;
                if (index < roadList.Count)
                    _road = roadList[index];
                if (_road == null) {
                    _road = new Road();
                    roadList.Add(_road);
                }
                _road.gameObject.SetActive(true);
                _road.SetData(item.Key, sRoadMap);
                index++;
            }
        }

        /// <summary>
        /// 计算道路有效性
        /// </summary>
        public void CalculatRoadValid(int x, int y, int dis, RoadData parent) {
            // Depth-first flood fill over the four neighbours that hold a road entry. The first
            // visit records distance, marks the entry valid and links parent back toward the
            // start; isCalculat blocks later visits, so distance counts steps along the recursion
            // path, which can exceed the shortest one. From (x, y) at dis 0, a road at (x - 1, y)
            // gets distance 1. A start with no entry marks nothing.
            int _id = Node.GetID(x, y);
            if (sRoadMap.ContainsKey(_id)) {
                if (!sRoadMap[_id].isCalculat) {
                    sRoadMap[_id].isCalculat = true;
                    sRoadMap[_id].distance = dis;
                    sRoadMap[_id].IsValid = true;
                    sRoadMap[_id].parent = parent;
                    dis++;
                    CalculatRoadValid(x - 1, y, dis, sRoadMap[_id]);
                    CalculatRoadValid(x + 1, y, dis, sRoadMap[_id]);
                    CalculatRoadValid(x, y + 1, dis, sRoadMap[_id]);
                    CalculatRoadValid(x, y - 1, dis, sRoadMap[_id]);
                }
            }
        }

        /// <summary>
        /// 刷新建筑
        /// </summary>
        public void RefreshBuildings() {
            // Creates a Building for each new Id and updates existing ones, clearing the repair
            // flag; the expedite pass sets it again only for known buildings whose Durable is
            // below 100.
            for (int i = 0; i < buildingData.Buildings.Count; i++) {
                sBuilding _data = buildingData.Buildings[i];
                Building _building = null;
                if (!buildingMap.ContainsKey(_data.Id)) {
                    _building = new Building(_data);
                    buildingMap.Add(_data.Id, _building);
                } else _building = buildingMap[_data.Id];
                _building.SetData(_data);
                _building.EnabelNeedFixed(false);
            }

            for (int i = 0; i < buildingData.Expedites.Count; i++) {
                if (buildingMap.ContainsKey(buildingData.Expedites[i].Id)) {
                    sResourceExpedite _expedite = buildingData.Expedites[i];
                    Building _building = buildingMap[buildingData.Expedites[i].Id];
                    if (_expedite.Durable < 100)
                        _building.EnabelNeedFixed(true);
                }
            }

            Singleton<BuildingUnLock>.Instance.Refresh();

            buildingState.RefreshTopBubble();

            BaseViewModel<CityMainPanel>.Instance.RefreshBuildTip();

            city.heatPic.Refresh();
        }

        /// <summary>
        /// Null for an Id not loaded by RefreshBuildings.
        /// </summary>
        public Building GetBuilding(int bID) {
            if (!buildingMap.ContainsKey(bID))
                return null;
            return buildingMap[bID];
        }

        /// <summary>
        /// 获取建筑，根据等级(最高级)
        /// </summary>
        public Building GetMaxLevelBuilding(int type) {

            // Null when no building has this type; on equal levels the first found stays, since
            // the comparison is strict.
            Building maxLevelBuilding = null;
            foreach (Building building in buildingMap.Values) {
                if (building.typeCfg.ID == type) {
                    if (maxLevelBuilding == null)
                        maxLevelBuilding = building;
                    else if (maxLevelBuilding.cfg.Level < building.cfg.Level) {
                        maxLevelBuilding = building;
                    }
                }
            }
            return maxLevelBuilding;
        }

        /// <summary>
        /// 获取相同类型的建筑
        /// </summary>
        public List<Building> GetBuildings(int type) {
            // A new list every call, empty when nothing matches.
            List<Building> _list = new List<Building>();

            foreach (Building building in buildingMap.Values) {
                if (building.typeCfg.ID == type) {
                    _list.Add(building);
                }
            }
            return _list;
        }
        
        /// <summary>
        /// 获取所有建筑
        /// </summary>
        public List<Building> GetAllBuildings() {
            List<Building> _list = new List<Building>();
            foreach (Building building in buildingMap.Values) {
                if (building != null)
                    _list.Add(building);
            }
            return _list;
        }


        public sBuilding GetBuildingData(int bID) {
            // Searches the stored message rather than buildingMap, so it sees SetBuildingData
            // changes before the next RefreshBuildings.
            for (int i = 0; i < buildingData.Buildings.Count; i++) {
                if (buildingData.Buildings[i].Id == bID)
                    return buildingData.Buildings[i];
            }
            return null;
        }

        // 更新建筑等级
        public void SetBuildingData(sBuilding newData) {
            if (newData == null) {
                Debug.LogError("建筑数据为空");
                return;
            }
            // Replaces the message entry with the same Id or appends one; only buildingData
            // changes, and the Building object follows on the next RefreshBuildings.
            for (int i = 0; i < buildingData.Buildings.Count; i++) {
                if (buildingData.Buildings[i].Id == newData.Id){
                    buildingData.Buildings[i] = newData;
                    return;
                }
            }

            buildingData.Buildings.Add(newData);
        }

        /// <summary>
        /// 获取当前位置的节点
        /// </summary>
        public RoadData GetRoad(int x, int y) {
            int _id = Node.GetID(x, y);
            if (sRoadMap.ContainsKey(_id)) return sRoadMap[_id];
            else return null;
        }
        public RoadData GetRoadWithV2(Vector2 v2) {
            // The int cast truncates toward zero: (2.9, 3.1) reads (2, 3).
            return GetRoad((int)v2.x, (int)v2.y);
        }

        public List<Road> GetRoadList() {
            // The live pool itself, hidden roads included.
            return roadList;
        }

        /// <summary>
        /// 获取随机道路
        /// </summary>
        public Road GetRandomRoad() {
            // Picks among the shown roads in state 0; hidden pooled roads keep stale data. Null
            // when there is no such road.
            List<Road> roads = roadList.FindAll(road => road.gameObject.activeSelf && road.GetData().state == 0);
            if (roads.Count == 0) return null;
            // The int overload of Random.Range excludes its upper bound, so the index is in range.
            return roads[Random.Range(0, roads.Count)];
        }

        /// <summary>
        /// 显示隐藏城市
        /// </summary>
        public void EnableAll(bool enable) {
            Building.parentTs.gameObject.SetActive(enable);
            Building.dp_parentTs.gameObject.SetActive(enable);
            Road.parentTs.gameObject.SetActive(enable);
            Singleton<NpcMgr>.Instance.parentTs.gameObject.SetActive(enable);
            buildingState.gameObject.SetActive(enable);
        }

        /// <summary>
        /// 加载资源块（只加载著资源块数据，没有创建实体）
        /// </summary>
        public void LoadResBuilding() {
            // Appends without clearing, so a second call duplicates every block.
            foreach (ResBuildingTypeCfg cfg in Base.CfgMgr.ResBuildingTypeCfg_Map.Values) {
                ResBuilding resBuilding = new ResBuilding(cfg);
                resBuildingList.Add(resBuilding);
            }
        }

        private void InitResBuildings() {
            if (initRestBuidng) return;
            RefreshResBuildings();
            initRestBuidng = true;
        }
        public void RefreshResBuildings() {
            foreach (ResBuilding res in resBuildingList) {
                res.Refresh();
            }
        }

        #endregion

    }
}
