/*
 * Lists the player's workers from the cached MsgWorkerListRes, plus one extra row at the end,
 * using a fixed pool of eleven item objects found in the prefab. ShowWithState records the action
 * and target the panel was opened for. Refresh rebuilds dataList, sizes the scroll content and
 * binds rows to items in order. An item's button either dispatches an idle worker or, for a worker
 * on a building upgrade, opens UseJiasuPanel. Progress bars are advanced by a LateUpdate hook that
 * Init registers.
 */
using GameWork;
using Google.Protobuf.Collections;
using MsgGameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class WorkersPanel : BaseViewModel<WorkersPanel>
    {
        private Button btnMark = null;
        private Button btnClose = null;
        private ScrollRect scrollView = null;
        private RectTransform scrollContentTs = null;
        public eWorkerAction workerAction = eWorkerAction.WorkerActionNone;
        public int targetID = 0;

        private List<ItemData> dataList = new List<ItemData>();
        /// <summary>
        /// state holds the worker's Action value as an int, or -1 for the extra row, whose worker
        /// is null.
        /// </summary>
        private class ItemData
        {
            public sWorker worker;
            public int state;
            public ItemData(sWorker _worker, int _state)
            {
                worker = _worker;
                state = _state;
            }
        }
        private class Item
        {
            public ItemData data;
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textBtnWork = null;
            public Text textBuildDesc = null;
            public Text textBuildTime = null;
            public Text textCenterDesc = null;
            public Button btnWork = null;
            public Image imageIcon = null;
            public Image imageValue = null;
            private GameObject onBuildingObj = null;
            private bool showPorcess = false;

            /// <summary>
            /// Static and keyed by 0-based id. Dictionary.Add throws on a repeated id, which is why
            /// the panel's Init clears it before building items.
            /// </summary>
            public static Dictionary<int, Item> items = new Dictionary<int, Item>();
            public Item(GameObject go, int _id)
            {
                Init(go, _id);
            }
            private void Init(GameObject go, int _id)
            {
                obj = go;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                textBtnWork = go.transform.Find("BtnWork/_TextBtnWork").GetComponent<Text>();
                textBuildDesc = go.transform.Find("OnBuilding/_TextBuildDesc").GetComponent<Text>();
                textBuildTime = go.transform.Find("OnBuilding/_TextBUildTime").GetComponent<Text>();
                textCenterDesc = go.transform.Find("_TextCenterDesc").GetComponent<Text>();
                imageIcon = go.transform.Find("ImageIcon").GetComponent<Image>();
                imageValue = go.transform.Find("OnBuilding/ImageValue").GetComponent<Image>();
                // The progress group is the parent of imageValue; it is toggled as a whole by
                // EnabelJindutiao.
                onBuildingObj = imageValue.transform.parent.gameObject;
                btnWork = go.transform.Find("BtnWork").GetComponent<Button>();
                btnWork.onClick.AddListener(BtnWork_OnClick);
                imageValue.fillAmount = 0;
                id = _id;
                go.name = "Item" + id.ToString();
                items.Add(this.id, this);
            }
            protected void BtnWork_OnClick()
            {
                // Only an idle row dispatches. The -1 row matches neither branch, so its button
                // does nothing here.
                if (data.state == (int)eWorkerAction.WorkerActionNone)
                {
                    // When the panel was opened for exploration, no dispatch request is sent from
                    // this button.
                    if (BaseViewModel<WorkersPanel>.Instance.workerAction != eWorkerAction.WorkerActionExplore)
                        Singleton<WorkerTeamsMgr>.Instance.WorkerDispatch(data.worker.Type, BaseViewModel<WorkersPanel>.Instance.targetID, (int)BaseViewModel<WorkersPanel>.Instance.workerAction);
                    if (BaseViewModel<WorkersPanel>.Instance.workerAction != eWorkerAction.WorkerActionNone)
                    {
                        // The progress view is shown at once and the panel hides, unless the panel
                        // was opened with WorkerActionNone.
                        EnabelJindutiao(true);
                        BaseViewModel<WorkersPanel>.Instance.Hide();
                    }
                }
                else if (data.state == (int)eWorkerAction.WorkerActionBuildingUpgrade)
                {
                    // The worker's TargetId is looked up as a building to pass to the
                    // UseJiasuPanel of type Build.
                    Building building = Singleton<CityMain>.Instance.GetBuilding(data.worker.TargetId);
                    BaseViewModel<UseJiasuPanel>.Instance.ShowWithJiasuType(eActionJiasuType.Build, building);
                }
            }
            /// <summary>
            /// Shows or hides the row and all its texts; SetData then narrows which parts stay
            /// visible.
            /// </summary>
            public void Enabel(bool enbael)
            {
                obj.SetActive(enbael);
                textBtnWork.gameObject.SetActive(enbael);
                textBuildDesc.gameObject.SetActive(enbael);
                textBuildTime.gameObject.SetActive(enbael);
                textCenterDesc.gameObject.SetActive(enbael);
            }
            /// <summary>
            /// Starts from defaults (progress off, button and icon on), then adjusts by state. Any
            /// state not listed hides the button.
            /// </summary>
            public void SetData(ItemData _data)
            {
                data = _data;
                EnabelJindutiao(false);
                EnabelBtn(true);
                imageIcon.gameObject.SetActive(true);
                if (data.state == (int)eWorkerAction.WorkerActionNone)
                {
                    textCenterDesc.text = LocalizeMgr.GetStr(53);
                    // For an idle worker, the button label follows the action the panel was opened
                    // for. For any other action the label keeps whatever text it had.
                    if (BaseViewModel<WorkersPanel>.Instance.workerAction == eWorkerAction.WorkerActionBuildingUpgrade)
                        textBtnWork.text = LocalizeMgr.GetStr(59);
                    else if (BaseViewModel<WorkersPanel>.Instance.workerAction == eWorkerAction.WorkerActionTransport)
                    {
                        textBtnWork.text = LocalizeMgr.GetStr(31);
                    }
                    else if (BaseViewModel<WorkersPanel>.Instance.workerAction == eWorkerAction.WorkerActionExplore)
                    {
                        textBtnWork.text = LocalizeMgr.GetStr(54);
                    }
                }
                else if (data.state == (int)eWorkerAction.WorkerActionBuildingUpgrade)
                {
                    EnabelJindutiao(true);
                    Building building = Singleton<CityMain>.Instance.GetBuilding(data.worker.TargetId);
                    // Builds the description as "Lv." plus the building level, then the localized
                    // building name, then localized string 62.
                    textBuildDesc.text = "Lv." + building.cfg.Level + " " + LocalizeMgr.GetStr(building.typeCfg.name) + LocalizeMgr.GetStr(62);
                    textBtnWork.text = LocalizeMgr.GetStr(36);
                }
                else if (data.state == (int)eWorkerAction.WorkerActionTransport)
                {
                    EnabelJindutiao(true);
                    textBuildDesc.text = LocalizeMgr.GetStr(67);
                    EnabelBtn(false);
                }
                else if (data.state == (int)eWorkerAction.WorkerActionExplore)
                {
                    EnabelJindutiao(true);
                    textBuildDesc.text = LocalizeMgr.GetStr(66);
                    textBtnWork.text = LocalizeMgr.GetStr(61);
                }
                else if (data.state == -1)
                {
                    // The extra row shows no icon and has its own centre and button texts.
                    textCenterDesc.text = LocalizeMgr.GetStr(64);
                    textBtnWork.text = LocalizeMgr.GetStr(65);
                    imageIcon.gameObject.SetActive(false);
                }
                else
                {
                    EnabelBtn(false);
                }
            }
            /// <summary>
            /// The progress view and the centre description are mutually exclusive. showPorcess
            /// also gates the per-frame progress update.
            /// </summary>
            private void EnabelJindutiao(bool value)
            {
                showPorcess = value;
                onBuildingObj.SetActive(value);
                textBuildDesc.gameObject.SetActive(value);
                textBuildTime.gameObject.SetActive(value);
                textCenterDesc.gameObject.SetActive(!value);
                imageValue.enabled = value;
            }
            private void EnabelBtn(bool value)
            {
                btnWork.gameObject.SetActive(value);
                textBtnWork.gameObject.SetActive(value);
            }
            /// <summary>
            /// Skipped for hidden rows and for the extra row, whose worker is null.
            /// </summary>
            public void Update()
            {
                if (!obj.activeSelf) return;
                if (showPorcess && data.worker != null)
                {
                    textBuildTime.text = "持续时间:" + STime.GetTimeStr(data.worker.EndTime);
                    // The fill is the elapsed share of the job. For BegTime 100, EndTime 160 and
                    // now 130, it is 30 / 60 = 0.5. Converting the span to float forces float
                    // division.
                    float p = (STime.GetTimeNow() - data.worker.BegTime) / Convert.ToSingle(data.worker.EndTime - data.worker.BegTime);
                    imageValue.fillAmount = p;
                }
            }
        }

        public override void Init(GameObject go, int _layer)
        {
            btnMark = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose = go.transform.Find("Top/BtnClose").GetComponent<Button>();
            scrollView = go.transform.Find("Scroll View").GetComponent<ScrollRect>();
            scrollContentTs = go.transform.Find("Scroll View/Viewport/Content").GetComponent<RectTransform>();
            Item.items.Clear();
            // Prefab children Item1 to Item11 become ids 0 to 10, matching the row indices
            // RefreshItem and LateUpdate use.
            for (int i = 1; i <= 11; i++)
            {
                GameObject _go = go.transform.Find("Scroll View/Viewport/Content/Item" + i).gameObject;
                new Item(_go, i - 1);
            }
            // Progress bars advance only through this hook.
            GameEnter.AddLateUpdate(LateUpdate);
            base.Init(go, _layer);
        }
        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }
        protected void BtnMark_OnClick()
        {
            Hide();
        }
        protected void BtnClose_OnClick()
        {
            Hide();
        }
        public void ShowWithState(eWorkerAction _workerAction, int _targetID)
        {
            workerAction = _workerAction;
            targetID = _targetID;
            Show();
        }
        private void LateUpdate()
        {
            // Walks ids 0 to Count-1, the keys Init created.
            for (int i = 0; i < Item.items.Count; i++)
            {
                if (Item.items.ContainsKey(i) && Item.items[i].obj.activeSelf)
                    Item.items[i].Update();
            }
        }
        public override void Refresh()
        {
            // Refresh does nothing while the panel is hidden, so data is rebuilt only when shown.
            if (!IsShow) return;
            GetData();
            // Rows are 136 units tall and scrolling is on only above five rows. For example, 3
            // workers plus the extra row give 4 rows, 544 units, and no scrolling.
            scrollView.vertical = dataList.Count > 5;
            // Resets the content's y to 0, scrolling back to the top.
            scrollContentTs.transform.localPosition = new Vector3(scrollContentTs.transform.localPosition.x, 0, 0);
            scrollContentTs.sizeDelta = new Vector2(0, 136 * dataList.Count);
            RefreshItem();
            base.Refresh();
        }
        private void RefreshItem()
        {
            // All items are hidden first, then the first dataList.Count are shown and bound; rows
            // past eleven are not shown.
            for (int i = 0; i < Item.items.Count; i++)
            {
                Item.items[i].Enabel(false);
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                if (i < Item.items.Count)
                {
                    Item.items[i].Enabel(true);
                    Item.items[i].SetData(dataList[i]);
                }
            }
        }
        private void GetData()
        {
            // Reads the cached response. If none was cached, GetMsg creates an empty one, and only
            // the extra row appears.
            MsgWorkerListRes data = Msgs.GetMsg<MsgWorkerListRes>();
            dataList.Clear();
            for (int i = 0; i < data.Workers.Count; i++)
            {
                dataList.Add(new ItemData(data.Workers[i], data.Workers[i].Action));
            }
            // The extra row is always last, after every worker.
            dataList.Add(new ItemData(null, -1));
        }
    }
}
