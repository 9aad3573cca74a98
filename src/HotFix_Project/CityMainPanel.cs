/*
 * Drives the city's main HUD, which shows resource counts, population, busy workers, a
 * pending-build count and a single task line. Init finds every widget by hierarchy path and
 * registers Update with the low-rate loop. AddUIEvent wires the buttons and five task network
 * messages. Task data flows from the chapter response into _msgTaskChapter, is patched by task
 * syncs, and is reduced by GetTaskData to one shown task kept in _curTask, which the task button
 * then acts on. ShowWithState switches which HUD groups are visible by a numeric state. Update
 * eases the dial needle toward wenduValue and places the back-to-base pointer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using Google.Protobuf;
using MsgGameClient;

namespace HotFix_Project
{
    /// <summary>
    /// Singleton-style view model; other panels are reached the same way, through
    /// BaseViewModel&lt;T&gt;.Instance or a static Instance.
    /// </summary>
    public class CityMainPanel : BaseViewModel<CityMainPanel>
    {
        Text textBack = null;
        Text textTask = null;
        Text textVip = null;
        Text textZhanli = null;
        Text textRes1 = null;
        Text textRes2 = null;
        Text textRes3 = null;
        Text textRes4 = null;
        Text textRes5 = null;
        Text textRes6 = null;
        Text textRes7 = null;
        Text textRenKou = null;
        Text textDianjuan = null;
        public Text textWorkers = null;
        public Text textTechnology = null;
        public Text textArmys = null;
        public Text textBack1 = null;
        public Text textBack2 = null;
        public Text textBuildTip = null;
        public Text textBuilding = null;
        public Text textHero = null;
        public Text textMenu = null;

        Button btnTaskPanel = null;
        public Image imageBuildTip = null;
        Button btnWenduBack = null;
        Button btnWenduZhizheng = null;
        Button btnBuilding = null;
        Button btnHero = null;
        Button btnMenu = null;
        Button btnWorld = null;
        Button btnTask = null;
        Button btnVip = null;
        Button btnZhanli = null;
        Button btnRes1 = null;
        Button btnRes2 = null;
        Button btnRes3 = null;
        Button btnRes4 = null;
        Button btnRes5 = null;
        Button btnRes6 = null;
        Button btnRes7 = null;
        Button btnRenKou = null;
        Button btnDianjuan = null;
        public Button btnWorkers = null;
        public Button btnTechnology = null;
        public Button btnArmys = null;
        public Button btnBackZhujidi = null;

        GameObject Buttom = null;
        GameObject ButtomRight = null;
        GameObject Top = null;
        GameObject TopLeftMenus = null;
        GameObject goBackZhujidi = null;
        GameObject go_Zhizheng = null;

        public Transform _go = null;
        /// <summary>
        /// Last chapter response, kept whole so task syncs can patch its Tasks list in place and
        /// re-run the task selection.
        /// </summary>
        MsgTaskChapterRes _msgTaskChapter = null;
        GameObject _boxIcon = null;
        GameObject _taskObj = null;

        UIMoveEffect topEffect = null;
        UIMoveEffect topLeftEffect = null;

        /// <summary>
        /// Task currently shown on the task line; null while the chapter-complete prompt is shown,
        /// which makes the task button request the chapter reward instead.
        /// </summary>
        private sMsgTask _curTask = null;

        /// <summary>
        /// Fraction from 0 to 1 computed by RefreshWendu; Update maps it to a needle angle between
        /// -30 and +30 degrees.
        /// </summary>
        private float wenduValue = 0f;
        /// <summary>
        /// Cleared by state 98 and set by state 99; while false, Update keeps the back-to-base
        /// pointer hidden whatever the camera distance.
        /// </summary>
        private bool enableMenus = true;

        /// <summary>
        /// Last value passed to ShowWithState; values at or below zero hide the panel.
        /// </summary>
        public int state = 0;

        /// <summary>
        /// Every Find path must match the prefab hierarchy exactly; a missing child makes Find
        /// return null and the following GetComponent call throw, so renaming a node in the prefab
        /// means editing the path here.
        /// </summary>
        public override void Init(GameObject go, int _layer)
        {
            _go = go.transform;
            textBack = go.transform.Find("Content/Top/BtnWenduBack/_TextBack").GetComponent<Text>();
            textTask = go.transform.Find("Content/Buttom/TaskContent/_TextTask").GetComponent<Text>();
            textVip = go.transform.Find("Content/Top/BtnVip/_TextVip").GetComponent<Text>();
            textZhanli = go.transform.Find("Content/Top/BtnZhanli/_TextZhanli").GetComponent<Text>();
            textRes1 = go.transform.Find("Content/Top/ResContent/Item1/BtnRes1/_TextRes1").GetComponent<Text>();
            textRes2 = go.transform.Find("Content/Top/ResContent/Item2/BtnRes2/_TextRes2").GetComponent<Text>();
            textRes3 = go.transform.Find("Content/Top/ResContent/Item3/BtnRes3/_TextRes3").GetComponent<Text>();
            textRes4 = go.transform.Find("Content/Top/ResContent/Item4/BtnRes4/_TextRes4").GetComponent<Text>();
            textRes5 = go.transform.Find("Content/Top/ResContent/Item5/BtnRes5/_TextRes5").GetComponent<Text>();
            textRes6 = go.transform.Find("Content/Top/ResContent/Item6/BtnRes6/_TextRes6").GetComponent<Text>();
            textRes7 = go.transform.Find("Content/Top/ResContent/Item7/BtnRes7/_TextRes7").GetComponent<Text>();
            textRenKou = go.transform.Find("Content/Top/BtnRenKou/_TextRenKou").GetComponent<Text>();
            textDianjuan = go.transform.Find("Content/Top/BtnDianjuan/_TextDianjuan").GetComponent<Text>();
            textWorkers = go.transform.Find("Content/TopLeftMenus/Workers/BtnWorkers/_TextWorkers").GetComponent<Text>();
            // The Technology node and its button are looked up with a trailing space in their
            // names, so the prefab objects must keep that space.
            textTechnology = go.transform.Find("Content/TopLeftMenus/Technology /BtnTechnology /_TextTechnology").GetComponent<Text>();
            textArmys = go.transform.Find("Content/TopLeftMenus/Armys/BtnArmys/_TextArmys").GetComponent<Text>();
            textBuilding = go.transform.Find("Content/ButtomRight/BtnBuilding/_TextBuilding").GetComponent<Text>();
            textHero = go.transform.Find("Content/ButtomRight/BtnHero/_TextHero").GetComponent<Text>();
            textMenu = go.transform.Find("Content/ButtomRight/BtnMenu/_TextMenu").GetComponent<Text>();

            btnWenduBack = go.transform.Find("Content/Top/BtnWenduBack").GetComponent<Button>();
            btnWenduZhizheng = go.transform.Find("Content/Top/BtnWenduZhizheng").GetComponent<Button>();
            btnWorkers = go.transform.Find("Content/TopLeftMenus/Workers/BtnWorkers").GetComponent<Button>();
            btnTechnology = go.transform.Find("Content/TopLeftMenus/Technology /BtnTechnology ").GetComponent<Button>();
            btnArmys = go.transform.Find("Content/TopLeftMenus/Armys/BtnArmys").GetComponent<Button>();
            btnBuilding = go.transform.Find("Content/ButtomRight/BtnBuilding").GetComponent<Button>();
            btnHero = go.transform.Find("Content/ButtomRight/BtnHero").GetComponent<Button>();
            btnMenu = go.transform.Find("Content/ButtomRight/BtnMenu").GetComponent<Button>();
            btnWorld = go.transform.Find("Content/Buttom/BtnWorld").GetComponent<Button>();
            btnTask = go.transform.Find("Content/Buttom/TaskContent/BtnTask").GetComponent<Button>();
            btnVip = go.transform.Find("Content/Top/BtnVip").GetComponent<Button>();
            btnZhanli = go.transform.Find("Content/Top/BtnZhanli").GetComponent<Button>();
            btnRes1 = go.transform.Find("Content/Top/ResContent/Item1/BtnRes1").GetComponent<Button>();
            btnRes2 = go.transform.Find("Content/Top/ResContent/Item2/BtnRes2").GetComponent<Button>();
            btnRes3 = go.transform.Find("Content/Top/ResContent/Item3/BtnRes3").GetComponent<Button>();
            btnRes4 = go.transform.Find("Content/Top/ResContent/Item4/BtnRes4").GetComponent<Button>();
            btnRes5 = go.transform.Find("Content/Top/ResContent/Item5/BtnRes5").GetComponent<Button>();
            btnRes6 = go.transform.Find("Content/Top/ResContent/Item6/BtnRes6").GetComponent<Button>();
            btnRes7 = go.transform.Find("Content/Top/ResContent/Item7/BtnRes7").GetComponent<Button>();
            btnBackZhujidi = go.transform.Find("Content/Center/BackZhujidi/BtnBackZhujidi").GetComponent<Button>();
            // This button sits on a child image inside the task button, so that image opens the
            // full task panel while the rest of the task line runs the task action.
            btnTaskPanel = go.transform.Find("Content/Buttom/TaskContent/BtnTask/Image1").GetComponent<Button>();
            btnRenKou = go.transform.Find("Content/Top/BtnRenKou").GetComponent<Button>();
            btnDianjuan = go.transform.Find("Content/Top/BtnDianjuan").GetComponent<Button>();

            Buttom = go.transform.Find("Content/Buttom").gameObject;
            ButtomRight = go.transform.Find("Content/ButtomRight").gameObject;
            Top = go.transform.Find("Content/Top").gameObject;
            TopLeftMenus = go.transform.Find("Content/TopLeftMenus").gameObject;
            // The pointer's parent is rotated and the button is slid along the parent's local x
            // axis in Update, so the button circles the screen centre.
            goBackZhujidi = btnBackZhujidi.transform.parent.gameObject;
            go_Zhizheng = btnWenduZhizheng.transform.Find("zhizheng").gameObject;
            textBack1 = btnBackZhujidi.transform.Find("_TextBack1").GetComponent<Text>();
            textBack2 = btnBackZhujidi.transform.Find("_TextBack2").GetComponent<Text>();

            textBuildTip = go.transform.Find("Content/ButtomRight/BtnBuilding/_ImageBuildTip/_TextBuildTip").GetComponent<Text>();
            // The tip text and its background image are toggled together by EnableBuildTip.
            imageBuildTip = textBuildTip.transform.parent.GetComponent<Image>();

            topEffect = Top.GetComponent<UIMoveEffect>();
            topLeftEffect = TopLeftMenus.GetComponent<UIMoveEffect>();

            _boxIcon = go.transform.Find("Content/Buttom/TaskContent/Icon").gameObject;
            _taskObj = go.transform.Find("Content/Buttom/TaskContent").gameObject;

            // The heat-view back label stays hidden until the heat view is entered through the
            // needle button.
            textBack.enabled = false;

            // The Update method is registered with the low-rate update loop, which drives the dial
            // needle and the home-base pointer; Destory removes it.
            GameEnter.AddUpdateLow(Update);

            // The base Init runs only after all widget fields are assigned.
            base.Init(go, _layer);
        }

        /// <summary>
        /// Destory removes the five network listeners added here and the update callback; the
        /// button listeners are not removed there.
        /// </summary>
        public override void AddUIEvent()
        {
            btnWenduBack.onClick.AddListener(BtnWenduBack_OnClick);
            btnWenduZhizheng.onClick.AddListener(BtnWenduZhizheng_OnClick);
            btnBuilding.onClick.AddListener(BtnBuilding_OnClick);
            btnHero.onClick.AddListener(BtnHero_OnClick);
            btnMenu.onClick.AddListener(BtnMenu_OnClick);
            btnWorld.onClick.AddListener(BtnWorld_OnClick);
            btnTask.onClick.AddListener(BtnTask_OnClick);
            btnVip.onClick.AddListener(BtnVip_OnClick);
            btnZhanli.onClick.AddListener(BtnZhanli_OnClick);
            btnRes1.onClick.AddListener(BtnRes1_OnClick);
            btnRes2.onClick.AddListener(BtnRes2_OnClick);
            btnRes3.onClick.AddListener(BtnRes3_OnClick);
            btnRes4.onClick.AddListener(BtnRes4_OnClick);
            btnRes5.onClick.AddListener(BtnRes5_OnClick);
            btnRes6.onClick.AddListener(BtnRes6_OnClick);
            btnRes7.onClick.AddListener(BtnRes7_OnClick);
            btnRenKou.onClick.AddListener(BtnRenKou_OnClick);
            btnDianjuan.onClick.AddListener(BtnDianjuan_OnClick);
            btnWorkers.onClick.AddListener(BtnWorkers_OnClick);
            btnTechnology.onClick.AddListener(BtnTechnology_OnClick);
            btnArmys.onClick.AddListener(BtnArmys_OnClick);
            btnBackZhujidi.onClick.AddListener(BtnBackZhujidi_OnClick);
            btnTaskPanel.onClick.AddListener(BtnTaskPanel_OnClick);

            _Event.AddListener((int)Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);
            _Event.AddListener((int)Protocol.NmGameTaskSyn, Msg_NmGameTaskSyn);
            _Event.AddListener((int)Protocol.NmGameTaskChapterRewardRes, Msg_NmGameTaskChapterRewardRes);
            _Event.AddListener((int)Protocol.NmGameTaskChapterSyn, Msg_NmGameTaskChapterSyn);
            _Event.AddListener((int)Protocol.NmGameTaskRewardRes, Msg_NmGameTaskRewardRes);

        }

        /// <summary>
        /// A pushed chapter sync carries the same message as the chapter response, so both take the
        /// same path.
        /// </summary>
        private void Msg_NmGameTaskChapterSyn(NetArgs args)
        {
            Msg_NmGameTaskChapterRes(args);
        }

        /// <summary>
        /// The chapter reward response is handled by the task panel's own handler; this panel only
        /// forwards it.
        /// </summary>
        private void Msg_NmGameTaskChapterRewardRes(NetArgs args)
        {
            BaseViewModel<TaskPanel>.Instance.Msg_NmGameTaskChapterRewardRes(args);
        }

        /// <summary>
        /// Needs _msgTaskChapter from an earlier chapter response. Each synced task replaces the
        /// chapter entry with the same CfgId; synced tasks with no match are dropped, not appended.
        /// For example, chapter CfgIds [101, 102] and a sync holding 102 replace entry 1, and the
        /// task line is then re-picked.
        /// </summary>
        private void Msg_NmGameTaskSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                var _msg = Msgs.NewMsg<MsgTaskSyn>();
                _msg.MergeFrom(args.data);

                //循环遍历server任务集合,若已有就进行更新
                for (int j = 0; j < _msg.Tasks.Count; j++)
                {
                    for (int i = 0; i < _msgTaskChapter.Tasks.Count; i++)
                    {
                        if (_msg.Tasks[j].CfgId == _msgTaskChapter.Tasks[i].CfgId)
                        {
                            _msgTaskChapter.Tasks[i] = _msg.Tasks[j];
                        }
                    }
                }
                GetTaskData(_msgTaskChapter);
            }
        }

        /// <summary>
        /// The response is stored even when the whole chapter is finished; in that case the task
        /// area is hidden and no task is chosen.
        /// </summary>
        private void Msg_NmGameTaskChapterRes(NetArgs args)
        {
            MsgTaskChapterRes _msg = Msgs.NewMsg<MsgTaskChapterRes>();
            _msg.MergeFrom(args.data);

            _msgTaskChapter = _msg;
            //tasks服务端任务集合
            if (_msg.Status == (int)EMTaskChapterStatus.AllFinish)
            {
                _taskObj.SetActive(false);
                return;
            }

            _taskObj.SetActive(true);
            GetTaskData(_msgTaskChapter);
        }

        /// <summary>
        /// Picks the task to display in priority order: the first finished task, whose reward can
        /// be claimed, then the first unfinished one, and otherwise the chapter-complete prompt.
        /// For statuses [UnFinish, Finish], index 1 is shown because finished tasks win.
        /// </summary>
        private void GetTaskData(MsgTaskChapterRes _msg)
        {
            //tasks服务端任务集合
            bool taskShown = false;
            // The finished-task scan runs first, so a claimable reward is always preferred over
            // work still in progress.
            for (int i = 0; i < _msg.Tasks.Count; i++)
            {
                if (_msg.Tasks[i].Status == (int)TaskStatus.Finish)
                {
                    SetTaskText(_msg.Tasks[i], 1);
                    taskShown = true;
                    break;
                }
            }
            if (!taskShown)
            {
                for (int i = 0; i < _msg.Tasks.Count; i++)
                {
                    if (_msg.Tasks[i].Status == (int)TaskStatus.UnFinish)
                    {
                        SetTaskText(_msg.Tasks[i], 1);
                        taskShown = true;
                        break;
                    }
                }
                if (!taskShown)
                {
                    // Mode 2 ignores the task passed in and shows only the chapter-complete line.
                    SetTaskText(_msg.Tasks[0], 2);
                }
            }
        }

        /// <summary>
        /// Mode 1 shows one task's progress and sets _curTask; any other mode shows the
        /// chapter-complete prompt and clears _curTask.
        /// </summary>
        private void SetTaskText(sMsgTask sMsg, int status)
        {
            if (status == 1)
            {
                TaskConditionCfg TaskConditionCfg = null;
                TaskConditionCfg = CfgMgr.GetData<TaskConditionCfg>(sMsg.CfgId);
                // _curTask is set before the config check, so a task with no TaskConditionCfg
                // still drives the task button while the text stays unchanged.
                _curTask = sMsg;
                string _buildName = null;
                int _totalValue = 0;
                string _buildDesc = "";

                if (TaskConditionCfg != null)
                {
                    // The localized description is a format string taking the target value as {0}
                    // and the building name as {1}.
                    string text = LocalizationMgr.Instance.GetStr(TaskConditionCfg.desc);

					_totalValue = TaskConditionCfg.targetValue;

                    // Condition type 7 takes no building name; for other types the name stays null
                    // if targetID has no BuildingTypeCfg.
                    if (TaskConditionCfg.type != 7)
                    {
                        int _param1 = TaskConditionCfg.targetID;
                        BuildingTypeCfg _buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_param1);
                        if (_buildCfg != null)
                        {
                            _buildName = LocalizationMgr.Instance.GetStr(_buildCfg.name);
                        }
                    }

					// Progress is capped at the target, so CurValue 12 with targetValue 10 shows
					// "(10/10)" and not "(12/10)".
					var shownValue =  sMsg.CurValue;
					if(sMsg.CurValue > TaskConditionCfg.targetValue)
					{
						shownValue = TaskConditionCfg.targetValue;
					}
					_buildDesc = "(" + shownValue + "/" + _totalValue + ")" + string.Format(text, _totalValue, _buildName);

                    // A finished task is wrapped in the green rich-text color used for claimable
                    // lines.
                    if (sMsg.Status == (int)TaskStatus.Finish)
                    {
                        _buildDesc = "<color=#91fd05>" + _buildDesc + "</color>";
                    }
                    textTask.text = _buildDesc;
                }
                // The reward box icon marks a claimable task.
                _boxIcon.SetActive(sMsg.Status == (int)TaskStatus.Finish);
            }
            else
            {
                _boxIcon.SetActive(true);
                // String 2995 is shown in green, and the box icon stays on so the line reads as
                // claimable.
                textTask.text = "<color=#91fd05>" + LocalizationMgr.Instance.GetStr(2995) + "</color>";
                _curTask = null;
            }

        }

        /// <summary>
        /// Tears down in reverse of Init and AddUIEvent: the five network listeners and the
        /// low-rate update callback.
        /// </summary>
        public override void Destory()
        {
            _Event.RemoveListener((int)Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);
            _Event.RemoveListener((int)Protocol.NmGameTaskSyn, Msg_NmGameTaskSyn);
            _Event.RemoveListener((int)Protocol.NmGameTaskChapterRewardRes, Msg_NmGameTaskChapterRewardRes);
            _Event.RemoveListener((int)Protocol.NmGameTaskChapterSyn, Msg_NmGameTaskChapterSyn);
            _Event.RemoveListener((int)Protocol.NmGameTaskRewardRes, Msg_NmGameTaskRewardRes);
            GameEnter.RemoveUpdateLow(Update);
            base.Destory();
        }

        /// <summary>
        /// Reads the reward config of the claimed task and walks its entries. Type "2" entries are
        /// resources and type "1" entries are items.
        /// </summary>
        private void Msg_NmGameTaskRewardRes(NetArgs args)
        {
            if (args.errocode != 0)
                return;
            MsgTaskRewardRes _msg = Msgs.NewMsg<MsgTaskRewardRes>();
            _msg.MergeFrom(args.data);

            TaskRewardCfg TaskRewardCfg = CfgMgr.GetData<TaskRewardCfg>(_msg.CfgId);

            // type, targetID and targetValue are parallel comma lists read by position. _index
            // advances for every id, empty ones included.
            string[] _rewardTypes = TaskRewardCfg.type.Split(',');
            // Example: type "2,1", targetID "7,305", targetValue "100,1" gives resource 7 x100 at
            // position 0 and item 305 x1 at position 1.
            string[] _rewardids = TaskRewardCfg.targetID.Split(',');
            string[] _rewardcounts = TaskRewardCfg.targetValue.Split(',');

            string _str = "获得 ";
            int _index = 0;
            foreach (var _id in _rewardids)
            {
                if (string.IsNullOrEmpty(_id))
                {
                    ++_index;
                    continue;
                }
                // Any non-empty id must parse as an integer, and the type and count lists need at
                // least as many entries as the id list.
                int _resid = int.Parse(_id);
                if (_rewardTypes[_index] == "2")
                {
                    _str += Funcs.GetResName(_resid) + "x " + _rewardcounts[_index];
                    // The fly animation plays only for resource 7 and only when the response Type
                    // is 2, the value the task button sends when claiming from this HUD.
                    if(_resid == 7 && _msg.Type == 2){
						ResFly(_index + 1, _resid);
					}
                }
                else if (_rewardTypes[_index] == "1")
                {
                    _str += Base.LocalizeMgr.GetStr(Base.CfgMgr.GetData<ItemCfg>(_resid).name) + "x " + _rewardcounts[_index];
                }
                ++_index;
            }
        }

        /// <summary>
        /// Spawns the coin animation under the panel root and flies it from the task box icon to
        /// the icon of resource slot _id, so _id must name an existing ResContent Item1 to Item7
        /// node.
        /// </summary>
        public void ResFly(int _index, int _id)
        {
            Vector3 pos1 = _boxIcon.transform.position;
            Vector3 pos2 = _go.Find("Content/Top/ResContent/Item" + _id + "/BtnRes" + _id + "/ImageIcon").position;
            Transform _resFlyAni = GameObject.Instantiate(Base.ResMgr.LoadPrefab("_main_uiprefabs_taskpanel", "CoinAnis")).transform;
            // SetParent keeps the world transform by default, so local rotation and scale are
            // reset right after to undo any transform inherited from the prefab.
            _resFlyAni.SetParent(_go);
            _resFlyAni.localRotation = Quaternion.identity;
            _resFlyAni.localScale = Vector3.one;
            _resFlyAni.GetComponent<ResFlyAni>().Show(_id, pos1, pos2);
        }
        #region 点击事件

        /// <summary>
        /// Leaves the heat view: state 99 restores the full HUD, the needle button returns, and the
        /// heat overlay and its tips close.
        /// </summary>
        protected void BtnWenduBack_OnClick()
        {
            btnWenduBack.gameObject.SetActive(false);
            btnWenduZhizheng.gameObject.SetActive(true);
            ShowWithState(99);
            textBack.enabled = false;
            CityMain.Instance.city.heatPic.Hide();
            HotTipsPanel.Instance.Hide();
        }

        /// <summary>
        /// Enters the heat view: state 97 keeps only the top bar and the build button, the back
        /// button and its label replace the needle, and the heat overlay and tips open.
        /// </summary>
        protected void BtnWenduZhizheng_OnClick()
        {
            ShowWithState(97);
            btnWenduBack.gameObject.SetActive(true);
            btnWenduZhizheng.gameObject.SetActive(false);
            textBack.enabled = true;
            CityMain.Instance.city.heatPic.Open();
            CityMain.Instance.buildingActions.HideView(false);
            HotTipsPanel.Instance.Show();
        }

        protected void BtnBuilding_OnClick()
        {
            // Opens the building group list.
            BuildingGroupPanel.Instance.Show();     //对所有的建筑列表
        }

        protected void BtnHero_OnClick()
        {
            // Shows localized tip 2990 only.
            TipsPanel.Instance.ShowTip(LocalizationMgr.Instance.GetStr(2990), 1);
        }

        protected void BtnMenu_OnClick()
        {
            // Opens the item bag and selects its first item.
            ItemBagPanel.Instance.Show();
            ItemBagPanel.Instance.SelectedFristItem();
        }

        protected void BtnWorld_OnClick()
        {
        }

        /// <summary>
        /// Both GameMain fields are reset to -1 first, so only the BuildingUnlocked branch leaves
        /// them set. A finished task sends a reward request with Type 2; an unfinished task leads
        /// the player to its target by condition type; with no current task, the chapter reward is
        /// requested.
        /// </summary>
        protected void BtnTask_OnClick()
        {
            GameMain.Instance.buildingTypeId = -1;
            GameMain.Instance.taskType = -1;

            if (_curTask != null)
            {
                //建造类型,升级类型,资源类型
                TaskConditionCfg TaskConditionCfg = null;
                TaskConditionCfg = CfgMgr.GetData<TaskConditionCfg>(_curTask.CfgId);

                // Claim reward: Type 2 here is what lets the reward response play the resource fly
                // animation.
                if (_curTask.Status == (int)TaskStatus.Finish)
                {
                    MsgTaskRewardReq _msg = new MsgTaskRewardReq();
                    _msg.CfgId = _curTask.CfgId;
                    _msg.Type = 2;
                    _NetWork.Send((int)Protocol.NmGameTaskRewardReq, _msg.ToByteArray());
                }
                else if (_curTask.Status == (int)TaskStatus.UnFinish)
                {
                    // The three type checks are separate ifs, but each compares against a
                    // different type, so at most one runs; other condition types do nothing.
                    if (TaskConditionCfg.type == (int)TaskConType.GeneralConstruct)
                    {
                        int _param1 = TaskConditionCfg.targetID;
                        BuildingTypeCfg _buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_param1);
                        // Construct task: opens the build panel on the target building's group and
                        // hides this HUD.
                        BuildingPanel.Instance.ShowWithBuildingGroup(_buildCfg.group);
                        Hide();
                    }

                    if (TaskConditionCfg.type == (int)TaskConType.BuildLvUp)
                    {
                        int _param1 = TaskConditionCfg.targetID;
                        BuildingTypeCfg _buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_param1);

                        // Level-up task: the highest-level building of the target type is shown;
                        // when none exists, the player is told it is not built yet and sent to the
                        // build panel.
                        Building _building = CityMain.Instance.GetMaxLevelBuilding(_buildCfg.ID);

						if(_building == null)
						{
							TipsPanel.Instance.ShowTip("还未建造该建筑!",1);
							_buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_buildCfg.ID);
							Hide();
							BuildingPanel.Instance.ShowWithBuildingGroup(_buildCfg.group);
							CityMain.Instance.showBuildingMask.Hide(true);
						}
						else
						{
							CityMain.Instance.showBuildingMask.Show(_building);
							CityMain.Instance.buildingInstructions.ShowWithBuilding(_building);
						}
                    }

                    if (TaskConditionCfg.type == (int)TaskConType.BuildingUnlocked)
                    {
                        int _param1 = TaskConditionCfg.targetID;
                        BuildingTypeCfg _buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_param1);

                        Building _building = CityMain.Instance.GetMaxLevelBuilding(_buildCfg.ID);
                        // Unlock task: records the target type and condition type in GameMain
                        // before navigating, which is the only path that leaves them set.
                        GameMain.Instance.buildingTypeId = _buildCfg.ID;
                        GameMain.Instance.taskType = TaskConditionCfg.type;
                        if(_building == null)
						{
							TipsPanel.Instance.ShowTip("还未建造该建筑!",1);
							_buildCfg = CfgMgr.GetData<BuildingTypeCfg>(_buildCfg.ID);
							Hide();
							BuildingPanel.Instance.ShowWithBuildingGroup(_buildCfg.group);
							CityMain.Instance.showBuildingMask.Hide(true);
						}
						else
						{
							CityMain.Instance.showBuildingMask.Show(_building);
							CityMain.Instance.buildingInstructions.ShowWithBuilding(_building);
						}
                    }
                }
            }
            else
            {
                // No current task means the chapter-complete prompt is shown, so the chapter
                // reward is requested with an empty payload.
                _NetWork.Send((int)Protocol.NmGameTaskChapterRewardReq, null);
            }
        }

        protected void BtnVip_OnClick()
        {
        }

        protected void BtnZhanli_OnClick()
        {
        }

        protected void BtnRes1_OnClick()
        {
            // Each resource button passes the same 1-based slot number as its ResContent item.
            ResInfoPanel.Instance.ShowWithResType(1);
        }

        protected void BtnRes2_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(2);
        }

        protected void BtnRes3_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(3);
        }

        protected void BtnRes4_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(4);
        }

        protected void BtnRes5_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(5);
        }

        protected void BtnRes6_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(6);
        }

        protected void BtnRes7_OnClick()
        {
            ResInfoPanel.Instance.ShowWithResType(7);
        }

        protected void BtnRenKou_OnClick()
        {
            RenkouInfoPanel.Instance.Show();
        }

        protected void BtnDianjuan_OnClick()
        {
        }

        //插旗子进行探索
        protected void BtnWorkers_OnClick()
        {
            // Opens the workers panel in explore mode with 0 as its second argument.
            WorkersPanel.Instance.ShowWithState(eWorkerAction.WorkerActionExplore, 0);
        }

        protected void BtnTechnology_OnClick()
        {
        }

        protected void BtnArmys_OnClick()
        {
        }

        protected void BtnTaskPanel_OnClick()
        {
            TaskPanel.Instance.Show();
        }

        protected void BtnBackZhujidi_OnClick()
        {
            // Snaps the camera back to its default position; on the next update the distance drops
            // below 18.5 and the pointer hides.
            mainCamera.transform.position = GameDefine.CameraDefaultPostion;
        }

        #endregion

        /// <summary>
        /// Refreshes only resources and workers; population, build tips and the dial have their own
        /// public refresh methods.
        /// </summary>
        public override void Refresh()
        {
            RefreshPlayerData1();
            RefreshWorkers();

            base.Refresh();
        }

        /// <summary>
        /// Needle target angle is 60 * wenduValue - 30, so 0 gives -30 degrees, 0.5 gives 0 and 1
        /// gives +30. Lerping by deltaTime * 0.5 each tick eases the needle toward the target
        /// instead of snapping.
        /// </summary>
        private void Update(float deltaTime)
        {
            Vector3 eulerAngles = new Vector3(0, 0, 60 * wenduValue - 30);
            go_Zhizheng.transform.rotation = Quaternion.Lerp(go_Zhizheng.transform.rotation, Quaternion.Euler(eulerAngles), deltaTime * 0.5f);


            if (mainCamera == null)
                return;
            Vector2 point = new Vector2(mainCamera.transform.position.x, mainCamera.transform.position.y);
            Vector2 defaultPoint = new Vector2(GameDefine.CameraDefaultPostion.x, GameDefine.CameraDefaultPostion.y);
            // Distance is measured in the XY plane between the camera and its default position;
            // under 18.5 units the pointer is hidden.
            float dis = Vector2.Distance(point, defaultPoint);
            if (dis < 18.5f || !enableMenus)
                goBackZhujidi.SetActive(false);
            else
            {
                goBackZhujidi.SetActive(true);

                Vector2 dir = (point - defaultPoint).normalized;
                float angle = 0;

                // Vector3.Angle is unsigned, so the two half-planes are mapped separately to a
                // full turn. Camera to the right, dir (1,0), gives 180 degrees; camera below, dir
                // (0,-1), gives 90; camera to the left, dir (-1,0), gives 360.
                if (dir.y < 0)
                    angle = Vector3.Angle(dir, new Vector2(-1, 0));
                else
                    angle = Vector3.Angle(dir, new Vector2(1, 0)) + 180;

                // Which of the two labels shows depends only on whether the camera is right of the
                // default point.
                if (dir.x > 0)
                {
                    textBack1.gameObject.SetActive(false);
                    textBack2.gameObject.SetActive(true);
                }
                else
                {
                    textBack1.gameObject.SetActive(true);
                    textBack2.gameObject.SetActive(false);
                }

                goBackZhujidi.transform.localRotation = Quaternion.Euler(0, 0, angle);
                // Radius grows with the vertical part of the direction: 265 when the offset is
                // purely horizontal and 545 when it is purely vertical.
                btnBackZhujidi.transform.localPosition = new Vector3(265 + Mathf.Abs(dir.y * dir.y * 280), 0, 0);
            }
        }

        public void RefreshPlayerData1()
        {
            // Skips the update until the cached message holds resources and a name. Entry 0 is the
            // Dianjuan count and entries 1 to 7 fill the seven resource slots, so eight entries
            // are read.
            MsgPlayerData1Res _msg = Msgs.GetMsg<MsgPlayerData1Res>();
            if (_msg.Resources.Count == 0 || string.IsNullOrEmpty(_msg.Name))
                return;

            textDianjuan.text = Funcs.GetStrSpliteValue((int)_msg.Resources[0].Value);
            textRes1.text = Funcs.GetStringValue(_msg.Resources[1].Value);
            textRes2.text = Funcs.GetStringValue(_msg.Resources[2].Value);
            textRes3.text = Funcs.GetStringValue(_msg.Resources[3].Value);
            textRes4.text = Funcs.GetStringValue(_msg.Resources[4].Value);
            textRes5.text = Funcs.GetStringValue(_msg.Resources[5].Value);
            textRes6.text = Funcs.GetStringValue(_msg.Resources[6].Value);
            textRes7.text = Funcs.GetStringValue(_msg.Resources[7].Value);
            // The player name is written into the VIP label.
            textVip.text = _msg.Name;
        }

        public void RefreshPlayerData5()
        {
            MsgPlayerData5Res _msg = Msgs.GetMsg<MsgPlayerData5Res>();
            // Shows population as "current / max".
            textRenKou.text = Funcs.GetStringValue((uint)_msg.Population) + " / " + Funcs.GetStringValue((uint)_msg.PopulationMax);
        }

        /// <summary>
        /// Counts workers whose action is not WorkerActionNone; 5 workers with 2 busy shows "2/5".
        /// </summary>
        public void RefreshWorkers()
        {
            MsgWorkerListRes _msg = Msgs.GetMsg<MsgWorkerListRes>();
            int worksCount = 0;
            for (int i = 0; i < _msg.Workers.Count; i++)
            {
                if (_msg.Workers[i].Action != (int)eWorkerAction.WorkerActionNone) //选取正在执行工作的工作人员的数量
                    worksCount++;
            }
            textWorkers.text = worksCount.ToString() + "/" + _msg.Workers.Count;
        }

        public void RefreshBuildTip()
        {
            // The count comes from the building group panel; at zero the tip badge is hidden.
            int _count = BuildingGroupPanel.Instance.RefreshTips();
            textBuildTip.text = _count.ToString();
            EnableBuildTip(_count > 0);
        }

        /// <summary>
        /// Resets to 0 first, so with no filling info the needle settles at -30 degrees. Only
        /// entries with key 1 or whose building is ResourceType14 are counted, and key 1 skips the
        /// building lookup. Of those, entries not marked noFillingRes count toward the fraction: 3
        /// of 4 gives 0.75, a 15 degree needle.
        /// </summary>
        public void RefreshWendu()
        {
            wenduValue = 0f;
            Dictionary<int, FillingInfo> allInfo = BuildingFilling.Instance.GetAllInfo();
            if (allInfo == null || allInfo.Count == 0)
                return;
            float norequireNum = 0f;
            float _heatNum = 0f;
            foreach (KeyValuePair<int, FillingInfo> item in allInfo)
            {
                if (item.Key == 1 || CityMain.Instance.GetBuilding(item.Key).typeCfg.ID == (int)eBuildingType.BuildingTypeResourceType14)
                {
                    _heatNum += 1;
                    FillingInfo fillingInfo = item.Value;
                    if (!fillingInfo.noFillingRes)
                        norequireNum += 1;
                }
            }
            if (_heatNum != 0)
                wenduValue = norequireNum / _heatNum;
        }

        /// <summary>
        /// 是否启用其他按钮
        /// </summary>
        public void EnableMenus(bool enable)
        {
            // Enabling restores the full HUD (99), or the heat-view layout (97) while the heat
            // overlay is open; disabling uses state 98.
            int showType = 99;

            if (enable)
            {
                if (CityMain.Instance.city.heatPic.IsOpen())
                {
                    showType = 97;
                }
            }
            else
            {
                showType = 98;
            }

            ShowWithState(showType);
        }

        private void EnableBuildTip(bool enable)
        {
            // Text and background are toggled together so the badge never shows half.
            textBuildTip.enabled = enable;
            imageBuildTip.enabled = enable;
        }

        /// <summary>
        /// Heat tips follow the HUD's visibility, but only while the heat overlay is open.
        /// </summary>
        public override void Show()
        {
            if (CityMain.Instance.city.heatPic.IsOpen())
            {
                HotTipsPanel.Instance.Show();
            }

            base.Show();
        }

        public override void Hide()
        {
            if (CityMain.Instance.city.heatPic.IsOpen())
            {
                HotTipsPanel.Instance.Hide();
            }

            base.Hide();
        }

        /// <summary>
        /// 显示 state: 1:只显示右上角菜单(编辑模式),2:只显示右上角菜单(解锁模式), 97:切换编辑模式按钮, 98:去除编辑切换按钮, 99:全部显示
        /// </summary>
        /// <param name="_state">State.</param>
        public void ShowWithState(int _state)
        {
            state = _state;

            if (state <= 0)
            {
                Hide();
            }
            else
            {
                Show();
            }

            // States 1 and 2 keep only the workers entry in the top-left menu; state 1 also hides
            // the top bar and plays the top-left slide effect.
            if (state == 1)
            {
                Buttom.gameObject.SetActive(false);
                ButtomRight.gameObject.SetActive(false);
                Top.gameObject.SetActive(false);
                TopLeftMenus.gameObject.SetActive(true);
                btnWorkers.transform.parent.gameObject.SetActive(true);
                btnTechnology.transform.parent.gameObject.SetActive(false);
                btnArmys.transform.parent.gameObject.SetActive(false);
                textWorkers.gameObject.SetActive(true);
                textTechnology.gameObject.SetActive(false);
                textArmys.gameObject.SetActive(false);
                topLeftEffect.Play();
            }

            // State 2 also keeps the top bar and plays the top slide effect.
            if (state == 2)
            {
                Buttom.gameObject.SetActive(false);
                ButtomRight.gameObject.SetActive(false);
                Top.gameObject.SetActive(true);
                TopLeftMenus.gameObject.SetActive(true);
                btnWorkers.transform.parent.gameObject.SetActive(true);
                btnTechnology.transform.parent.gameObject.SetActive(false);
                btnArmys.transform.parent.gameObject.SetActive(false);
                textWorkers.gameObject.SetActive(true);
                textTechnology.gameObject.SetActive(false);
                textArmys.gameObject.SetActive(false);
                topEffect.Play();
            }
            else if (state == 97)
            {
                // State 97 does not change enableMenus, so the pointer's visibility is still
                // governed by the last 98 or 99.
                Top.gameObject.SetActive(true);
                TopLeftMenus.SetActive(false);
                Buttom.gameObject.SetActive(false);
                btnVip.gameObject.SetActive(false);
                btnZhanli.gameObject.SetActive(false);
                textVip.gameObject.SetActive(false);
                textZhanli.gameObject.SetActive(false);
                ButtomRight.gameObject.SetActive(true);
                btnBuilding.gameObject.SetActive(true);
                btnHero.gameObject.SetActive(false);
                btnMenu.gameObject.SetActive(false);
                textBuildTip.gameObject.SetActive(true);
                textBuilding.gameObject.SetActive(true);
                textHero.gameObject.SetActive(false);
                textMenu.gameObject.SetActive(false);
            }
            else if (state == 98)
            {
                // State 98 hides the bottom bars and the top-left menu, and its enableMenus flag
                // makes Update hide the pointer.
                enableMenus = false;
                Top.gameObject.SetActive(true);
                TopLeftMenus.SetActive(false);
                Buttom.gameObject.SetActive(false);
                ButtomRight.gameObject.SetActive(false);
                btnVip.gameObject.SetActive(false);
                btnZhanli.gameObject.SetActive(false);
                textVip.gameObject.SetActive(false);
                textZhanli.gameObject.SetActive(false);
            }

            if (state == 99)
            {
                // State 99 turns every group and entry back on, including the technology and army
                // entries hidden by states 1 and 2.
                enableMenus = true;
                Buttom.gameObject.SetActive(true);
                ButtomRight.gameObject.SetActive(true);
                Top.gameObject.SetActive(true);
                TopLeftMenus.gameObject.SetActive(true);
                btnVip.gameObject.SetActive(true);
                btnZhanli.gameObject.SetActive(true);
                textVip.gameObject.SetActive(true);
                textZhanli.gameObject.SetActive(true);
                btnWorkers.transform.parent.gameObject.SetActive(true);
                btnTechnology.transform.parent.gameObject.SetActive(true);
                btnArmys.transform.parent.gameObject.SetActive(true);
                textWorkers.gameObject.SetActive(true);
                textTechnology.gameObject.SetActive(true);
                textArmys.gameObject.SetActive(true);
                btnBuilding.gameObject.SetActive(true);
                btnHero.gameObject.SetActive(true);
                btnMenu.gameObject.SetActive(true);
                textBuildTip.gameObject.SetActive(true);
                textBuilding.gameObject.SetActive(true);
                textHero.gameObject.SetActive(true);
                textMenu.gameObject.SetActive(true);
            }
        }
    }
}
