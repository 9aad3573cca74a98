/*
 * Shows a world-space prompt whose button runs a stored callback once and then hides the prompt.
 * Show positions it and stores the callback. ShowWithBuilding centres it on a building and moves
 * the building mask to that point. It then shows the prompt with a callback that opens that
 * building's action view and a 5-second auto-hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    class BuildingInstructions : Base
    {
        public GameObject gameObject = null;
        private Button btnClick = null;
        private Action OnClick = null;
        /// <summary>
        /// Counts Show calls so that a delayed hide can tell whether it is still the latest.
        /// </summary>
        private int showCount = 0;
        public BuildingInstructions()
        {
            gameObject = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "BuildingInstructions", 3);
            btnClick = gameObject.transform.Find("MoveContent/Content/BtnClick").GetComponent<Button>();
            btnClick.onClick.AddListener(BtnClick_OnClick);
        }
        protected void BtnClick_OnClick()
        {
            // The callback is dropped after it runs, so a further click only hides the prompt.
            if (OnClick != null)
            {
                OnClick();
                OnClick = null;
            }
            gameObject.SetActive(false);
        }
        public void Show(Vector2 pos, Action click, float autoHideTime = 0)
        {
            gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(pos.x, pos.y, GameDefine.BuildingStateUI -2);
            OnClick = click;
            // A time of 0 or less keeps the prompt until it is clicked or hidden. A later Show
            // outlives the timer of an earlier one.
            int shown = ++showCount;
            if (autoHideTime > 0)
                Invoke(() =>
                {
                    if (shown == showCount) Hide();
                }, autoHideTime);
        }
        public void ShowWithBuilding(Building building)
        {
            if (building != null)
            {
                // Converting the size first makes the halving use float division. For example,
                // pos_x 10 with size_x 3 gives 11.5 rather than 11.
                float x = building.pos_x + Convert.ToSingle(building.typeCfg.size_x) / 2;
                float y = building.pos_y + Convert.ToSingle(building.typeCfg.size_y) / 2;
                Vector3 pos = Entity.GetU3DPos(x, y);             
                Singleton<CityMain>.Instance.showBuildingMask.HideWithNewPostion(new Vector3(pos.x, pos.y, GameDefine.MainCameraPosz));
                // The prompt is lowered by 1.6 for size-1 buildings and by 0.8 for size-2
                // buildings. Other sizes keep the centre position.
                if (building.typeCfg.size_x == 1)
                    pos.y = pos.y - 1.6f;
                if(building.typeCfg.size_x == 2)
                    pos.y = pos.y - 0.8f;

                Show(new Vector2(pos.x, pos.y), () =>
                {
                    Hide();
                    Singleton<CityMain>.Instance.buildingActions.ShowView(building.id);
                }, 5);
            }
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
