/*
 * Zooms the main camera onto a building or an unlock node behind a world-space mask, then restores
 * the view. Show saves the camera position and size and sets targets for camera position,
 * orthographic size and mask scale; Update eases all three toward them until each is within 0.01.
 * Hide points the targets back at the saved view, animated or snapped, hides the mask and
 * re-enables the menus when nothing else needs them hidden. isShow and playAnim are static, shared
 * by every instance.
 */
using UnityEngine;

namespace HotFix_Project {

    class ShowBuildingMask : Base {

        public static bool isShow = false;
        public static bool playAnim = false;

        GameObject buildingMask = null;
        GameObject Image = null;

        Building building = null;

        Vector3 cameraOldPos;
        float cameraOldSize;

        Vector3 targetCameraPos;
        float targetCameraSize;

        Vector3 targetScale;
        /// <summary>
        /// Easing factor: 8 while showing, 20 while hiding, 5 after HideWithNewPostion.
        /// </summary>
        float animSpeed = 10.0f;

        public ShowBuildingMask() {
            buildingMask = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "ShowBuildingMask", 3);
            Image = buildingMask.transform.Find("Image").gameObject;
            GameEnter.AddUpdate(Update);
        }

        public void ShowWihtUnLockNode(Vector3 nodePos) {
            // A repeated show is ignored, so the saved view stays the one from before the first
            // show.
            if (isShow) return;
            OnShow();

            if(!BaseViewModel<BuildingPanel>.Instance.IsShow) 
                BaseViewModel<CityMainPanel>.Instance.EnableMenus(false);

            targetCameraPos = nodePos + new Vector3(0, -3, GameDefine.MainCameraPosz);
            buildingMask.transform.position = nodePos + new Vector3(-0.6f, -1.1f, GameDefine.BuildingMaskPosz);
            targetScale = new Vector3(1.1f, 1.1f, 1.1f);
            targetCameraSize = 10f;
            Image.SetActive(false);
        }

        public void Show(Building _building) {
            if (isShow) return;
            OnShow();

            BaseViewModel<CityMainPanel>.Instance.EnableMenus(false);

            building = _building;
            // Moves the building along z by BuildingMaskPosz - 1; Hide subtracts that amount only
            // while z is below BuildingMaskPosz.
            building.gameObject.transform.position += new Vector3(0, 0, GameDefine.BuildingMaskPosz - 1);
            
            Vector3 buildingPos = new Vector3(building.Posotion.x, building.Posotion.y, 0) + Entity.GetU3DPos(building.typeCfg.size_x,0);
            GetTargetWithSize(buildingPos);
            Image.SetActive(true);
        }

        void OnShow() {
            playAnim = true;
            isShow = true;
            animSpeed = 8f;

            cameraOldPos = mainCamera.transform.position;
            cameraOldSize = mainCamera.orthographicSize;

            // Starts the mask at scale 2 so it shrinks toward the target while the camera moves.
            buildingMask.transform.localScale = new Vector3(2f, 2f, 2f);
            buildingMask.SetActive(true);
        }

        void GetTargetWithSize(Vector3 buildingPos) {
            // Sizes 3 and 2 have their own values and any other size_x takes the last branch;
            // wider buildings get a larger mask scale and camera size, 0.93 and 11 for size 3.
            if (building.typeCfg.size_x == 3) {
                targetCameraPos = buildingPos + new Vector3(-1.5f, -0.5f, GameDefine.MainCameraPosz);
                buildingMask.transform.position = buildingPos + new Vector3(-1.1f, 1.5f, GameDefine.BuildingMaskPosz);
                targetScale = new Vector3(0.93f, 0.93f, 0.93f);
                targetCameraSize = 11f;
            } else if (building.typeCfg.size_x == 2) {
                targetCameraPos = buildingPos + new Vector3(-1.5f, -0.5f, GameDefine.MainCameraPosz);
                buildingMask.transform.position = buildingPos + new Vector3(-1.3f, 0.9f, GameDefine.BuildingMaskPosz);
                targetScale = new Vector3(0.68f, 0.68f, 0.68f);
                targetCameraSize = 8f;
            } else {
                targetCameraPos = buildingPos + new Vector3(-1.3f, -0.5f, GameDefine.MainCameraPosz);
                buildingMask.transform.position = buildingPos + new Vector3(-1.2f, 0.4f, GameDefine.BuildingMaskPosz);
                targetScale = new Vector3(0.42f, 0.42f, 0.42f);
                targetCameraSize = 5f;
            }
        }

        public void HideWithUnLockNode(bool isPlayMove) {
            if (!isShow) return;
            // Animated: the camera stays locked while easing back and Update unlocks it on
            // arrival. Otherwise the view snaps back and nothing animates.
            if (isPlayMove) {
                playAnim = true;
                isShow = false;
                CityMap.lockCamera = true;
                targetCameraPos = cameraOldPos;
                targetCameraSize = cameraOldSize;
            } else {
                playAnim = false;
                isShow = false;
                CityMap.lockCamera = false;
                mainCamera.transform.position = cameraOldPos;
                mainCamera.orthographicSize = cameraOldSize;
            }

            animSpeed = 20;

            if (!CityMain.Instance.city.heatPic.IsOpen()
                && Singleton<GameMain>.Instance.buildState == BuildState.None
                && !BaseViewModel<BuildingPanel>.Instance.IsShow) {
                BaseViewModel<CityMainPanel>.Instance.EnableMenus(true);
            }
            // The mask hides at once, even while the camera is still moving back.
            buildingMask.SetActive(false);
        }

        public void Hide(bool isPlayMove) {
            if (!isShow) return;
            if (building.gameObject.transform.position.z < GameDefine.BuildingMaskPosz)
                building.gameObject.transform.position -= new Vector3(0, 0, GameDefine.BuildingMaskPosz - 1);
            HideWithUnLockNode(isPlayMove);
        }

        public void HideWithNewPostion(Vector3 newCameraPos) {
            cameraOldPos = newCameraPos;
            Hide(true);
            // Set after Hide so it overrides Hide's 20, making the move to the new position
            // slower.
            animSpeed = 5;
        }

        void Update(float deltaTime) {
            if (!playAnim) return;

            // Each frame closes deltaTime * animSpeed of the remaining gap, about 13% at deltaTime
            // 0.016 and speed 8, so values only approach the target; the check below snaps them.
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetCameraPos, deltaTime * animSpeed);
            mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, targetCameraSize, deltaTime * animSpeed);

            buildingMask.transform.localScale = Vector3.Lerp(buildingMask.transform.localScale, targetScale, deltaTime * animSpeed);

            // Snaps all three values, stops the animation and releases the lock set by an animated
            // hide.
            if (Vector3.Distance(mainCamera.transform.position, targetCameraPos) < 0.01f
                && Vector3.Distance(buildingMask.transform.localScale, targetScale) < 0.01f
                && Mathf.Abs(mainCamera.orthographicSize - targetCameraSize) < 0.01f) {
                mainCamera.transform.position = targetCameraPos;
                mainCamera.orthographicSize = targetCameraSize;
                buildingMask.transform.localScale = targetScale;
                playAnim = false;
                CityMap.lockCamera = false;
            }
        }
    }
}
