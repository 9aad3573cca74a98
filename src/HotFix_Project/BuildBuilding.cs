/*
 * Places a new building or moves an existing one on the city grid. EnterBuilding or
 * EnterMoveBuilding attaches the building to one reusable floating world UI, made of a footprint
 * plate with OK and Cancel buttons. CityMap then passes drag cells to OnBuildingMove and camera
 * shifts to OnCameraMove, and each call rechecks CanBuild and retints the plate and OK button. OK
 * sends a create or move request to the server, and Cancel sends nothing. Either way the session
 * then clears the floating target, rebuilds the city's buildings and sets the shared buildState
 * back to None.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using System;
using Google.Protobuf;

namespace HotFix_Project
{
    /// <summary>建造建筑</summary>
    internal class BuildBuilding : Base
    {
        #region 建筑物建造移动
        /// <summary>
        /// The mode is kept on GameMain, so CityMap reads this same value each frame to send input
        /// to road, placement or long-press handling.
        /// </summary>
        private BuildState buildState
        {
            get { return GameMain.Instance.buildState; }
            set { GameMain.Instance.buildState = value; }
        }

        /// <summary>
        /// One floating UI is created in the constructor and reused by every session; it is only
        /// switched on and off, never recreated.
        /// </summary>
        GameObject go_move;
        public int pos_x;
        public int pos_y;
        Transform moveContent = null;
        Image sprite_dipan = null;
        Button ok;
        Button cancel;
        Image spriteOK = null;

        GameObject go_target = null;
        BuildingTypeCfg typeCfg = null;
        /// <summary>资源点建筑锁定点</summary>
        bool isLockResBuilding;
        /// <summary>
        /// Node IDs where a resource building may stand, filled by RefreshResMark and read by
        /// CanBuild only while isLockResBuilding is true.
        /// </summary>
        List<int> resPoints = null;
        /// <summary>
        /// Marker pool: it grows when needed and markers are hidden rather than destroyed, so entry
        /// i is reused for point i on later calls.
        /// </summary>
        List<GameObject> resMarkList = new List<GameObject>();
        /// <summary>
        /// Set by EnterMoveBuilding and not cleared afterwards, so Refresh keeps updating this
        /// building's top UI in later sessions too.
        /// </summary>
        Building moveBuilding = null;

        public BuildBuilding()
        {
            go_move = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "MoveBuilding", 2);
            moveContent = go_move.transform.Find("Content");
            sprite_dipan = go_move.transform.Find("ImageDipan").GetComponent<Image>();
            ok = sprite_dipan.transform.Find("BtnOK").GetComponent<Button>();
            ok.onClick.AddListener(BtnOk_OnClick);
            spriteOK = ok.GetComponent<Image>();
            cancel = sprite_dipan.transform.Find("BtnCancel").GetComponent<Button>();
            cancel.onClick.AddListener(BtnCancel_OnClick);

            _Event.AddListener((int)MsgGameClient.Protocol.NmGameBuildingCreateRes, Msg_NmGameBuildingCreateRes);
            _Event.AddListener((int)MsgGameClient.Protocol.NmGameBuildingMoveRes, Msg_NmGameBuildingMoveRes);
        }

        public void BtnOk_OnClick()
        {
            // OK in move mode sends a move request; in build mode it hides the building panel and
            // sends a create request.
            if (buildState == BuildState.MoveBuilding)
                EndMoveBuilding(false);
            else
            {
                BaseViewModel<BuildingPanel>.Instance.Hide();
                EndBuild(false);
            }
            HideResMask();
        }

        public void BtnCancel_OnClick()
        {
            if (buildState == BuildState.MoveBuilding)
                EndMoveBuilding(true);
            else
            {
                // This must run before EndBuild, because Clear sets typeCfg to null.
                BaseViewModel<BuildingPanel>.Instance.ShowWithBuildingGroup(typeCfg.group);
                EndBuild(true);
            }
            HideResMask();
        }

        #region 新建建筑模式
        public void EnterBuilding(BuildingTypeCfg _typeCfg)
        {
            // A second call during an active build, or while a target still exists, is ignored, so
            // two models can't be spawned.
            if (buildState == BuildState.BuildBuilding || go_target != null) return;
            go_move.SetActive(true);
            buildState = BuildState.BuildBuilding;
            typeCfg = _typeCfg;
            go_target = GameObject.Instantiate(ResMgr.LoadPrefab(typeCfg.abName_prefab, typeCfg.prefabName));
            InitMoveTarget();
        }

        private void InitMoveTarget()
        {
            go_target.transform.SetParent(moveContent);
            go_target.transform.localPosition = Vector3.zero;
            // The plate is scaled by the footprint. The buttons are its children, so their 1.4 /
            // size_x scale keeps their horizontal world size at 1.4; for example, with size_x 2
            // the local scale is 0.7 and the plate doubles it.
            sprite_dipan.transform.localPosition = new Vector3(typeCfg.size_x * 1.3f, 0);
            sprite_dipan.transform.localScale = new Vector3(typeCfg.size_x, typeCfg.size_y, 1);
            float cancel_ok_posy = typeCfg.size_x == 1 ? -1.6f : -1.2f;
            ok.transform.localScale = new Vector3(1.4f / typeCfg.size_x, 1.4f / typeCfg.size_x, 1);
            ok.transform.localPosition = new Vector3(1.4f / typeCfg.size_x, cancel_ok_posy, 0);
            cancel.transform.localScale = new Vector3(1.4f / typeCfg.size_x, 1.4f / typeCfg.size_x, 1);
            cancel.transform.localPosition = new Vector3(-1.4f / typeCfg.size_x, cancel_ok_posy, 0);


            //资源点建筑
            isLockResBuilding = false;
            // A resource building may only stand on listed points, so CanBuild switches to a point
            // lookup and the points are marked on the map.
            if (ResBuilding.Mgr.IsResBuilding(typeCfg.ID))
            {
                isLockResBuilding = true;
                RefreshResMark();
            }

            // This state must be set before the drag starts, because OnBuildingMove calls
            // CanBuild, which reads typeCfg, isLockResBuilding and resPoints.
            CityMain.Instance.map.OnBuildingDragStart();
        }

        void RefreshResMark()
        {
            // Every marker is hidden first, so markers from a longer earlier list don't stay
            // visible.
            HideResMask();
            resPoints = ResBuilding.Mgr.GetResPoint(typeCfg.ID);
            for (int i = 0; i < resPoints.Count; i++)
            {
                Node node = CityMain.Instance.city.GetNode(resPoints[i]);
                // A point with no node is skipped while i still advances, so that pool slot stays
                // hidden.
                if (node == null) continue;

                GameObject mark = null;
                if (i < resMarkList.Count) mark = resMarkList[i];
                else
                {
                    mark = GameObject.Instantiate(ResMgr.LoadPrefab("_main_cityprefab_building", "ResBuildingMark"));
                    mark.transform.SetParent(ResBuilding.parentTs);
                    resMarkList.Add(mark);
                }
                mark.SetActive(true);
                mark.transform.position = node.gameObject.transform.position;
            }
        }

        void HideResMask()
        {
            for (int i = 0; i < resMarkList.Count; i++)
            {
                resMarkList[i].gameObject.SetActive(false);
            }
        }

        public void EndBuild(bool cancel)
        {
            // The request is sent before Clear because it reads typeCfg, which Clear sets to null.
            // buildState is reset last because Clear checks it before destroying the target.
            if (!cancel) SendAddBuilding();
            Clear();
            Refresh();
            buildState = BuildState.None;
        }
        #endregion

        #region 拖拽建筑和移动镜头
        /// <summary> 摄像机跟随 </summary>
        public void OnCameraMove(Vector3 pos)
        {
            // Move shifts the camera by minus the same offset, so the floating building keeps its
            // screen position while the map slides under it. It is clamped to the camera's own
            // bounds.
            Vector3 newPos = new Vector3(go_move.transform.position.x - pos.x, go_move.transform.position.y - pos.y, go_move.transform.position.z);
            if (newPos.x > 126)
                newPos.x = 126;
            if (newPos.x < 0)
                newPos.x = 0;
            if (newPos.y > 42)
                newPos.y = 42;
            if (newPos.y < -34)
                newPos.y = -34;

            go_move.transform.position = newPos;
            Vector2 logic = Entity.GetLogicPos(newPos);
            // The casts truncate the logic position to whole cells.
            pos_x = (int)logic.x;
            pos_y = (int)logic.y;
            bool canBuild = CanBuild(pos_x, pos_y);
            string spriteName = canBuild ? "yidong_dipan_01" : "yidong_dipan_02";
            sprite_dipan.sprite = ResMgr.LoadSprite("_main_cityres_buildingtexture", spriteName);

            spriteName = canBuild ? "button_duihao_01" : "button_duihao_02";
            spriteOK.sprite = ResMgr.LoadSprite("_main_cityres_actiontexture", spriteName);
            ok.interactable = canBuild;
        }

        /// <summary> 点击移动 </summary>
        public void OnBuildingMove(int x, int y)
        {
            pos_x = x;
            pos_y = y;
            Vector3 pos = Entity.GetU3DPos(x, y);
            // z is always set to BuildingMovePosz so the floating UI keeps a fixed depth whatever
            // cell it is on.
            go_move.transform.position = new Vector3(pos.x, pos.y, GameDefine.BuildingMovePosz);

            bool canBuild = CanBuild(x, y);
            string spriteName = canBuild ? "yidong_dipan_01" : "yidong_dipan_02";
            sprite_dipan.sprite = ResMgr.LoadSprite("_main_cityres_buildingtexture", spriteName);

            spriteName = canBuild ? "button_duihao_01" : "button_duihao_02";
            spriteOK.sprite = ResMgr.LoadSprite("_main_cityres_actiontexture", spriteName);
            ok.interactable = canBuild;
        }

        /// <summary>
        /// A resource building checks only one cell: it must be in resPoints and its state must not
        /// be -1. Any other building needs every footprint cell to have state 0; for example, a 2×2
        /// building at (5,7) checks (5,7), (5,8), (6,7) and (6,8).
        /// </summary>
        private bool CanBuild(int x, int y)
        {
            if (isLockResBuilding)
            {
                return resPoints.Contains(Node.GetID(x, y)) && CityMain.Instance.city.GetNodeState(x, y) != -1;
            }
            else
            {
                for (int i = x; i < x + typeCfg.size_x; i++)
                {
                    for (int j = y; j < y + typeCfg.size_y; j++)
                    {
                        if (CityMain.Instance.city.GetNodeState(i, j) != 0)
                            return false;
                    }
                }
                return true;
            }
        }

        public bool IsClickOnBuilding(Vector2 clickPos)
        {
            // The distance is measured to the anchor cell, not to the footprint centre. With the
            // anchor at (10,10), a click at (11.5,10) gives 1.5 and counts, while (12,10) gives 2
            // and does not.
            if (Vector2.Distance(new Vector2(pos_x, pos_y), clickPos) < 2)
                return true;
            else return false;
        }
        #endregion

        private void Clear()
        {
            HideResMask();
            go_move.SetActive(false);
            // A target is destroyed only for a new build. In move mode go_target is the real
            // building, which has already been reparented back, so it must survive.
            if (go_target != null && buildState == BuildState.BuildBuilding)
                GameObject.Destroy(go_target);
            go_target = null;
            typeCfg = null;
        }

        private void Refresh()
        {
            // Refresh runs after every session ends and after every server reply, so the map shows
            // the current city data whether or not the request succeeded.
            CityMain.Instance.RefreshBuildings();
            CityMain.Instance.buildingState.RefreshButtomProgress();
            if (moveBuilding != null) BuildingFilling.Instance.RefreshTopUIpos(moveBuilding.id);
        }
        #endregion

        #region 新建建筑消息通知
        private void SendAddBuilding()
        {
            if (typeCfg == null)
            {
                Debug.LogError("SendAddBuilding Error typeCfg is null!");
                return;
            }
            MsgGameClient.MsgBuildingCreateReq req = Msgs.GetMsg<MsgGameClient.MsgBuildingCreateReq>();
            // The request carries the type ID and the anchor cell and is serialised with protobuf
            // ToByteArray.
            req.Type = typeCfg.ID;
            req.Pos = new MsgGameClient.sPointInt();
            req.Pos.X = pos_x;
            req.Pos.Y = pos_y;
            _NetWork.Send((int)MsgGameClient.Protocol.NmGameBuildingCreateReq, req.ToByteArray());
        }

        private void Msg_NmGameBuildingCreateRes(NetArgs args)
        {
            // Only a failure is handled; on success this class does nothing more.
            if (args.errocode != 0)
            {
                Debug.LogError("创建建筑失败！");
                Refresh();
            }
        }
        #endregion

        #region 移动建筑
        public void EnterMoveBuilding(int buildingId)
        {
            moveBuilding = CityMain.Instance.GetBuilding(buildingId);
            // For an unknown ID the method returns before any state changes, so the current mode
            // stays as it was.
            if (moveBuilding == null) return;
            go_move.SetActive(true);
            buildState = BuildState.MoveBuilding;

            // The node grid is shown for the move session and hidden again in EndMoveBuilding.
            CityMain.Instance.city.ShowNodes();
            typeCfg = moveBuilding.typeCfg;
            // go_target points at the live building object; InitMoveTarget then moves it under the
            // floating UI.
            go_target = moveBuilding.gameObject;
            // The building's own cells are emptied before setup, so CanBuild does not reject its
            // current spot. The cells are filled again when Refresh rebuilds the buildings.
            moveBuilding.SetNodeStateEmpty();
            InitMoveTarget();
        }

        public void EndMoveBuilding(bool cancel)
        {
            CityMain.Instance.city.HideNodes();
            if (!cancel) SendMoveBuilding();
            // The building is moved back under the building root before Clear sets go_target to
            // null; because the state is still MoveBuilding, Clear does not destroy it.
            go_target.transform.SetParent(Building.parentTs);
            Clear();
            Refresh();
            buildState = BuildState.None;
        }

        public void SendMoveBuilding()
        {
            if (moveBuilding == null)
            {
                Debug.LogError("SendAddBuilding Error moveBuilding is null!");
                return;
            }
            // If the building was released on its original cell, no request is sent and the move
            // just ends.
            if (pos_x == moveBuilding.pos_x && pos_y == moveBuilding.pos_y)
            {
                return;
            }
            MsgGameClient.MsgBuildingMoveReq req = Msgs.GetMsg<MsgGameClient.MsgBuildingMoveReq>();
            req.Id = moveBuilding.id;
            req.Pos = new MsgGameClient.sPointInt();
            req.Pos.X = pos_x;
            req.Pos.Y = pos_y;
            _NetWork.Send((int)MsgGameClient.Protocol.NmGameBuildingMoveReq, req.ToByteArray());
        }

        private void Msg_NmGameBuildingMoveRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                // The building's new place came before this reply, so its bars follow it now.
                Refresh();
            }
            else
            {
                Debug.LogError("移动失败！");
                Refresh();
            }

        }
        #endregion
    }
}
