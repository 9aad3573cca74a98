/*
 * Drives a task panel for one chapter of tasks. It decodes chapter and task messages from the
 * server, fills a scrolling list of task rows and a row of chapter reward slots, and sends claim
 * requests for single tasks and for the whole chapter. Init binds the UI and registers four
 * network handlers, and Destory removes the same four. A chapter message stores itself in msg,
 * then refreshes the title, the rows and the reward slots, in that order, because each step reads
 * what the one before it set. Task rows and reward slots are static pools shared by every
 * instance; they are reused in place and only grow when a message needs more entries than exist.
 */
using GameWork;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class TaskPanel : BaseViewModel<TaskPanel>
    {
        /// <summary>
        /// Every path must match the panel prefab's hierarchy, since each component is taken from a
        /// found child. The static parent transforms set here must be in place before any TaskItem
        /// or TaskBagItem is built, because their Init parents the new objects under them.
        /// </summary>
        public override void Init(GameObject go, int _layer)
        {
            //text
            textTitle = go.transform.Find("Content/Top/_TextTitle").GetComponent<Text>();
            textDes = go.transform.Find("Content/Top/_TextDes").GetComponent<Text>();
            textDis = go.transform.Find("Content/Buttom/NotCom/_TextDis").GetComponent<Text>();

            //image
            imageBg1 = go.transform.Find("Content/Top/_ImageBg1").GetComponent<Image>();

            //button
            mark = go.transform.Find("Mark").GetComponent<Button>();
            btnClose = go.transform.Find("Content/Top/BtnClose").GetComponent<Button>();
            btnGetTitle = go.transform.Find("Content/Buttom/GetBtn").GetComponent<Button>();

            //transform
            TaskItem.parentTs = go.transform.Find("Content/Scroll View/Viewport/Content").transform;
            TaskBagItem.taskBagItemParentTs = go.transform.Find("Content/Buttom/NotCom/TitleAwards").transform;

            //go
            notCom = go.transform.Find("Content/Buttom/NotCom").gameObject;
            _go = go.transform;

            //Event
            _Event.AddListener((int)MsgGameClient.Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);
            _Event.AddListener((int)MsgGameClient.Protocol.NmGameTaskSyn, Msg_NmGameTaskSyn);
            _Event.AddListener((int)MsgGameClient.Protocol.NmGameTaskChapterSyn, Msg_NmGameTaskChapterSyn);
            _Event.AddListener((int)MsgGameClient.Protocol.NmGameTaskRewardRes, Msg_NmGameTaskRewardRes);

            base.Init(go, _layer);
        }

        /// <summary>
        /// Removes exactly the four handlers Init registered, so no callback reaches this panel
        /// after it is destroyed.
        /// </summary>
        public override void Destory()
        {
            _Event.RemoveListener((int)MsgGameClient.Protocol.NmGameTaskChapterRes, Msg_NmGameTaskChapterRes);
            _Event.RemoveListener((int)MsgGameClient.Protocol.NmGameTaskSyn, Msg_NmGameTaskSyn);
            _Event.RemoveListener((int)MsgGameClient.Protocol.NmGameTaskChapterSyn, Msg_NmGameTaskChapterSyn);
            _Event.RemoveListener((int)MsgGameClient.Protocol.NmGameTaskRewardRes, Msg_NmGameTaskRewardRes);
            base.Destory();
        }

        /// <summary>
        /// On success, decodes the claim result and looks up its reward config. It walks the three
        /// parallel comma lists (type, id, count) to build one tip string. For type "2,1", ids
        /// "3,1001" and counts "50,2", the tip gets the resource name of 3 with "x 50", then item
        /// 1001's localized name with "x 2", with no separator between entries.
        /// </summary>
        private void Msg_NmGameTaskRewardRes(NetArgs args)
        {
            // A nonzero error code ends handling, so no tip and no animation are shown.
            if (args.errocode != 0)
                return;
            MsgGameClient.MsgTaskRewardRes msg = Msgs.NewMsg<MsgGameClient.MsgTaskRewardRes>();
            msg.MergeFrom(args.data);

            TaskRewardCfg data = Base.CfgMgr.GetData<TaskRewardCfg>(msg.CfgId);
            string[] resoucesTypes = data.type.Split(',');
            string[] resoucesIds = data.targetID.Split(',');
            string[] resoucesCounts = data.targetValue.Split(',');

            string res = Singleton<LocalizationMgr>.Instance.GetStr(2991);
            int k = 0;
            foreach (var id in resoucesIds)
            {
                // Splitting a list with a trailing comma, such as "3,", gives an empty last id; it
                // is skipped but still advances k.
                if (string.IsNullOrEmpty(id))
                {
                    k++;
                    continue;
                }
                int resoucesId = int.Parse(id);
                // k is the entry's position, empty ids included, so the type and count arrays
                // stay paired with the ids.
                if (resoucesTypes[k] == "2")//Resources
                {
                    res = res + Funcs.GetResName(resoucesId) + "x " + resoucesCounts[k];
                    //play fly gold ani
                    if (resoucesId == 7 && msg.Type == 1)
                    {
                        // Award slots are named from one (Item1, Item2), so entry k flies from
                        // Item(k+1). The request BtnWork_OnClick sends uses Type 1.
                        ResFly(k + 1, resoucesId);
                    }
                }
                else if (resoucesTypes[k] == "1")//Item
                {
                    // Item rewards are named through the item config's localized name key, not
                    // through Funcs.GetResName.
                    res = res + Base.LocalizeMgr.GetStr(Base.CfgMgr.GetData<ItemCfg>(resoucesId).name) +"x "+ resoucesCounts[k];
                }
                k++;
            }
            BaseViewModel<TipsPanel>.Instance.ShowTip(res, 1.5f);
        }

        /// <summary>
        /// 资源飞的动画
        /// </summary>
        /// <param name="_index">reward index</param>
        /// <param name="_id">资源id</param>
        public void ResFly(int _index,int _id)
        {
            // Both checks are needed because the start position is read from the row that was last
            // clicked.
            if (_curGetAward == null || !IsShow) return;//任务界面隐藏，opendata没点到

            // The start is the world position of the clicked row's award slot. The target is the
            // matching resource icon on CityMainPanel, found by putting the resource id into the
            // path.
            Vector3 startpos = _curGetAward.transform.Find("OnBuilding/Awards/Item"+ _index).position;
            Vector3 targetpos = BaseViewModel<CityMainPanel>.Instance._go.Find("Content/Top/ResContent/Item"+_id+ "/BtnRes"+_id+ "/ImageIcon").position;
            
            // The animation object is parented under this panel's root with rotation and scale
            // reset, so it does not inherit an odd transform. ResFlyAni.Show then receives the id
            // and both world positions.
            Transform ani = GameObject.Instantiate<GameObject>(Base.ResMgr.LoadPrefab("_main_uiprefabs_taskpanel", "CoinAnis")).transform;
            ani.SetParent(_go);
            ani.localRotation = Quaternion.identity;
            ani.localScale = Vector3.one;
            ResFlyAni rf = ani.GetComponent<ResFlyAni>();
            rf.Show(_id, startpos, targetpos);
        }

        /// <summary>
        /// Holds the last chapter message. Show, ChildRefresh, RefreshButtonStatus and the task
        /// sync handler all read it, so a chapter message must arrive before any of them runs.
        /// </summary>
        MsgGameClient.MsgTaskChapterRes msg = null;//receive task chapter info
        /// <summary>
        /// Decodes the chapter claim result and reads the chapter's Rewards as one reward config
        /// id; int.Parse requires it to be a single number. It passes the item entries to
        /// GetGoodsPanel, with OpenChapterChangeAni as the callback, then hides this panel.
        /// </summary>
        public void Msg_NmGameTaskChapterRewardRes(NetArgs args)
        {
            if (args.errocode != 0)
                return;
            MsgGameClient.MsgTaskChapterRewardRes msgChapterReward = Msgs.NewMsg<MsgGameClient.MsgTaskChapterRewardRes>();
            msgChapterReward.MergeFrom(args.data);
            TaskChapterCfg chptercfg = Base.CfgMgr.GetData<TaskChapterCfg>(msgChapterReward.ChapterId);//get chapter
            //show getgoodspanel
            int rec = int.Parse(chptercfg.Rewards);

            TaskRewardCfg taskRewardCfg = Base.CfgMgr.GetData<TaskRewardCfg>(rec);
            string[] resoucesTypes = taskRewardCfg.type.Split(',');//reward all resouce's types
            string[] resoucesIds = taskRewardCfg.targetID.Split(',');//reward all resouce's ids
            string[] resoucesCounts = taskRewardCfg.targetValue.Split(',');//reward all resouce's counts
            List<int> ids = new List<int>();//item id
            List<string> counts = new List<string>();//item nums
            Dictionary<int, string> idResPairsDatas = new Dictionary<int, string>();
            // Only item entries (type "1") reach the goods panel. Resource entries are left out,
            // so a reward made only of resources shows empty lists.
            for (int i = 0; i < resoucesTypes.Length; i++)
            {
                if (resoucesTypes[i] == "1")//item
                {
                    ids.Add(int.Parse(resoucesIds[i]));
                    counts.Add(resoucesCounts[i]);
                }
            }
            //the next chapter no open immediately
            _nowChapterId = msgChapterReward.ChapterId;//record for opend change animation
            // The next chapter is the entry after the claimed one in config order. With IDs 101,
            // 102, 103: claiming 102 gives 103, while claiming 103, or an id not in the list,
            // leaves 0.
            List<TaskChapterCfg> chapter = Base.CfgMgr.LoadCfg<TaskChapterCfg>();
            _nextChapterId = 0;
            for (int i = 0; i < chapter.Count; i++)
            {
                if (chapter[i].ID == msgChapterReward.ChapterId)
                {
                    if (i+1 < chapter.Count)
                    {
                        _nextChapterId = chapter[i + 1].ID;
                        break;
                    }
                }
            }
            BaseViewModel<GetGoodsPanel>.Instance.Show(ids, counts, OpenChapterChangeAni,0.5f);
            Hide();
        }

        /// <summary>
        /// chapter change animation
        /// </summary>
        public void OpenChapterChangeAni()
        {
        }

        /// <summary>
        /// A chapter sync message is handled exactly like a chapter response.
        /// </summary>
        private void Msg_NmGameTaskChapterSyn(NetArgs args)
        {
            Msg_NmGameTaskChapterRes(args);
        }
        /// <summary>
        /// Replaces msg, and hides the panel instead of refreshing it when the whole chapter set is
        /// finished.
        /// </summary>
        private void Msg_NmGameTaskChapterRes(NetArgs args)
        {
            MsgGameClient.MsgTaskChapterRes taskChapterRes = Msgs.NewMsg<MsgGameClient.MsgTaskChapterRes>();
            taskChapterRes.MergeFrom(args.data);
            msg = taskChapterRes;
            if (taskChapterRes.Status == (int)EMTaskChapterStatus.AllFinish)
            {
                Hide();
                return;
            }

            // TaskItem._Refresh rebuilds the claimed count and the list of claimed task ids while
            // ChildRefresh runs, so both are cleared first; otherwise tasks of an earlier chapter
            // would stay counted.
            _alGetNum = 0;
            _alreadFinishTaskId.Clear();
            // The order matters: RefreshTitleAndDes sets taskChapterCfg, which ChildRefresh reads,
            // and ChildRefresh counts _alGetNum, which RefreshTitleAwards uses.
            RefreshTitleAndDes();
            ChildRefresh();
            RefreshTitleAwards();
            // The progress text shows the claimed count over the chapter's tasks.
            textDis.text = string.Format(Singleton<LocalizationMgr>.Instance.GetStr(2996),_alGetNum+"/"+msg.Tasks.Count);
        }

        /// <summary>
        /// Static config of the current chapter, set from msg.CfgId by both refresh methods; the
        /// task sync handler reads its ConditionRewards.
        /// </summary>
        public static TaskChapterCfg taskChapterCfg = null;
        /// <summary>
        /// Updates the button state first, then fills one reward slot for each item entry of the
        /// chapter reward.
        /// </summary>
        private void RefreshTitleAwards()
        {
            RefreshButtonStatus();
            // When the claimed count equals the row pool size, the slots are left as they are and
            // the claim button is showing.
            if (_alGetNum == TaskItem.items.Count)
            {
                return;
            }
            taskChapterCfg = Base.CfgMgr.GetData<TaskChapterCfg>(msg.CfgId);
            if (taskChapterCfg == null)
            {
                return;
            }
            // Rewards must be a single reward config id, because int.Parse throws on a comma list.
            int rec = int.Parse(taskChapterCfg.Rewards);

            TaskRewardCfg taskRewardCfg = Base.CfgMgr.GetData<TaskRewardCfg>(rec);
            if (taskRewardCfg == null)
            {
                return;
            }
            string[] resoucesTypes = taskRewardCfg.type.Split(',');//reward all resouce's types
            string[] resoucesIds = taskRewardCfg.targetID.Split(',');//reward all resouce's ids
            string[] resoucesCounts = taskRewardCfg.targetValue.Split(',');//reward all resouce's counts
            // Slots are indexed by item count, so resource entries take no slot; new slots are
            // appended.
            int slot = 0;
            // For types "2,1,1" with ids "3,1001,1002": slot 0 gets 1001 and slot 1 gets 1002, so
            // _awardItemNum becomes 2.
            for (int i = 0; i < resoucesTypes.Length; i++)
            {
                if (resoucesTypes[i] == "1")//item
                {
                    itemCfg = Base.CfgMgr.GetData<ItemCfg>(int.Parse(resoucesIds[i]));
                    if (slot < TaskBagItem.items.Count)
                    {
                        TaskBagItem.items[slot].SetData(itemCfg, resoucesCounts[i]);
                    }
                    else
                    {
                        // The new slot adds itself to TaskBagItem.items in its Init, so its index
                        // equals slot.
                        TaskBagItem taskBagItem = new TaskBagItem();
                        taskBagItem.SetData(itemCfg, resoucesCounts[i]);
                    }
                    slot++;
                }
            }
            // Slots left from a longer reward are hidden, and Show shows only the ones in use.
            _awardItemNum = slot;
            // With a pool of three slots and two in use, only the slot at index 2 is hidden.
            for (int i = slot; i < TaskBagItem.items.Count; i++)
            {
                TaskBagItem.items[i].obj.SetActive(false);
            }
            
        }

        /// <summary>
        /// Lets a claimed task add to _alGetNum only once, however often its row is refreshed.
        /// </summary>
        public static List<int> _alreadFinishTaskId = new List<int>();
        public static Color color_w = Color.white;
        /// <summary>
        /// Color takes components in the 0–1 range, so the 0–255 values are scaled down.
        /// </summary>
        public static Color color_g = new Color(145f / 255f, 253f / 255f, 5f / 255f);
        /// <summary>
        /// Number of tasks in the current chapter whose status is NoGet. RefreshButtonStatus and
        /// the progress text compare it with msg.Tasks.Count.
        /// </summary>
        public static int _alGetNum = 0;
        ItemCfg itemCfg = null;
        private void RefreshButtonStatus()
        {
            // The two states are exclusive: the progress row shows until every task is claimed,
            // then the chapter claim button shows.
            notCom.SetActive(_alGetNum < msg.Tasks.Count);
            btnGetTitle.gameObject.SetActive(_alGetNum >= msg.Tasks.Count);
        }

        /// <summary>
        /// The row whose claim button was last pressed; ResFly takes the animation's start point
        /// from it.
        /// </summary>
        public static GameObject _curGetAward = null;
        /// <summary>
        /// Refreshes each existing row in place when an incoming task has the same config id,
        /// keeping the row's index. It then updates the progress text and the buttons; new tasks
        /// get no row here.
        /// </summary>
        private void Msg_NmGameTaskSyn(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgGameClient.MsgTaskSyn msg = Msgs.NewMsg<MsgGameClient.MsgTaskSyn>();
                msg.MergeFrom(args.data);
                // Needs taskChapterCfg, which only a chapter message sets, so a sync message
                // cannot be handled before one arrives.
                string conditionRewards = taskChapterCfg.ConditionRewards;
                string[] reward = conditionRewards.Split(',');
                for (int i = 0; i < TaskItem.items.Count; i++)
                {
                    for (int j = 0; j < msg.Tasks.Count; j++)
                    {
                        if (TaskItem.items[i]._curTaskId == msg.Tasks[j].CfgId)
                        {
                            // The reward id is chosen by row index, so ConditionRewards must list
                            // the rewards in the same order as the chapter's tasks.
                            TaskItem.items[i]._Refresh(msg.Tasks[j], i, int.Parse(reward[i]));
                        }
                    }
                }
                // this.msg is needed because the local msg hides the chapter message field inside
                // this method.
                textDis.text = string.Format(Singleton<LocalizationMgr>.Instance.GetStr(2996), _alGetNum + "/" + this.msg.Tasks.Count);
                RefreshButtonStatus();
            }
        }

        /// <summary>
        /// A missing chapter config leaves the previous title, description and background
        /// unchanged.
        /// </summary>
        private void RefreshTitleAndDes()
        {
            taskChapterCfg = Base.CfgMgr.GetData<TaskChapterCfg>(msg.CfgId);
            if (taskChapterCfg != null)
            {
                string title = Singleton<LocalizationMgr>.Instance.GetStr(taskChapterCfg.Name);
                string des = Singleton<LocalizationMgr>.Instance.GetStr(taskChapterCfg.Desc);
                textTitle.text = title;
                textDes.text = des;
                imageBg1.sprite = Base.ResMgr.LoadSprite(taskChapterCfg.abName, taskChapterCfg.spriteName);
            }
        }

        /// <summary>
        /// Row i shows task i with reward id reward[i], so ConditionRewards must hold at least as
        /// many entries as there are tasks or the indexing throws.
        /// </summary>
        public void ChildRefresh()
        {
            string conditionRewards = taskChapterCfg.ConditionRewards;

            string[] reward = conditionRewards.Split(',');
            for (int i = 0; i < msg.Tasks.Count; i++)
            {
                if (i < TaskItem.items.Count)
                {
                    TaskItem.items[i]._Refresh(msg.Tasks[i], i, int.Parse(reward[i]));
                }
                else
                {
                    // The new row adds itself to TaskItem.items in Init, so its index is i; SetPos
                    // places it by that index.
                    TaskItem taskItem = new TaskItem();
                    taskItem.SetPos(i,taskItem);
                    taskItem._Refresh(msg.Tasks[i], i,int.Parse(reward[i]));
                }
            }
            //不够的隐藏
            for (int i = 0; i < TaskItem.items.Count - msg.Tasks.Count; i++)
            {
                // With five pooled rows and three tasks, rows 3 and 4 are hidden.
                TaskItem.items[msg.Tasks.Count + i].obj.SetActive(false);
            }
        }

        /// <summary>
        /// show animation
        /// </summary>
        public override void Show()
        {
            // Hides every row and slot, then reveals the rows one at a time, 0.1 apart; row 3
            // appears after 0.3.
            ChildHide();
            for (int i = 0; i < msg.Tasks.Count; i++)
            {
                Invoke(OpenTaskItem, i * 0.1f, i);
            }
            for (int i = 0; i < _awardItemNum; i++)
            {
                // The slots of the chapter's reward are shown again, including ones SetData
                // skipped for a missing config.
                TaskBagItem.items[i].obj.SetActive(true);
            }
            base.Show();
        }

        /// <summary>
        /// The row index arrives boxed as the Invoke argument.
        /// </summary>
        private void OpenTaskItem(object obj)
        {
            int i = (int)obj;
            TaskItem.items[i].obj.SetActive(true);
        }

        /// <summary>
        /// Binds the three buttons; the mark behind the content and the close button both just hide
        /// the panel.
        /// </summary>
        public override void AddUIEvent()
        {
            mark.onClick.AddListener(Mark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnGetTitle.onClick.AddListener(BtnGetTitle_Onclick);
        }

        protected void Mark_OnClick()
        {
            Hide();
        }
        protected void BtnClose_OnClick()
        {
            Hide();
        }
        protected void BtnGetTitle_Onclick()
        {
            // Sends the chapter claim request with no body.
            _NetWork.Send((int)MsgGameClient.Protocol.NmGameTaskChapterRewardReq, null);
        }

        /// <summary>
        /// Hides every pooled object, including ones beyond the current chapter, so Show starts
        /// from a blank list.
        /// </summary>
        protected void ChildHide()
        {
            //onbuilding
            foreach (var item in TaskItem.items)
            {
                item.obj.SetActive(false);
            }

            //bottom
            foreach (var item in TaskBagItem.items)
            {
                item.obj.SetActive(false);
            }
        }


        //text
        Text textTitle = null;
        Text textDes = null;
        Text textDis = null;

        //image
        Image imageBg1 = null;//bg img

        //gameObject
        GameObject notCom = null;//绿色-未完成

        //button
        Button mark = null;
        Button btnClose = null;
        Button btnGetTitle = null;

        /// <summary>
        /// _nowChapterId and _nextChapterId are recorded by the chapter claim handler before the
        /// goods panel opens.
        /// </summary>
        private int _nowChapterId = 0;
        private int _nextChapterId = 0;
        /// <summary>
        /// Number of reward slots filled for the current chapter; Show reactivates exactly this
        /// many.
        /// </summary>
        private int _awardItemNum = 0;
        /// <summary>
        /// Panel root, used as the parent of the resource fly animation.
        /// </summary>
        private Transform _go;

        /// <summary>
        /// 单个任务
        /// </summary>
        class TaskItem
        {
            /// <summary>
            /// Bundle and asset name of the row prefab loaded by the parameterless constructor.
            /// </summary>
            private const string abName = "_main_uiprefabs_taskpanel";
            private const string assetName = "TaskItem";

            public static Transform parentTs { get; set; }
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textBtnWork = null;
            public Text textBtnGoto = null;
            public Text textBuildDesc = null;//建预设名+优先
            public Text textId = null;
            public Text textFinish = null;

            public Button btnWork = null;
            public Button btnGoto = null;
            List<Transform> _awardTf = new List<Transform>();

            /// <summary>
            /// Shared pool of rows, where a row's id is its position in this list.
            /// </summary>
            public static List<TaskItem> items = new List<TaskItem>();

            TaskConditionCfg cfg = null;
            /// <summary>
            /// Config id of the task this row shows. The sync handler matches incoming tasks
            /// against it, and the claim request sends it.
            /// </summary>
            public int _curTaskId = 0;

            public TaskItem()
            {
                Init(GameObject.Instantiate<GameObject>(Base.ResMgr.LoadPrefab(abName, assetName)));
            }

            public TaskItem(GameObject go)
            {
                Init(go);
            }

            /// <summary>
            /// Parents the row under parentTs, binds its texts and buttons, hides both award slots
            /// and appends the row to the pool.
            /// </summary>
            private void Init(GameObject go)
            {
                this.obj = go;
                //transform
                go.transform.SetParent(parentTs);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                //text
                textBtnWork = go.transform.Find("BtnWork/_TextBtnWork").GetComponent<Text>();
                textBtnWork.text = Singleton<LocalizationMgr>.Instance.GetStr(78);
                textBtnGoto = go.transform.Find("BtnGoto/_TextBtnWork").GetComponent<Text>();
                textBtnGoto.text = Singleton<LocalizationMgr>.Instance.GetStr(102);
                textBuildDesc = go.transform.Find("OnBuilding/_TextBuildDesc").GetComponent<Text>();
                Text TextAward = go.transform.Find("OnBuilding/TextAward").GetComponent<Text>();
                TextAward.text = Singleton<LocalizationMgr>.Instance.GetStr(79);
                textId = go.transform.Find("OnBuilding/ID").GetComponent<Text>();
                textFinish = go.transform.Find("_TextFinish").GetComponent<Text>();
                //button
                btnWork = go.transform.Find("BtnWork").GetComponent<Button>();
                btnGoto = go.transform.Find("BtnGoto").GetComponent<Button>();
                //btn add listen
                btnWork.onClick.AddListener(BtnWork_OnClick);
                btnGoto.onClick.AddListener(BtnGoto_OnClick);

                // id is read before the row is added, so it equals the row's index in items.
                id = items.Count;
                go.name = assetName + id.ToString();//reset name for counting
                // The prefab has exactly two award slots, Item1 and Item2. _Refresh shows only the
                // first two entries of a reward.
                for (int i = 0; i < 2; i++)
                {
                    _awardTf.Add(obj.transform.Find("OnBuilding/Awards/Item"+ (i + 1)));
                    _awardTf[i].gameObject.SetActive(false);
                }

                items.Add(this);
            }
            /// <summary>
            /// Rows are stacked downwards from a fixed offset. Index 2 gives y = -73.895 - 2 ×
            /// 101.49 = -276.875 at x 287.75. The position is set on the item argument.
            /// </summary>
            public void SetPos(int _index,TaskItem item)
            {
                float bgh = -73.895f;
                float h = 101.49f;
                float y = bgh + (-h * _index);
                float x = 287.75f;
                item.obj.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
                
            }
            /// <summary>
            /// Fills the row from one task message and the reward config given by _awardId. The
            /// row's number text is the index plus one. If the task config is missing, the progress
            /// texts are left as they were.
            /// </summary>
            public void _Refresh(MsgGameClient.sMsgTask _sMsgTask,int _index,int _awardId)
            {
                obj.SetActive(true);
                //根据编号设置任务文本内容
                textId.text = (_index + 1).ToString();
                int taskid = _sMsgTask.CfgId;
                _curTaskId = taskid;
                cfg = Base.CfgMgr.GetData<TaskConditionCfg>(taskid);
                string buildname = null;
                int targetValues = 0;
                string des1 = "";
                if (cfg != null)
                {
                    string textTargetDesc = Singleton<LocalizationMgr>.Instance.GetStr(cfg.desc);
                    targetValues = cfg.targetValue;

                    // For types other than 7, targetID is read as a building type, whose localized
                    // name fills the description's second placeholder.
                    if (cfg.type != 7)
                    {
                        int target = cfg.targetID;
                        BuildingTypeCfg buildingCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(target);
                        if (buildingCfg!=null)
                        {
                            buildname = Singleton<LocalizationMgr>.Instance.GetStr(buildingCfg.name);
                        }
                    }
                    else
                    {//-1
                        // For type 7 both the current value and the target drop by one: 3 of 5
                        // shows as 2/4. The decrement is written into the message object itself.
                        _sMsgTask.CurValue = _sMsgTask.CurValue - 1;
                        targetValues--;
                    }

                    int curValue = _sMsgTask.CurValue;
                    // Progress is capped at the shown target, which type 7 has reduced by one.
                    if (_sMsgTask.CurValue > targetValues)
                    {
                        curValue = targetValues;
                    }

                    // The localized description is a format string taking the target and the
                    // building name. With progress 2/4 the text starts with "(2/4)".
                    des1 = "(" + curValue + "/" + targetValues + ")" + string.Format(textTargetDesc, targetValues, buildname);
                    textFinish.text = string.Format(textTargetDesc, targetValues, buildname);

                    if (_sMsgTask.Status == (int)TaskStatus.Finish)
                    {
                        // The finished colour #91fd05 matches color_g's components (145, 253, 5 of
                        // 255) written in hex.
                        des1 = "<color=#91fd05>" + des1 + "</color>";
                    }
                    textBuildDesc.text = des1;

                }
                // Both award slots start hidden, so a reused row keeps no award of an earlier task.
                foreach (Transform award in _awardTf)
                {
                    award.gameObject.SetActive(false);
                }
                TaskRewardCfg data = Base.CfgMgr.GetData<TaskRewardCfg>(_awardId);
                if (data != null)
                {
                    string[] strtype = data.type.Split(',');
                    string[] ids = data.targetID.Split(',');
                    string[] targetValue = data.targetValue.Split(',');
                    // Entries past the two slots are not shown; the button and claimed-count updates
                    // below still run.
                    for (int i = 0; i < strtype.Length && i < _awardTf.Count; i++)
                    {
                        // Only resource rewards fill a slot.
                        if (strtype[i] == "2")//Resources
                        {
                            _awardTf[i].gameObject.SetActive(true);
                            _awardTf[i].Find("Icon").GetComponent<Image>().sprite = Base.ResMgr.LoadSprite("_main_uitextures_common", "ziyuan0" + ids[i]);//2资源
                            Text currText = _awardTf[i].Find("Num").GetComponent<Text>();
                            currText.text = targetValue[i];
                        }
                    }
                }

                // Finish shows the claim button and UnFinish the goto button. NoGet shows neither,
                // and swaps the OnBuilding details for the finished text.
                btnWork.gameObject.SetActive(_sMsgTask.Status == (int)TaskStatus.Finish);
                btnGoto.gameObject.SetActive(_sMsgTask.Status == (int)TaskStatus.UnFinish);

                obj.transform.Find("OnBuilding").gameObject.SetActive(_sMsgTask.Status != (int)TaskStatus.NoGet);
                obj.transform.Find("_TextFinish").gameObject.SetActive(_sMsgTask.Status == (int)TaskStatus.NoGet);

                // A NoGet task counts towards _alGetNum only the first time it is seen after the
                // list was cleared.
                if (_sMsgTask.Status == (int)TaskStatus.NoGet && !_alreadFinishTaskId.Contains(_sMsgTask.CfgId))
                {
                    _alreadFinishTaskId.Add(_sMsgTask.CfgId);
                    _alGetNum++;
                }
            }

            /// <summary>
            /// Records this row so the reward response can start the fly animation from its award
            /// slot.
            /// </summary>
            protected void BtnWork_OnClick()
            {
                _curGetAward = obj;
                MsgGameClient.MsgTaskRewardReq req = new MsgGameClient.MsgTaskRewardReq();
                req.CfgId = _curTaskId;
                req.Type = 1;
                _NetWork.Send((int)MsgGameClient.Protocol.NmGameTaskRewardReq, req.ToByteArray());
            }

            /// <summary>
            /// Acts only for construct, level-up and unlock conditions; other types do nothing. It
            /// reads cfg, which _Refresh set.
            /// </summary>
            protected void BtnGoto_OnClick()
            {
                if (cfg.type == (int)TaskConType.GeneralConstruct)//1建造建筑
                {
                    int target = cfg.targetID;
                    BuildingTypeCfg buildingCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(target);
                    // Opens the building panel at the target building's group and hides both the
                    // task panel and the city panel.
                    BaseViewModel<BuildingPanel>.Instance.ShowWithBuildingGroup(buildingCfg.group);
                    BaseViewModel<TaskPanel>.Instance.Hide();
                    BaseViewModel<CityMainPanel>.Instance.Hide();
                }
                if (cfg.type == (int)TaskConType.BuildLvUp)//建筑升级
                {
                    int target = cfg.targetID;
                    BuildingTypeCfg buildingCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(target);
                    // When no building of this type exists, a tip is shown and the building panel
                    // opens at its group. Otherwise the highest-level building is highlighted and
                    // its instructions shown.
                    Building building = CityMain.Instance.GetMaxLevelBuilding(buildingCfg.ID);
                    if (building == null)
                    {

                        BaseViewModel<TipsPanel>.Instance.ShowTip(Singleton<LocalizationMgr>.Instance.GetStr(2992), 1);//2992=你没有该建筑
                        BuildingTypeCfg buildingTypeCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(buildingCfg.ID);
                        BaseViewModel<CityMainPanel>.Instance.Hide();
                        BaseViewModel<BuildingPanel>.Instance.ShowWithBuildingGroup(buildingTypeCfg.group);
                        CityMain.Instance.showBuildingMask.Hide(true);
                    }
                    else 
                    {
                        CityMain.Instance.showBuildingMask.Show(building);
                        CityMain.Instance.buildingInstructions.ShowWithBuilding(building);
                    }
                    BaseViewModel<TaskPanel>.Instance.Hide();
                }
                if (cfg.type == (int)TaskConType.BuildingUnlocked)//建筑解锁
                {
                    int target = cfg.targetID;
                    BuildingTypeCfg buildingCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(target);
                    Building building = CityMain.Instance.GetMaxLevelBuilding(buildingCfg.ID);
                    // The unlock case also records the building type and task type on GameMain
                    // before branching.
                    GameMain.Instance.buildingTypeId = buildingCfg.ID;
                    GameMain.Instance.taskType = cfg.type;
                    if (building == null)
                    {
                        BaseViewModel<TipsPanel>.Instance.ShowTip(Singleton<LocalizationMgr>.Instance.GetStr(2992), 1);
                        buildingCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(buildingCfg.ID);
                        BaseViewModel<BuildingPanel>.Instance.ShowWithBuildingGroup(buildingCfg.group);
                        CityMain.Instance.showBuildingMask.Hide(true);
                        BaseViewModel<CityMainPanel>.Instance.Hide();
                    }
                    else
                    {
                        CityMain.Instance.showBuildingMask.Show(building);
                        CityMain.Instance.buildingInstructions.ShowWithBuilding(building);
                    }
                    BaseViewModel<TaskPanel>.Instance.Hide();
                }
            }
        }

        class TaskBagItem
        {
            /// <summary>
            /// Bundle and asset name of the reward slot prefab.
            /// </summary>
            private const string abName = "_main_uiprefabs_taskpanel";
            private const string assetName = "TaskBagItem";

            public static Transform taskBagItemParentTs { get; set; }
            public int id { get; private set; }
            public GameObject obj = null;
            public Text textCount = null;
            public Image imageValue = null;
            public Button btnImage = null;

            /// <summary>
            /// Shared pool of reward slots, where a slot's id is its position in this list.
            /// </summary>
            public static List<TaskBagItem> items = new List<TaskBagItem>();

            public TaskBagItem()
            {
                Init(GameObject.Instantiate<GameObject>(Base.ResMgr.LoadPrefab(abName, assetName)));
            }

            public TaskBagItem(GameObject go)
            {
                Init(go);
            }
            private void Init(GameObject go)
            {
                this.obj = go;
                //transform
                go.transform.SetParent(taskBagItemParentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                //text
                textCount = go.transform.Find("Scale/_TextCount").GetComponent<Text>();
                //image
                imageValue = go.transform.Find("Scale/_ImageValue").GetComponent<Image>();
                //button
                btnImage = go.transform.Find("Scale/BtnImage").GetComponent<Button>();
                //btn add listen
                btnImage.onClick.AddListener(BtnImage_OnClick);

                // id is read before the slot is added, so it equals the slot's index in items.
                id = items.Count;
                go.name = assetName + id.ToString();//reset name for counting

                items.Add(this);
            }

            protected void BtnImage_OnClick()
            {
                
            }

            /// <summary>
            /// With a config, shows the slot with the item's sprite and count text. A null config
            /// only logs an error and leaves the slot's content and visibility as they were.
            /// </summary>
            public void SetData(ItemCfg _data, string _num)
            {
                if (_data != null)
                {
                    obj.SetActive(true);
                    imageValue.sprite = Base.ResMgr.LoadSprite(_data.abName, _data.spriteName);
                    textCount.text = _num;
                }
                else Debug.LogError("ItemCfg 配置不存在！cfgID: 1111");
            }
        }
    }
}
