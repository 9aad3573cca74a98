/*
 * Lets the player lay or remove road tiles on the city grid and sends the chosen tiles to the
 * server. A session starts with EnterBuild or EnterRemove and gathers tiles through AddMovePos and
 * IsClickOnPoint. It ends with EndBuild or EndRemove, which either send the pending tiles or
 * discard them. The mode is kept in GameMain's shared buildState, and pending tiles sit in
 * buildList and addIDList until they are sent or cleared. AutoBuildWithBuidling searches outward
 * from a building for the nearest valid road and feeds the path through the same tile-adding code.
 */
using System;
using System.Collections.Generic;
using GameWork;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;
using UnityEngine;

namespace HotFix_Project
{
    public class BuildRoad : Base
    {
        /// <summary>
        /// Proxies the mode stored on GameMain, so setting it here changes the state that every
        /// other reader of GameMain sees.
        /// </summary>
        private BuildState buildState
        {
            get
            {
                return Singleton<GameMain>.Instance.buildState;
            }
            set
            {
                Singleton<GameMain>.Instance.buildState = value;
            }
        }
        /// <summary>
        /// Pending tiles for the current session, keyed by Node.GetID of the tile; the values
        /// become the Roads list of the create or remove request.
        /// </summary>
        public Dictionary<int, sRoad> buildList = new Dictionary<int, sRoad>();

        /// <summary>
        /// Start and end flags of a build drag; both stay null until CreatePoint sets them on the
        /// first press, and AddRoad then moves whichever one isEnd selects.
        /// </summary>
        public sRoad pointStart = null;
        public sRoad pointEnd = null;

        /// <summary>
        /// True when further tiles move pointEnd, false when they move pointStart; IsClickOnPoint
        /// sets it.
        /// </summary>
        public bool isEnd = true;

        private SpriteRenderer spritePointStart = null;
        private SpriteRenderer spritePointEnd = null;
        /// <summary>
        /// Registers the create and remove response handlers, which update cached road data and
        /// redraw.
        /// </summary>
        public BuildRoad()
        {
            _Event.AddListener((int)Protocol.NmGameRoadCreateRes, Msg_NmGameRoadCreateRes);
            _Event.AddListener((int)Protocol.NmGameRoadRemoveRes, Msg_NmGameRoadRemoveRes);
        }

        /// <summary>
        /// Every tile id visited by the current search, passable or not, so the breadth-first
        /// search never queues a tile twice; it is cleared at the start of each search.
        /// </summary>
        Dictionary<int, FindRoad> findMap = new Dictionary<int, FindRoad>();
        /// <summary>
        /// 自动铺路
        /// </summary>
        /// <param name="bid"></param>
        public void AutoBuildWithBuidling(int bid)
        {
            Building buiding = Singleton<CityMain>.Instance.GetBuilding(bid);
            if (buiding == null)
            {
                Debug.LogError("自动修路失败，buiding = null");
                return;
            }
            // The search starts from the building's origin tile with its footprint size, e.g.
            // size_x 2 means the building covers 2x2 tiles from pos_x,pos_y. When no road is
            // reachable the player is offered a move of the building; otherwise the path from the
            // found road back to the building is laid as pending tiles.
            findMap.Clear();
            targetList.Clear();
            searchList.Clear();
            searchList.Add(new FindRoad(buiding.pos_x, buiding.pos_y, null, buiding.typeCfg.size_x));
            FindRoad find = FindNearRoad();
            if (find == null)
            {
                MessageBox.ShowTwoBtn("建筑没有联通的道路，是否移动建筑？",
                    delegate()
                    {
                        Singleton<CityMain>.Instance.buildBuilding.EnterMoveBuilding(buiding.id);
                        Singleton<CityMain>.Instance.buildBuilding.OnBuildingMove(buiding.pos_x, buiding.pos_y);
                    },
                    delegate()
                    {
                    },
                    "", "OK", "Cancel"
                );
            }
            else
            {
                BuildingPanel.Instance.ShowWithBuildingGroup(11);
                // The found tile is already a road, so only its ancestors are added, and
                // AddMovePos takes them only while the state is BuildRoad and the tile is empty.
                AddToMoveList(find);
            }


        }
        /// <summary>
        /// searchList is the current frontier and targetList is the next ring built from it.
        /// </summary>
        List<FindRoad> searchList = new List<FindRoad>();
        List<FindRoad> targetList = new List<FindRoad>();
        private FindRoad FindNearRoad()
        {
            // Expands one ring per call. If the new ring is empty the search fails; if a tile in
            // it has a valid road, that tile is returned; otherwise the ring becomes the frontier
            // and the method recurses. Because findMap stops revisits, the rings run out and the
            // recursion ends. Among equally distant tiles, the first in list order wins.
            GetTargetList();
            if (targetList.Count == 0) return null;
            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i].IsValidRoad()) return targetList[i];
            }
            searchList.Clear();
            searchList.AddRange(targetList);
            return FindNearRoad();
        }
        /// <summary>
        /// 查询找4个方向的点
        /// </summary>
        private void GetTargetList()
        {
            // Size 1 adds the four orthogonal neighbours and size 2 adds the eight tiles bordering
            // a 2x2 block. For a size-2 origin at (5,5) the block is (5,5)-(6,6) and the targets
            // are (4,5),(4,6),(7,5),(7,6),(5,4),(5,7),(6,7),(6,4). Any other size adds nothing, so
            // the search ends with null. New targets are size 1.
            targetList.Clear();
            for (int i = 0; i < searchList.Count; i++)
            {
                FindRoad find = searchList[i];
                if (find.size == 1)
                {
                    AddTarget(new FindRoad(find.x + 1, find.y, find, 1));
                    AddTarget(new FindRoad(find.x - 1, find.y, find, 1));
                    AddTarget(new FindRoad(find.x, find.y + 1, find, 1));
                    AddTarget(new FindRoad(find.x, find.y - 1, find, 1));
                }
                else if (find.size == 2)
                {
                    AddTarget(new FindRoad(find.x - 1, find.y, find, 1));
                    AddTarget(new FindRoad(find.x - 1, find.y + 1, find, 1));

                    AddTarget(new FindRoad(find.x + 2, find.y, find, 1));
                    AddTarget(new FindRoad(find.x + 2, find.y + 1, find, 1));

                    AddTarget(new FindRoad(find.x, find.y - 1, find, 1));
                    AddTarget(new FindRoad(find.x, find.y + 2, find, 1));

                    AddTarget(new FindRoad(find.x + 1, find.y + 2, find, 1));
                    AddTarget(new FindRoad(find.x + 1, find.y - 1, find, 1));

                }
            }
        }



        /// <summary>
        /// 添加搜索目标点
        /// </summary>
        /// <param name="find"></param>
        private void AddTarget(FindRoad find)
        {
            // The tile is marked visited before its state is checked, so a blocked tile is
            // rejected once and never re-examined; only state 0 or road tiles join the next ring.
            int id = Node.GetID(find.x, find.y);
            if (!findMap.ContainsKey(id))
            {
                findMap.Add(id, find);
                int type = Singleton<CityMain>.Instance.city.GetNodeState(find.x, find.y);
                if (type == 0 || type == GameDefine.NodeState_Road)
                    targetList.Add(find);
            }
        }

        private void AddToMoveList(FindRoad find)
        {
            // Walks the parent chain toward the search origin and adds each ancestor tile in turn;
            // at the origin it places the start and end flags there if none exist yet.
            if (find.parent != null)
            {
                AddMovePos(find.parent.x, find.parent.y);
                AddToMoveList(find.parent);
            }
            if (find.parent == null)
            {
                IsClickOnPoint(find.x, find.y);
            }
        }
        /// <summary>
        /// Switches the shared state, drops any pending tiles and flags, shows the grid and
        /// disables the main menus until End runs.
        /// </summary>
        public void EnterBuild()
        {
            buildState = BuildState.BuildRoad;
            Clear();
            Singleton<CityMain>.Instance.city.ShowNodes();
            CityMainPanel.Instance.EnableMenus(false);
        }
        public void EnterRemove()
        {
            buildState = BuildState.RemoveRoad;
            Clear();
            Singleton<CityMain>.Instance.city.ShowNodes();
            CityMainPanel.Instance.EnableMenus(false);
        }
        /// <summary>
        /// Confirming sends the pending tiles, and SendCreateRoad clears them itself; cancelling
        /// clears them and redraws so the preview disappears. End runs in both cases.
        /// </summary>
        public void EndBuild(bool cancel)
        {
            if (!cancel)
            {
                SendCreateRoad();
            }
            else
            {
                Clear();
                Refresh();
            }
            End();
        }
        public void EndRemove(bool cancel)
        {
            if (!cancel)
                SendRemoveRoad();
            else
            {
                Clear();
                Refresh();
            }
            End();
        }
        private void End()
        {
            buildState = BuildState.None;
            Singleton<CityMain>.Instance.city.HideNodes();
            // The menus stay disabled while the heat picture is open.
            if(!Singleton<CityMain>.Instance.city.heatPic.IsOpen()) CityMainPanel.Instance.EnableMenus(true);
        }
        /// <summary>
        /// Build mode takes only registered, empty tiles. Remove mode takes only registered road
        /// tiles whose RoadData exists and is not initial, and it shows a tip for initial ones.
        /// </summary>
        public void AddMovePos(int x, int y)
        {
            if (buildState == BuildState.BuildRoad && Singleton<CityMain>.Instance.city.NodeIsRigter(x, y) && Singleton<CityMain>.Instance.city.GetNodeState(x, y) == 0)
            {
                AddRoad(x, y);
            }
            if (buildState == BuildState.RemoveRoad && Singleton<CityMain>.Instance.city.NodeIsRigter(x, y) && Singleton<CityMain>.Instance.city.GetNodeState(x, y) == GameDefine.NodeState_Road)
            {
                RoadData road = Singleton<CityMain>.Instance.GetRoad(x, y);
                if (road != null)
                {
                    if (road.isInitial)
                        TipsPanel.Instance.ShowTip("该道路不能删除");
                    else
                        AddRoad(x, y);
                }
            }
        }

        /// <summary>
        /// lastAddId holds the tile most recently passed to AddRoad, so repeated input on the same
        /// tile is ignored; -1 after Clear means none. addIDList keeps pending ids in insertion
        /// order for undo.
        /// </summary>
        int lastAddId = -1;
        List<int> addIDList = new List<int>();
        private sRoad AddRoad(int x, int y)
        {
            int id = Node.GetID(x, y);
            // For example, a drag that reports the same tile on several frames adds it only once.
            if (id == lastAddId)
            {
                return null;
            }
            else
            {
                lastAddId = id;
            }
            sRoad r = null;
            // A new tile is stored. In build mode the active flag moves onto it and the cost
            // display shows the pending count.
            if (!buildList.ContainsKey(id))
            {
                r = new sRoad();
                r.PosX = x;
                r.PosY = y;
                buildList.Add(id, r);
                addIDList.Add(id);
                if (buildState == BuildState.BuildRoad)
                {
                    if (pointStart != null && pointEnd != null)
                    {
                        if (isEnd)
                        {
                            pointEnd.PosX = x;
                            pointEnd.PosY = y;
                        }
                        else
                        {
                            pointStart.PosX = x;
                            pointStart.PosY = y;
                        }
                    }

                    BuildingPanel.Instance.SetBuildCaost(buildList.Count);
                }

            }
            else
            {
                // Revisiting a pending tile undoes the most recently added one, so dragging
                // backwards erases the trail: after A, B, C, moving back onto B removes C and
                // moves the active flag to B. In remove mode, revisiting does nothing.
                if (buildState == BuildState.BuildRoad)
                {
                    if (addIDList.Count > 0)
                    {
                        int idByIndex = addIDList[addIDList.Count - 1];
                        buildList.Remove(idByIndex);
                        addIDList.RemoveAt(addIDList.Count - 1);
                        BuildingPanel.Instance.SetBuildCaost(buildList.Count);
                        if (pointStart != null && pointEnd != null)
                        {
                            if (isEnd)
                            {
                                pointEnd.PosX = x;
                                pointEnd.PosY = y;
                            }
                            else
                            {
                                pointStart.PosX = x;
                                pointStart.PosY = y;
                            }
                        }
                    }
                }

            }

            Refresh();
            // Returns the new entry, or null when the tile was repeated or already pending.
            return r;
        }

        private void Clear()
        {
            // Resets the session; the flag sprites are hidden rather than destroyed, so
            // CreatePoint can reuse them.
            lastAddId = -1;
            buildList.Clear();
            addIDList.Clear();
            pointStart = null;
            pointEnd = null;
            if(spritePointStart!=null)spritePointStart.gameObject.SetActive(false);
            if(spritePointEnd!=null) spritePointEnd.gameObject.SetActive(false);
        }

        private void Refresh()
        {
            // Places each flag at its tile's centre (+0.5 on both axes) plus a fixed offset, then
            // redraws the city roads.
            if (spritePointStart != null && pointStart != null) spritePointStart.transform.position = Entity.GetU3DPos(pointStart.PosX + 0.5f, pointStart.PosY + 0.5f) + new Vector3(0.2f, 0.3f, -0.1f);
            if (spritePointEnd != null && pointEnd != null) spritePointEnd.transform.position = Entity.GetU3DPos(pointEnd.PosX + 0.5f, pointEnd.PosY + 0.5f) + new Vector3(0.2f, 0.3f, -0.1f);
            Singleton<CityMain>.Instance.RefreshRoads();
        }
        #region 建设道路

        private void SendCreateRoad()
        {
            MsgRoadCreateReq msg = Msgs.GetMsg<MsgRoadCreateReq>();
            msg.Roads.Clear();
            // The pending list is cleared right after sending, before the response arrives.
            msg.Roads.AddRange(buildList.Values);
            _NetWork.Send((int)Protocol.NmGameRoadCreateReq, msg.ToByteArray());
            Clear();
        }

        private void Msg_NmGameRoadCreateRes(NetArgs args)
        {

            // On success the created roads are appended to the cached player data; the redraw
            // below runs whether or not the call succeeded.
            if (args.errocode == 0)
            {

                MsgRoadCreateRes res = Msgs.NewMsg<MsgRoadCreateRes>();

                res.MergeFrom(args.data);

                MsgPlayerData3Res data = Msgs.GetMsg<MsgPlayerData3Res>();
                data.Roads.AddRange(res.Roads);
            }

            Refresh();
        }
        #endregion

        #region 删除道路
        private void SendRemoveRoad()
        {
            MsgRoadRemoveReq msg = Msgs.GetMsg<MsgRoadRemoveReq>();
            msg.Roads.Clear();
            msg.Roads.AddRange(buildList.Values);
            _NetWork.Send((int)Protocol.NmGameRoadRemoveReq, msg.ToByteArray());
            Clear();
        }
        private void Msg_NmGameRoadRemoveRes(NetArgs args)
        {
            if (args.errocode == 0)
            {

                MsgRoadRemoveRes res = Msgs.NewMsg<MsgRoadRemoveRes>();
                res.MergeFrom(args.data);
                MsgPlayerData3Res data = Msgs.GetMsg<MsgPlayerData3Res>();
                Debug.Log(res.Roads.Count);
                for (int i = 0; i < res.Roads.Count; i++)
                {
                    Debug.Log(res.Roads[i].PosX + "," + res.Roads[i].PosY);
                    // Each removed tile's node state goes back to 0, the value AddMovePos treats
                    // as empty.
                    Singleton<CityMain>.Instance.city.SetNodeState(res.Roads[i].PosX, res.Roads[i].PosY, 0);
                }
                // Iterates backwards so that RemoveAt does not shift entries that are still to be
                // checked.
                for (int i = data.Roads.Count - 1; i >= 0; i--)
                {
                    if (IsRemoveRoad(data.Roads[i].PosX, data.Roads[i].PosY, res))
                        data.Roads.RemoveAt(i);
                }


            }
            Refresh();
        }
        /// <summary>
        /// Linear scan of the response for a matching tile, so cleaning the cached list costs the
        /// cached count times the removed count.
        /// </summary>
        private bool IsRemoveRoad(int x, int y, MsgRoadRemoveRes res)
        {
            bool isRemove = false;

            for (int i = 0; i < res.Roads.Count; i++)
            {
                if (x == res.Roads[i].PosX && y == res.Roads[i].PosY)
                {
                    isRemove = true;
                    break;
                }

            }
            return isRemove;
        }
        #endregion
        /// <summary>
        /// Returns true when the press creates the flags or lands on one, false otherwise. The
        /// first press places both flags on that tile and makes later tiles extend the end flag;
        /// pressing an existing flag selects it as the one that new tiles move.
        /// </summary>
        public bool IsClickOnPoint(int x, int y)
        {

            if (pointStart == null || pointEnd == null)
            {
                CreatePoint(x, y);
                isEnd = true;
                return true;
            }
            // The press on a flag counts as its last touched tile, so it does not undo a tile.
            if (pointStart.PosX == x && pointStart.PosY == y)
            {
                isEnd = false;
                lastAddId = Node.GetID(x, y);
                return true;
            }
            if (pointEnd.PosX == x && pointEnd.PosY == y)
            {
                isEnd = true;
                lastAddId = Node.GetID(x, y);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates fresh start and end positions on the same tile. Each flag sprite is built once
        /// under Road.parentTs, then reactivated in later sessions.
        /// </summary>
        private void CreatePoint(int x, int y)
        {
            pointStart = new sRoad();
            if (spritePointStart == null)
            {
                spritePointStart = new GameObject("spritePointStart").AddComponent<SpriteRenderer>();
                spritePointStart.gameObject.transform.SetParent(Road.parentTs);
                spritePointStart.sprite = ResMgr.LoadAsset<Sprite>("_main_cityres_roadtexture", "lu_qizi01");
            }
            spritePointStart.gameObject.SetActive(true);

            pointStart.PosX = x;
            pointStart.PosY = y;

            pointEnd = new sRoad();
            if (spritePointEnd == null)
            {
                spritePointEnd = new GameObject("spritePointStart").AddComponent<SpriteRenderer>();
                spritePointEnd.sprite = ResMgr.LoadAsset<Sprite>("_main_cityres_roadtexture", "lu_qizi01");
                spritePointEnd.gameObject.transform.SetParent(Road.parentTs);
            }
            spritePointEnd.gameObject.SetActive(true);
            pointEnd.PosX = x;
            pointEnd.PosY = y;

        }
        /// <summary>
        /// One search node: a tile, the node it was reached from, and the footprint side length
        /// used when expanding it.
        /// </summary>
        public class FindRoad
        {
            public int x;
            public int y;
            public FindRoad parent = null;
            public int size = 1;
            public FindRoad(int _x, int _y, FindRoad _parent, int _size = 1)
            {
                x = _x;
                y = _y;
                parent = _parent;
                size = _size;
            }
            /// <summary>
            /// True only when the tile has road data marked IsValid.
            /// </summary>
            public bool IsValidRoad()
            {
                RoadData road = Singleton<CityMain>.Instance.GetRoad(x, y);
                if (road != null && road.IsValid)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
