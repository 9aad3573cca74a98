/*
 * Draws a timed progress bar under a building, filled from begTime to endTime against
 * STime.GetTimeNow. Each instance instantiates the prefab under the static parentTs, which must be
 * set first, and adds itself to the static items list. SetData binds the data and places the bar
 * at the building. Enable(true) shows it with a horizontal scale-in. Update, which this class does
 * not register itself, advances the fill and countdown. At endTime it triggers the building's
 * effect and calls Enable(false), which clears the data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// begTime and endTime are in the same units as STime.GetTimeNow, and endTime must be later
    /// than begTime for the fill ratio.
    /// </summary>
    public class ButtomProgressData
    {
        public int bID;
        public int begTime;
        public int endTime;
        public eButtomProcssType type = eButtomProcssType.None;
    }

    class ButtomProgress : Base
    {
        const string abName = "_main_cityprefab_worldui";
        const string assetName = "ButtomProgress";

        public static Transform parentTs { get; set; }
        public int id { get; private set; }
        public GameObject obj = null;
        public Text textTime = null;
        public Image imageIcon = null;
        public Image progressValue = null;
        private ButtomProgressData data = null;
        public static List<ButtomProgress> items = new List<ButtomProgress>();

        /// <summary>
        /// Animation state: target is the x scale to ease toward, and palyAinm stays true until
        /// that animation settles.
        /// </summary>
        private bool enable = false;
        private float target = 1;
        private bool palyAinm = false;
        private Building building;

        public ButtomProgress()
        {
            Init(Object.Instantiate<GameObject>(ResMgr.LoadPrefab(abName, assetName)));
        }
        void Init(GameObject go)
        {
            obj = go;
            go.transform.SetParent(parentTs);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            textTime = go.transform.Find("_TextTime").GetComponent<Text>();
            imageIcon = go.transform.Find("_ImageIcon").GetComponent<Image>();
            progressValue = go.transform.Find("ProgressBg/_ProgressValue").GetComponent<Image>();
            id = items.Count;
            go.name = assetName + id;

            items.Add(this);
        }

        /// <summary>
        /// Must run before Enable, which reads data.type. The building looked up by bID has to
        /// exist, since its position is used right away.
        /// </summary>
        public void SetData(ButtomProgressData _data)
        {
            data = _data;

            Debug.Log("ButtomProgressData:" + data.endTime + "," + STime.GetTimeNow());
            // The icon name appends the enum's integer value. For example, a type with value 2
            // loads "work_icon_02".
            imageIcon.sprite = ResMgr.LoadSprite("_main_cityres_buildingstate", "work_icon_0" + (int)data.type);
            progressValue.fillAmount = 0;
            textTime.text = "";
            building = Singleton<CityMain>.Instance.GetBuilding(data.bID);
            Vector3 pos = Entity.GetU3DPos(building.pos_x + building.typeCfg.size_x, building.pos_y);
            obj.transform.position = new Vector3(pos.x, pos.y, GameDefine.BuildingStateUI);
        }

        public ButtomProgressData GetData()
        {
            return data;
        }

        /// <summary>
        /// Calling it with the current state does nothing. Enabling starts the x scale at 0, easing
        /// to 1. Disabling deactivates the bar, hides the time text and drops the data, so a new
        /// SetData is needed before reuse.
        /// </summary>
        public void Enable(bool value)
        {
            if (enable == value) return;
            palyAinm = true;
            enable = value;
            target = enable ? 1 : 0;
            obj.transform.localScale = enable ? new Vector3(0, 1, 1) : new Vector3(1, 1, 1);
            obj.SetActive(value);
            if (data.type == eButtomProcssType.LevelUp)
            {
                // For level-up jobs, the building's level-up flag follows the bar's visibility.
                building.SetLevelUp(value);
            }

            if (value == false)
                textTime.gameObject.SetActive(false);

            if (enable == false)
            {
                if (data.type == eButtomProcssType.YinLeiTa)
                    Singleton<CityMain>.Instance.buildingState.RefreshTopBubble();
                data = null;
            }
        }

        public void Update(float deltaTime)
        {

            if (!obj.activeSelf || data == null) return;

            // Dividing by a float gives a fractional fill. For example, begTime 100, endTime 160
            // and now 130 give 30 / 60 = 0.5.
            progressValue.fillAmount = ((STime.GetTimeNow() - data.begTime)) / System.Convert.ToSingle(data.endTime - data.begTime);
            textTime.text = Funcs.ToStrTime(data.endTime - STime.GetTimeNow());

            // The countdown text is repositioned every frame at a fixed offset from the bar and
            // kept at 0.01 scale.
            textTime.transform.position = new Vector3(obj.transform.position.x + 0.3f, obj.transform.position.y + 0.13f, GameDefine.BuildingStateUI);
            textTime.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

            // At or past the end time, the effect runs once: Enable(false) clears data, so the
            // early return stops later frames.
            if (STime.GetTimeNow() >= data.endTime)
            {
                if (data.type == eButtomProcssType.LevelUp)
                    building.PlayLeveupEffect();

                if (data.type == eButtomProcssType.YinLeiTa)
                    building.RefreshYinLeiState(0);
                Enable(false);
            }

            if (palyAinm)
            {
                float value = obj.transform.localScale.x;
                value = Mathf.Lerp(value, target, 5 * deltaTime);
                obj.transform.localScale = new Vector3(value, 1, 1);
                // The scale-in snaps to full width past 0.95 and only then shows the countdown
                // text.
                if (enable == true && value > 0.95f)
                {
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    palyAinm = false;
                    textTime.gameObject.SetActive(true);
                }
                else if (enable == false && value < 0.05f)
                {
                    palyAinm = false;
                }
            }
        }
    }
}
