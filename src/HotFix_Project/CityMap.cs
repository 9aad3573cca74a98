/*
 * Runs the city map's per-frame input through Update, which is registered with GameEnter. Each
 * frame it turns the pointer into world and logic positions, applies zoom, then uses the shared
 * buildState to choose road drawing, placement dragging or long-press handling of existing
 * buildings, and finally pans the camera. isBuilding marks a drag as belonging to building work.
 * While it is set, drag panning stops and the camera scrolls when the pointer is near a screen
 * edge. A long press over a building calls BuildBuilding.EnterMoveBuilding, whose setup calls back
 * into OnBuildingDragStart so the drag continues at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameWork;

namespace HotFix_Project
{
#region Map
    /// <summary>
    /// 城市地图
    /// </summary>
    public class CityMap : Entity
    {
        private GameObject map;
        public List<SpriteRenderer> objList = new List<SpriteRenderer>();

        private Vector2 prevMousePos = Vector2.zero;
        /// <summary>
        /// Pan velocity in world units per second, taken from the latest drag and decayed after
        /// release; Move does nothing while it is zero.
        /// </summary>
        private Vector3 Speed = Vector3.zero;
        private Vector3 offSet = Vector3.zero;
        private Vector3 startMousePosition = Vector3.zero;
        /// <summary>
        /// Scales the applied movement to 90% of the measured velocity.
        /// </summary>
        private float speedPram = 0.9f;
        /// <summary>
        /// Per-second decay factor: with 0.2, speed falls to 20% after one second without a press.
        /// </summary>
        public float decelerationRate = 0.2f;

        //缩放
        public static float sacleCameraSize = 14.2f;
        /// <summary>
        /// scaleSpeed and scaleLerpMode apply only in PlayStroy; scaleSpeed drops to 0 when the
        /// target is reached, and after that the size is applied directly.
        /// </summary>
        public static float scaleSpeed = 0.5f;
        public static LerpMode scaleLerpMode = LerpMode.Decelerate;
        private Vector3 oldPosition1;
        private Vector3 oldPosition2;
        //建筑移动
        private bool isBuilding = false;
        //镜头移动
        public static bool lockCamera = false;
        /// <summary>
        /// Edge scrolling moves the camera 2 units, at most once every 0.3 seconds.
        /// </summary>
        private float moveDis = 2;
        private float moveTempTime = 0f;
        //长按移动
        private Transform longClickTip = null;
        /// <summary>
        /// Node state under the initial press; a long press counts only while the pointer stays
        /// over the same value.
        /// </summary>
        private int clickbID = 0;
        private float tempTime = 0f;
        private bool startMove = false;
        private Vector3 worldPos;
        private Vector2 logicPos;
        /// <summary>
        /// Sampled only on press, so a gesture that started on UI is ignored by the map for its
        /// whole length.
        /// </summary>
        private bool clickOnUI = false;
        /// <summary>
        /// Set while two fingers touch and cleared only when none remain, so lifting one finger of
        /// a pinch doesn't start a pan.
        /// </summary>
        private bool isMobileScale = false;//是否放大

        public CityMap()
        {
            Init();
        }

        private void Init()
        {
            map = GameObject.Instantiate(ResMgr.LoadPrefab("_main_cityprefab_other", "map"));
            GameEnter.AddUpdate(Update);

            objList.AddRange(map.transform.Find("obj").GetComponentsInChildren<SpriteRenderer>());

            longClickTip = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "LongClick", 1).transform.Find("Image");
            // The tip's parent is switched on once; after that, only the Image child is shown and
            // hidden.
            longClickTip.parent.gameObject.SetActive(true);
        }

        public void Move(Vector3 speed)
        {
            // Checks the Speed field rather than the argument; the one call passes Speed, so both
            // are the same.
            if (Vector3.Magnitude(Speed) == 0) { return; }
            // The camera moves opposite the drag so the map stays under the finger. For example,
            // 0.5 units in a 0.02 s frame gives speed 25, and mov = 25 × 0.02 × 0.9 = 0.45.
            Vector3 mov = speed * Time.deltaTime * speedPram;

            Vector3 ltp = mainCamera.transform.localPosition;
            Vector3 newCamerPos = new Vector3(ltp.x - mov.x, ltp.y - mov.y, GameDefine.MainCameraPosz);
            // In placement or move mode the floating building is shifted by the same amount, so it
            // keeps its screen position.
            if (GameMain.Instance.buildState == BuildState.BuildBuilding || GameMain.Instance.buildState == BuildState.MoveBuilding)
                CityMain.Instance.buildBuilding.OnCameraMove(mov);
            SetCameraPos(newCamerPos);
        }

        /// <summary>
        /// These bounds match the clamp in BuildBuilding.OnCameraMove, so the camera and the
        /// floating building stop at the same edges.
        /// </summary>
        private void SetCameraPos(Vector3 camPos)
        {
            if (camPos.x > 126)
                camPos.x = 126;
            if (camPos.x < 0)
                camPos.x = 0;
            if (camPos.y > 42)
                camPos.y = 42;
            if (camPos.y < -34)
                camPos.y = -34;
            mainCamera.transform.localPosition = camPos;
        }

        private void Update(float deltaTime)
        {
            //获得当前鼠标按下状态
            if (Input.GetMouseButtonDown(0))
            {
                clickOnUI = Util.ClickOnUI();
            }
            //放大状态，双指离开  
            if (isMobileScale && Input.touchCount == 0)
            {
                isMobileScale = false;
            }

            // Computed every frame, even with no input, because the handlers below read these
            // positions.
            worldPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            logicPos = GetLogicPos(worldPos);
            // Zoom is paused while ShowBuildingMask is playing or shown.
            if (!ShowBuildingMask.playAnim && !ShowBuildingMask.isShow)
                UpdateScale();

            if (Input.touchCount >= 2)
            {
                isMobileScale = true;
            }
            // During a pinch the velocity is zeroed and no map or build handler runs.
            if (isMobileScale)
            {
                Speed = Vector3.zero;
            }
            else
            {
                if (GameMain.Instance.buildState == BuildState.BuildRoad || GameMain.Instance.buildState == BuildState.RemoveRoad)
                    UpdateBuildRoad();
                else if (GameMain.Instance.buildState == BuildState.BuildBuilding || GameMain.Instance.buildState == BuildState.MoveBuilding)
                    UpdateBuildBuilding();
                else
                    UpdateBuildingMove(deltaTime);

                // Panning is skipped while a building drag is active, while lockCamera is set, or
                // while buildingActions.moveCamera is set.
                if (!isBuilding && !lockCamera && !CityMain.Instance.buildingActions.moveCamera) UpdateCameraMove();
                if (isBuilding) CameraMoveOnBuild(deltaTime);
            }
        }

        /// <summary>
        /// Scrolling triggers in the outer twelfths of the width and the outer sixths of the
        /// height; with integer division on a 1920-wide screen, the left zone is under 160 pixels.
        /// </summary>
        private void CameraMoveOnBuild(float deltaTime)
        {
            Vector2 screenPos = Input.mousePosition;
            Vector3 ltp = mainCamera.transform.localPosition;
            if (moveTempTime > 0.3f)
            {
                if (screenPos.x < Screen.width / 12) SetCameraPos(new Vector3(ltp.x - moveDis, ltp.y, ltp.z));
                if (screenPos.x > Screen.width * 11 / 12) SetCameraPos(new Vector3(ltp.x + moveDis, ltp.y, ltp.z));
                if (screenPos.y < Screen.height / 6) SetCameraPos(new Vector3(ltp.x, ltp.y - moveDis, ltp.z));
                if (screenPos.y > Screen.height * 5 / 6) SetCameraPos(new Vector3(ltp.x, ltp.y + moveDis, ltp.z));
                moveTempTime = 0f;
            }
            moveTempTime += deltaTime;
        }

        private void UpdateCameraMove()
        {
            if (clickOnUI) return;
            //获得当前鼠标按下状态
            if (Input.GetMouseButtonDown(0))
            {
                prevMousePos = Input.mousePosition;
                startMousePosition = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))//按下状态
            {
                Vector3 mousePos = Input.mousePosition;
                Vector3 curMousePos = mainCamera.ScreenToWorldPoint(mousePos);
                Vector3 prevMousePosWorld = mainCamera.ScreenToWorldPoint(prevMousePos);
                offSet = curMousePos - prevMousePosWorld;
                prevMousePos = mousePos;
                // Turns this frame's world offset into a velocity, so the pan keeps going after
                // release.
                Speed = offSet / Time.deltaTime;
            }
            else
            {
                Speed *= Mathf.Pow(decelerationRate, Time.deltaTime);  //注（此用法比较有创意）：当从放开鼠标一瞬间开始，Speed会不断减小，接近临界值，当鼠标再度按下后，本次的Speed值立刻恢复
                // Below 1 unit per second the velocity snaps to zero so the pan ends.
                if (Mathf.Abs(Vector3.Magnitude(Speed)) < 1.0f)
                {
                    Speed = Vector3.zero;
                }
            }
            Move(Speed);
        }

        private void UpdateBuildingMove(float deltaTime)//建筑点击
        {
            // The tip keeps turning at 120 degrees per second, even while hidden.
            longClickTip.Rotate(new Vector3(0, 0, 1), -120 * deltaTime);
            if (Input.GetMouseButtonDown(0))
            {
                if (!clickOnUI)
                {
                    clickbID = CityMain.Instance.city.GetNodeState((int)logicPos.x, (int)logicPos.y);
                    // Node states above 1 are treated as building IDs and passed on as such.
                    if (clickbID > 1) startMove = true;// 长按移动建筑
                }

                if (CityMain.Instance.buildingActions.gameObect.activeSelf && !clickOnUI) CityMain.Instance.buildingActions.HideView(true);//隐藏建筑操作列表
            }

            int bid = CityMain.Instance.city.GetNodeState((int)logicPos.x, (int)logicPos.y);

            if (bid > 1 && clickbID == bid && startMove)
            {
                tempTime += Time.deltaTime;
                // The tip appears after 0.3 seconds. After 1.1 seconds a move starts, but only for
                // states below NodeState_Res, so resource nodes show the tip and never move.
                if (tempTime > 0.3f)
                {
                    longClickTip.gameObject.SetActive(true);
                }
                if (tempTime > 1.1f && bid > 1 && bid < GameDefine.NodeState_Res)
                {
                    longClickTip.gameObject.SetActive(false);
                    tempTime = 0f;
                    isBuilding = true;
                    // This switches buildState to MoveBuilding, so from the next frame the drag
                    // goes to UpdateBuildBuilding.
                    CityMain.Instance.buildBuilding.EnterMoveBuilding(bid);
                }
                longClickTip.position = new Vector3(worldPos.x, worldPos.y, -300f);
            }
            else
            {
                // Leaving the pressed building, or not having one, resets the timer, so the long
                // press must start again.
                startMove = false;
                isBuilding = false;
                longClickTip.gameObject.SetActive(false);
                tempTime = 0f;
            }

            if (Input.GetMouseButtonUp(0))
            {
                longClickTip.gameObject.SetActive(false);
                tempTime = 0f;
                isBuilding = false;
                startMove = false;
                // A plain release over any state from 1 up to below NodeState_Res opens the action
                // list, unless the press began on UI or a story is playing.
                if (bid > 0 && bid < GameDefine.NodeState_Res && !clickOnUI
                    && !(GameMain.Instance.gameState == GameState.PlayStroy))//显示建筑操作列表
                {
                    CityMain.Instance.buildingActions.ShowView(bid);
                }
            }
        }

        private void UpdateBuildBuilding()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A press away from the anchor leaves isBuilding false, so the same drag pans the
                // camera instead of moving the building.
                isBuilding = CityMain.Instance.buildBuilding.IsClickOnBuilding(logicPos);
            }
            if (Input.GetMouseButton(0) && isBuilding)
            {
                CityMain.Instance.buildBuilding.OnBuildingMove((int)logicPos.x, (int)logicPos.y);
            }
            if (Input.GetMouseButtonUp(0))
            {
                isBuilding = false;
            }
        }

        /// <summary>
        /// Called during move and build setup, so the target jumps to the cell under the pointer
        /// and the drag is already running.
        /// </summary>
        public void OnBuildingDragStart()
        {
            //进入建造建筑模式 并且拖动建筑
            isBuilding = true;
            worldPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            logicPos = GetLogicPos(worldPos);
            CityMain.Instance.buildBuilding.OnBuildingMove((int)logicPos.x, (int)logicPos.y);
        }

        private void UpdateBuildRoad()
        {
            if (Input.GetMouseButtonDown(0))
            {
                isBuilding = false;

                // Drawing a road starts only on an empty node that buildRoad accepts; removing
                // starts only on a road node.
                if (GameMain.Instance.buildState == BuildState.BuildRoad)
                {
                    if (CityMain.Instance.city.GetNodeState((int)logicPos.x, (int)logicPos.y) == 0)
                    {
                        if (CityMain.Instance.buildRoad.IsClickOnPoint((int)logicPos.x, (int)logicPos.y))
                            isBuilding = true;
                    }
                }
                if (GameMain.Instance.buildState == BuildState.RemoveRoad)
                {
                    if (CityMain.Instance.city.GetNodeState((int)logicPos.x, (int)logicPos.y) == GameDefine.NodeState_Road)
                    {
                        isBuilding = true;
                    }
                }
            }
            // clickOnUI is checked here rather than at press, so a press on UI never feeds road
            // cells.
            if (Input.GetMouseButton(0) && isBuilding && !clickOnUI)
            {
                CityMain.Instance.buildRoad.AddMovePos((int)logicPos.x, (int)logicPos.y);
            }
            if (Input.GetMouseButtonUp(0))
            {
                isBuilding = false;
            }
        }

        /// <summary>
        /// Pinching or scrolling changes the target by 0.2 per frame or tick, and a smaller size
        /// zooms in. How the target is applied depends on the game state.
        /// </summary>
        private void UpdateScale()
        {
            if (lockCamera == false)
            {
                if (Application.isMobilePlatform)
                {
                    if (Input.touchCount >= 2)
                    {
                        //记录老触摸点
                        if (Input.touches[0].phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
                        {
                            oldPosition1 = Input.GetTouch(0).position;
                            oldPosition2 = Input.GetTouch(1).position;
                        }
                        //判断状态
                        if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                        {
                            Vector2 tempPosition1 = Input.GetTouch(0).position;
                            Vector2 tempPosition2 = Input.GetTouch(1).position;

                            if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))    //放大
                            {
                                sacleCameraSize -= 0.2f;
                            }
                            else   //缩小
                            {
                                sacleCameraSize += 0.2f;
                            }
                            //记录新的触摸点
                            oldPosition1 = tempPosition1;
                            oldPosition2 = tempPosition2;
                        }
                    }
                }
                else
                {
                    //向上为负，向下为正
                    if (Input.GetAxis("Mouse ScrollWheel") > 0f)
                    {
                        sacleCameraSize -= 0.2f;
                    }
                    if (Input.GetAxis("Mouse ScrollWheel") < 0f)
                    {
                        sacleCameraSize += 0.2f;
                    }
                }
            }
            if (GameMain.Instance.gameState == GameState.PlayStroy)
            {
                // In PlayStroy the size moves toward the target at scaleSpeed. For example, from
                // 10 toward 12 at speed 0.5 with 0.02 s frames it steps 0.01 per frame, stopping
                // once the gap is less than one step.
                sacleCameraSize = Mathf.Clamp(sacleCameraSize, 0.1f, 20f);
                if (scaleSpeed > 0)
                {
                    if (scaleLerpMode == LerpMode.Linear)
                        mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, sacleCameraSize, Time.deltaTime * scaleSpeed);
                    else
                    {
                        int r = sacleCameraSize > mainCamera.orthographicSize ? 1 : -1;
                        mainCamera.orthographicSize += r * Time.deltaTime * scaleSpeed;
                    }
                    if (Mathf.Abs(sacleCameraSize - mainCamera.orthographicSize) < Time.deltaTime * scaleSpeed)
                    {
                        scaleSpeed = 0;
                    }
                }
                else mainCamera.orthographicSize = sacleCameraSize;
            }
            else if (GameMain.Instance.gameState == GameState.PlayYinLeiEffect)
            {
                // This state eases toward the target at rate 3 and does not clamp it.
                mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, sacleCameraSize, Time.deltaTime * 3);
            }
            else
            {
                // In any other state the size is clamped to 6–14.2 and applied at once.
                sacleCameraSize = Mathf.Clamp(sacleCameraSize, 6f, 14.2f);
                mainCamera.orthographicSize = sacleCameraSize;
            }

        }

        bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
        {
            //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
            float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
            float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
            // Equal distances count as shrinking, so a pinch that doesn't spread the fingers zooms
            // out by 0.2.
            if (leng1 < leng2)    //放大手势
            {
                return true;
            }
            else      //缩小手势
            {
                return false;
            }
        }


    }
#endregion


}
