/*
 * Shows a world-space ring of action buttons over a clicked building and sends a button press to
 * the panel for that action. ShowView checks the city state, then places and scales the menu from
 * the building position and the camera zoom. It fills the buttons from the building type's
 * comma-separated action list through Refresh, and it may pan the camera when the building sits
 * near a screen edge. Item wraps each button in a static table. Update runs every frame to animate
 * the background fill and the camera pan. A press goes through CityMain's buildingActions to
 * OnAcionClick, which runs DoBuildAction and then hides the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    class BuildingActions : Base
    {
        /// <summary>
        /// Root of the world UI created in Init. Update, ShowView, HideView's items and Destory all
        /// work under it, and it is null after Destory.
        /// </summary>
        public GameObject gameObect = null;

        /// <summary>
        /// Set by ShowView and read by Refresh, CheckAction, CheckMoveCamera and OnAcionClick, so a
        /// click acts on the building the menu was last opened for.
        /// </summary>
        Building curBuilding = null;
        /// <summary>
        /// The split action list from the last Refresh. HideView does nothing while it is null,
        /// that is, before the menu has ever been filled.
        /// </summary>
        string[] actions = null;

        /// <summary>
        /// Maps an action config ID to the panel that handles it for the given building. IDs other
        /// than 1, 2, 6, 7, 11 and 12 open nothing.
        /// </summary>
        public class DoBuildAction
        {
            BuildingActionCfg cfg;
            Building building;
            public void OnAction(BuildingActionCfg _cfg, Building _building)
            {
                cfg = _cfg;
                building = _building;
                // The ID has already been remapped by CheckAction. For example, action 6 on a
                // building that needs fixing arrives here as 11, so the fix panel opens instead of
                // the JisuRes panel.
                if (cfg.ID == 1) { OnDetail(); }
                else if (cfg.ID == 2) { OnLeveUp(); }
                else if (cfg.ID == 6) { JisuRes(); }
                else if (cfg.ID == 7) { TransportRes(); }
                else if (cfg.ID == 11) { FiexdBuilding(); }
                else if (cfg.ID == 12) { UseJiasuOnBuilding(); }
            }
            void OnDetail()
            {
                BaseViewModel<DetailPanel>.Instance.ShowWithBuilding(building);
            }
            void OnLeveUp()
            {
                BaseViewModel<LeverUpPanel>.Instance.ShowWithBuilding(building);
            }
            void TransportRes()
            {
                BaseViewModel<TransportPanel>.Instance.ShowWithBuilding(building);
            }
            void JisuRes()
            {
                BaseViewModel<ActionJisuPanel>.Instance.ShowWihtBuilding(building);
            }

            void FiexdBuilding()
            {
                BaseViewModel<ActionFixedPanel>.Instance.ShowWithBuilding(building);
            }

            void UseJiasuOnBuilding()
            {
                BaseViewModel<UseJiasuPanel>.Instance.ShowWithJiasuType(eActionJiasuType.Build, building);
            }
        }

        /// <summary>
        /// One action button. The static items table is keyed by creation order 0, 1, 2..., and
        /// Refresh and ShowGuide use that same number as the button's slot index.
        /// </summary>
        class Item
        {
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textName = null;
            public Button btnItem = null;
            public Image btnImage = null;
            public GameObject imgArrow = null;
            private int index = 0;
            public int actionId = 0;
            /// <summary>
            /// Shared by every Item instance. ShowGuide and HideView index it as items[0] to
            /// items[Count-1], which only works because keys are handed out consecutively from
            /// items.Count.
            /// </summary>
            public static Dictionary<int, Item> items = new Dictionary<int, Item>();


            BuildingActionCfg cfg = null;

            /// <summary>
            /// Arc layouts, one table per button count. Entry i of posCfg_n is slot i of n buttons,
            /// mirrored around x = 0 with the outer slots raised. For example, three buttons sit at
            /// x -1.3, 0 and 1.3, and the two ends are 0.35 higher.
            /// </summary>
            Vector3[] posCfg_6 = new Vector3[]
            {
                new Vector3(-2.75f  , 1.55f, 0f), new Vector3(-1.8f  , 0.65f, 0f), new Vector3(-0.65f  , 0.05f, 0f),
                new Vector3( 0.65f  , 0.05f, 0f), new Vector3( 1.8f  , 0.65f, 0f), new Vector3( 2.75f  , 1.55f, 0f)
            };
            Vector3[] posCfg_5 = new Vector3[]
            {
                new Vector3(-2.2f   , 1.3f , 0f), new Vector3(-1.3f  , 0.35f, 0f), new Vector3(0f  , 0f, 0f),
                new Vector3(1.3f    , 0.35f , 0f), new Vector3( 2.2f  , 1.3f, 0f)
            };
            Vector3[] posCfg_4 = new Vector3[]
            {
                new Vector3(-1.8f  , 0.65f, 0f), new Vector3(-0.65f  , 0.05f, 0f),
                new Vector3( 0.65f  , 0.05f, 0f), new Vector3( 1.8f  , 0.65f, 0f)
            };
            Vector3[] posCfg_3 = new Vector3[]
            {
                new Vector3(-1.3f  , 0.35f, 0f), new Vector3(0f  , 0f, 0f),
                new Vector3(1.3f  , 0.35f, 0f)
            };
            Vector3[] posCfg_2 = new Vector3[]
            {
                new Vector3(-0.65f  , 0.05f, 0f), new Vector3( 0.65f  , 0.05f, 0f)
            };
            Vector3[] posCfg_1 = new Vector3[]
            {
               new Vector3(0f , 0f, 0f)
            };

            public Item(GameObject go)
            {
                Init(go);
            }

            /// <summary>
            /// Resets the local transform and finds the label, button, image and arrow by child
            /// path. It then wires the click and registers the item, which starts hidden.
            /// </summary>
            private void Init(GameObject go)
            {
                obj = go;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                textName = go.transform.Find("BtnItem/_TextName").GetComponent<Text>();
                btnItem = go.transform.Find("BtnItem").GetComponent<Button>();
                btnImage = go.transform.Find("BtnItem").GetComponent<Image>();
                imgArrow = go.transform.Find("Arrow").gameObject;
                btnItem.onClick.AddListener(BtnItem_OnClick);
                // The id is taken from the current table size, so the items built in Init get 0 to
                // 5. Adding a key already in the table would throw.
                id = items.Count;
                go.name = "Item" + id;

                items.Add(id, this);
                obj.SetActive(false);

                ResMgr.PreloadBoundle("_main_cityres_ActionTexture");
            }
            protected void BtnItem_OnClick()
            {
                // Passes the cfg from this button's last Refresh back to the menu held by
                // CityMain. A click before any Refresh passes null.
                Singleton<CityMain>.Instance.buildingActions.OnAcionClick(cfg); ;
            }
            /// <summary>
            /// Assigns the button's action and slot. When index is not below count, it logs an
            /// error and keeps the old position, but the sprite, name and actionId are still
            /// updated.
            /// </summary>
            public void Refresh(BuildingActionCfg _cfg, int count, int _index)
            {
                cfg = _cfg;
                index = _index;
                if (index < count)
                    obj.transform.localPosition = GetLocalPos(count, index);
                else
                    Debug.LogError("位置和索引越界");
                btnImage.sprite = ResMgr.LoadSprite(cfg.abName, cfg.spriteName);
                textName.text = LocalizeMgr.GetStr(cfg.name);
                // ShowGuide reads actionId to decide which button gets the guide arrow.
                actionId = cfg.ID;
            }

            public void Show()
            {
                obj.SetActive(true);
            }
            public void Hide()
            {
                obj.SetActive(false);
            }

            /// <summary>
            /// A count outside 1 to 6 puts the button at the origin. Refresh keeps index below
            /// count, so the table lookup stays in range.
            /// </summary>
            private Vector3 GetLocalPos(int count, int index)
            {
                if (count == 1) return posCfg_1[index];
                if (count == 2) return posCfg_2[index];
                if (count == 3) return posCfg_3[index];
                if (count == 4) return posCfg_4[index];
                if (count == 5) return posCfg_5[index];
                if (count == 6) return posCfg_6[index];
                return Vector3.zero;
            }
        }

        #region 控制隐藏显示

        /// <summary>
        /// The open or closed state that Update animates toward. ShowView sets it and HideView
        /// clears it.
        /// </summary>
        private bool isShow = false;
        private float bgValueTarget = 1f;
        #endregion
        #region
        DoBuildAction doAction = null;

        #endregion

        #region UI控件
        public Text textName = null;
        private Image imgBg = null;
        public Image imageNameBg = null;

        public Transform title = null;

        #endregion

        /// <summary>
        /// Set by CheckMoveCamera, consumed frame by frame in Update, and cleared by HideView so a
        /// closing menu stops panning.
        /// </summary>
        public bool moveCamera = false;
        Vector3 movePos = Vector3.zero;
        public BuildingActions()
        {
            Init();
        }

        /// <summary>
        /// 初始化WorldGUI
        /// </summary>
        void Init()
        {
            // Created once and reused for every click.
            doAction = new DoBuildAction();
            gameObect = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "BuildingActions", 3);

            imgBg = gameObect.transform.Find("ImageBg").GetComponent<Image>();
            textName = gameObect.transform.Find("Title/_ImageNameBg/_TextName").GetComponent<Text>();
            imageNameBg = gameObect.transform.Find("Title/_ImageNameBg").GetComponent<Image>();

            title = imageNameBg.transform.parent;

            // The prefab holds buttons Item1 to Item6. Each constructor registers itself in
            // Item.items, which is how the rest of the class reaches them, so Refresh can fill at
            // most six actions.
            for (int i = 1; i <= 6; i++)
            {
                GameObject child = gameObect.transform.Find("Items/Item" + i).gameObject;
                Item item = new Item(child);
            }

            // Registers the per-frame Update. Destory removes it and must be called to stop
            // callbacks on a destroyed object.
            GameEnter.AddUpdate(Update);
        }

        void Destory()
        {
            Object.Destroy(gameObect);
            gameObect = null;

            GameEnter.RemoveUpdate(Update);
        }


        /// <summary>
        /// 帧更新
        /// </summary>
        /// <param name="deltaTime"></param>
        void Update(float deltaTime)
        {
            // The fill eases toward 1 at 10×deltaTime when opening and toward 0 at 15×deltaTime
            // when closing. At 60 fps, opening moves about 17% of the remaining gap each frame, so
            // 0 becomes about 0.17 and then about 0.31. It snaps to 1 past 0.95, and below 0.05 it
            // snaps to 0 and deactivates the whole root.
            bgValueTarget = isShow ? 1 : 0;
            float dTime = isShow ? deltaTime * 10 : deltaTime * 15;
            imgBg.fillAmount = Mathf.Lerp(imgBg.fillAmount, bgValueTarget, dTime);
            if (imgBg.fillAmount > 0.95 && isShow)
                imgBg.fillAmount = 1f;

            if (imgBg.fillAmount < 0.05f && !isShow)
            {
                imgBg.fillAmount = 0f;
                gameObect.SetActive(false);
            }

            if (moveCamera)
            {
                // Pans with a lerp factor of 10×deltaTime and stops once the camera is within 0.05
                // units of movePos.
                mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, movePos, deltaTime*10);
                if (Vector3.Distance(mainCamera.transform.position, movePos) < 0.05f)
                    moveCamera = false;
            }
        }

        /// <summary>
        /// 显示GUI
        /// </summary>
        public void ShowView(int bID)
        {
            // The menu opens only while the heat map is closed, the building panel is not shown
            // and no build mode is active. Otherwise the call does nothing.
            if (!Singleton<CityMain>.Instance.city.heatPic.IsOpen() 
                && !BaseViewModel<BuildingPanel>.Instance.IsShow
                && Singleton<GameMain>.Instance.buildState == BuildState.None)
            {
                // The instructions popup is hidden even when the building lookup or validity check
                // below then returns without opening the menu.
                Singleton<CityMain>.Instance.buildingInstructions.Hide();
                curBuilding = Singleton<CityMain>.Instance.GetBuilding(bID);

                if (curBuilding == null)
                {
                    Debug.LogError("Error: Building is not find! id = " + bID);
                  
                    return;
                }

                // Buildings that are not valid or are at level 0 get no menu.
                if (!curBuilding.IsValid || curBuilding.cfg.Level == 0) return;

                gameObect.SetActive(true);
                // Anchors at the building's pos_x plus its size_x cell, mapped to world space by
                // Entity.GetU3DPos. The z is 20 below BuildingStateUI so the menu sits on its own
                // depth.
                Vector3 pPos = Entity.GetU3DPos(curBuilding.pos_x + curBuilding.typeCfg.size_x, curBuilding.pos_y);
                gameObect.transform.position = pPos + new Vector3(0f, 0f, GameDefine.BuildingStateUI - 20);
                // Scale follows the orthographic size, so the menu keeps its on-screen size when
                // zooming. At size 14.2 the scale is 1, and at 28.4 it is 2.
                gameObect.transform.localScale = Vector3.one * (mainCamera.orthographicSize / 14.2f);
                // The title rises with building size and is divided by the zoom, because the
                // parent scale already grows with it. For example, size_x 2 at orthographic size
                // 14.2 gives y = 2×1.3 + 0.65 = 3.25.
                title.localPosition = new Vector3(0, curBuilding.typeCfg.size_x * 1.3f * 14.2f / mainCamera.orthographicSize + 0.65f, 0);
                textName.text = LocalizeMgr.GetStr(curBuilding.typeCfg.name);
                float scale = (LocalizeMgr.type == eLanguageType.Chinese) ? 30f : 15f;
                // The name background width is per character: 30 for Chinese and 15 otherwise,
                // plus 10. Four Chinese characters give 130×34.
                imageNameBg.rectTransform.sizeDelta = new Vector2(scale * textName.text.Length + 10, 34);
                // Restarts the fill from empty so Update plays the open animation again.
                imgBg.fillAmount = 0f;
                isShow = true;
                Refresh();
                CheckMoveCamera();

                ShowGuide(curBuilding.typeCfg.ID);
            }
        }

        /// <summary>
        /// If this building type is not GameMain's current guide target, it clears the guide target
        /// and task type and hides every arrow. Otherwise only the button with action 7 gets an
        /// arrow, and only while the task type is BuildingUnlocked.
        /// </summary>
        public void ShowGuide(int buildingTypeId)
        {
            if (buildingTypeId != Singleton<GameMain>.Instance.buildingTypeId)
            {
                Singleton<GameMain>.Instance.buildingTypeId = -1;
                Singleton<GameMain>.Instance.taskType = -1;
                for (int j = 0; j < Item.items.Count; j++)
                {
                    Item.items[j].imgArrow.SetActive(false);
                }
                return;
            }

            for (int i = 0; i < Item.items.Count; i++)
            {
                if (Singleton<GameMain>.Instance.taskType == (int)TaskConType.BuildingUnlocked && Item.items[i].actionId == 7)
                {
                    Item.items[i].imgArrow.SetActive(true);
                }
                else
                {
                    Item.items[i].imgArrow.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Projects the menu anchor to the screen. If it lies in the left or right fifth, the
        /// camera recentres horizontally on it. If it lies in the bottom sixth, the camera target
        /// drops by a tenth of the screen height. For example, on a 1920-wide screen an anchor at x
        /// = 300 (below 384) becomes the new centre x. On a 1080-high screen an anchor at y = 150
        /// (below 180) lowers the target by 108 pixels.
        /// </summary>
        void CheckMoveCamera()
        {
            moveCamera = false;
            Vector3 pPos = Entity.GetU3DPos(curBuilding.pos_x + curBuilding.typeCfg.size_x, curBuilding.pos_y);

            Vector3 sPos = mainCamera.WorldToScreenPoint(pPos); //世界坐标转屏幕坐标
            Vector3 camSPos = mainCamera.WorldToScreenPoint(mainCamera.transform.position);
            float x = camSPos.x;
            float y = camSPos.y;
            if ((sPos.x < Screen.width / 5) || (sPos.x > Screen.width * 4 / 5))
            {
                moveCamera = true;
                x = sPos.x;
            }
            if (sPos.y < Screen.height / 6)
            {
                moveCamera = true;
                y -= Screen.height / 10;
            }
            if (moveCamera)
            {
                movePos = mainCamera.ScreenToWorldPoint(new Vector3(x, y, 0f));//把屏幕坐标重新变为世界坐标
            }
            // The z is always forced to the main camera depth. When no move is needed, movePos is
            // left unused because moveCamera stays false.
            movePos = new Vector3(movePos.x, movePos.y, GameDefine.MainCameraPosz);
        }
        /// <summary>
        /// 隐藏GUI
        /// </summary>
        public void HideView(bool isShowAnim)
        {
            // Exits before the first Refresh, while actions is still null.
            if (actions == null) return;
            moveCamera = false;
            isShow = false;
            // Only the buttons used by the current action list are hidden. With the animation,
            // button i hides after 0.02 + 0.02×i seconds, so button 0 goes first.
            for (int i = actions.Length - 1; i >= 0; i--)
            {
                if (isShowAnim)
                    Invoke((o) =>
                    {
                        Item item = o as Item;
                        item.Hide();
                    }, 0.02f + 0.02f * i, Item.items[i]);
                else
                    Item.items[i].Hide();
            }
        }

        /// <summary>
        /// Hides every button, then rebuilds the list from the building type's actions. Each ID is
        /// remapped by CheckAction, assigned to slot i, and shown after 0.025 + 0.08×i seconds. For
        /// example, three actions appear at 0.025, 0.105 and 0.185 seconds.
        /// </summary>
        protected void Refresh()
        {
            foreach (Item item in Item.items.Values)
                item.Hide();

            actions = curBuilding.typeCfg.actions.Split(',');
            // Keeps this Refresh's array so the delayed show can compare by reference. A later
            // Refresh splits a new array, so the comparison fails.
            string[] shownActions = actions;

            for (int i = 0; i < actions.Length; i++)
            {
                int actionID = System.Convert.ToInt32(actions[i]);
                actionID = CheckAction(actionID);
                BuildingActionCfg cfg = Singleton<CfgManager>.Instance.GetData<BuildingActionCfg>(actionID);
                // The slot index is the position in the list, so the list may hold at most six
                // entries, one per button in Item.items.
                Item.items[i].Refresh(cfg, actions.Length, i);
                Invoke((o) =>
                {
                    // A menu hidden or refreshed for another building in the meantime keeps its
                    // buttons hidden.
                    Item item = o as Item;
                    if (isShow && actions == shownActions) item.Show();
                }, 0.025f + 0.08f * i, Item.items[i]);
            }
        }

        /// <summary>
        /// Swaps in a substitute action when the building's state calls for one. The needs-fixing
        /// check comes first: action 6 becomes 11 when isNeedFixed is set, and action 2 becomes 12
        /// when isLevelUp is set.
        /// </summary>
        int CheckAction(int action)
        {
            if (curBuilding.isNeedFixed && action == 6)
                return 11;

            else if (curBuilding.isLevelUp && action == 2)
                return 12;
            else
                return action;
        }

        /// <summary>
        /// Opens the action's panel for the current building, then hides the menu at once without
        /// the staggered animation.
        /// </summary>
        public void OnAcionClick(BuildingActionCfg cfg)
        {
            doAction.OnAction(cfg, curBuilding);
            HideView(false);
        }
    }
}
