/*
 * Defines two world-space buttons built from prefabs. TopBubble shows an icon above a building,
 * placed from the building's tile and width, and its click acts according to the bubble type; each
 * instance registers itself in the static items dictionary under a sequential id. GuidanceClick is
 * one reusable button placed at a point that runs a callback at most once per show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix_Project {
    internal class TopBubble : Base {

        const string abName = "_main_cityprefab_worldui";
        const string assetName = "TopBubble";

        /// <summary>
        /// Must be set before the first TopBubble is created, since Init parents every new bubble
        /// under it.
        /// </summary>
        public static Transform parentTs { get; set; }

        public int id { get; private set; }

        public GameObject obj = null;
        public Image imageValue = null;
        public Button btnClick = null;

        TopBubbleData data = null;

        public TopBubble() {
            Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
        }

        void Init(GameObject go) {
            obj = go;
            go.transform.SetParent(parentTs);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            imageValue = go.transform.Find("content/_ImageValue").GetComponent<Image>();
            btnClick = go.transform.Find("content/BtnClick").GetComponent<Button>();
            btnClick.onClick.AddListener(BtnClick_OnClick);
            // The id is the dictionary size at creation, so ids run 0, 1, 2 while the dictionary
            // only grows; Add throws if that id is already a key.
            id = TopBubble.items.Count;
            go.name = assetName+ id.ToString();
            TopBubble.items.Add(id, this);
        }

        protected void BtnClick_OnClick() {
            if(data!=null) {
                // No data yet, or any other type, does nothing.
                if (data.type == eTopBubbleType.NeedRoad) {
                    Singleton<CityMain>.Instance.buildRoad.AutoBuildWithBuidling(data.bID);
                }else if(data.type == eTopBubbleType.NeedBuild) {
                    BaseViewModel<WorkersPanel>.Instance.ShowWithState(MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade, data.bID);
                }  else if(data.type == eTopBubbleType.YinLei) {
                    Singleton<YinLeiTaEffect>.Instance.Open(data.bID);
                }
            }
        }

        public void SetData(TopBubbleData _data) {
            data = _data;
            // The integer value of the type follows "building_bubble_0", so a value of 3 loads
            // building_bubble_03.
            imageValue.sprite = ResMgr.LoadSprite("_main_cityres_buildingstate", "building_bubble_0" + ((int)data.type).ToString());
            // data.bID must name a loaded building: GetBuilding returns null otherwise and its
            // fields are read below.
            Building building = Singleton<CityMain>.Instance.GetBuilding(data.bID);
            Vector3 pos = Entity.GetU3DPos(building.pos_x + building.typeCfg.size_x,building.pos_y);
            // Placed at the tile just past the building's width, raised 1.3 units per tile of
            // width (2.6 for size 2), on the state UI z layer.
            obj.transform.position = new Vector3(pos.x, pos.y + 1.3f * building.typeCfg.size_x, GameDefine.BuildingStateUI);
        }

        public void Enable(bool value) {
            obj.SetActive(value);
        }

        public static Dictionary<int, TopBubble> items = new Dictionary<int, TopBubble>();
    }

    /// <summary>
    /// One-shot world button. The callback runs at most once per Show and is cleared before it
    /// fires, so a callback that shows the button again keeps its new callback.
    /// </summary>
    class GuidanceClick : Base {

        public GameObject gameObject = null;
        Button btnClick = null;
        System.Action OnClick = null;

        public GuidanceClick() {
            gameObject = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "GuidanceClick", 3);
            btnClick = gameObject.transform.Find("ScaleContent/Content/BtnClick").GetComponent<Button>();
            btnClick.onClick.AddListener(BtnClick_OnClick);
            // Stays hidden until Show.
            gameObject.SetActive(false);
        }

        protected void BtnClick_OnClick() {
            System.Action click = OnClick;
            OnClick = null;
            gameObject.SetActive(false);
            if (click != null) {
                click();
            }
        }

        /// <summary>
        /// A second Show before a click replaces the pending callback; the button sits on the
        /// mask's z layer.
        /// </summary>
        public void Show(Vector2 pos, System.Action click, float scale = 1.0f) {
            gameObject.SetActive(true);
            gameObject.transform.position = new Vector3(pos.x, pos.y, GameDefine.BuildingMaskPosz);
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
            OnClick = click;
        }
    }
}
