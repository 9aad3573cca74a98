using System.Linq;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The task bar, the task panel, task and chapter rewards and the go-to guidance.</summary>
    public class TaskTests
    {
        private const string Bar = "CityMainPanel/Content/Buttom/TaskContent";
        private const string Rows = "TaskPanel/Content/Scroll View/Viewport/Content/";

        /// <summary>Opens chapter index on the server with the given task statuses and pushes it (251).</summary>
        private static void OpenChapter(int index, params int[] statuses)
        {
            MsgTaskChapterRes shown = Msgs.GetMsg<MsgTaskChapterRes>();
            Client.Server.Change(state =>
            {
                GameServer.Player p = state.Players[Login.Instance.playerId];
                p.StartChapter(Client.Server.Config, Client.Server.Config.TaskChapter.Rows[index]);
                for (int i = 0; i < statuses.Length; i++)
                {
                    p.Chapter.Tasks[i].Status = statuses[i];
                    if (statuses[i] > 1) p.Chapter.Tasks[i].CurValue = Client.Server.Config.TaskCondition.Get(p.Chapter.Tasks[i].CfgId).targetValue;
                }
                MsgTaskChapterSyn syn = new MsgTaskChapterSyn { CfgId = p.Chapter.CfgId, Status = p.Chapter.Status };
                syn.Tasks.AddRange(p.Chapter.Tasks);
                p.Connection.Send((int)Protocol.NmGameTaskChapterSyn, 0, syn);
            });
            Assert.True(Client.RunUntil(() => Msgs.GetMsg<MsgTaskChapterRes>() != shown));
            Client.Run(0.2f);
        }

        /// <summary>Makes task i of the open chapter claimable on the server, as its action would, and pushes it (252).</summary>
        private static void MakeClaimable(int i)
        {
            Client.Server.Change(state =>
            {
                GameServer.Player p = state.Players[Login.Instance.playerId];
                sMsgTask task = p.Chapter.Tasks[i];
                task.CurValue = Client.Server.Config.TaskCondition.Get(task.CfgId).targetValue;
                task.Status = 2;
                MsgTaskSyn syn = new MsgTaskSyn();
                syn.Tasks.Add(task);
                p.Connection.Send((int)Protocol.NmGameTaskSyn, 0, syn);
            });
            Client.Run(0.3f);
        }

        private static int TaskStatus(int i)
        {
            return Client.Player.Chapter.Tasks[i].Status;
        }

        [Fact]
        public void TaskBarLeadsToTheBuildListAndClaimsTheTask()
        {
            Client.InCity();
            OpenChapter(0);
            Assert.Equal("(0/1)Build Workshop x1", Client.Text(Bar + "/_TextTask"));
            Assert.Null(Host.Find(Bar + "/Icon"));

            // A build task leads to the build list of its type's group.
            Client.Click(Bar + "/BtnTask");
            Assert.Equal("Workshop", Client.Text("BuildingPanel/Content/Buttom/Scroll View-Server List/Viewport/Content/Item0/TextName"));
            Client.Click("BuildingPanel/Content/Buttom/Close Button");
            BaseViewModel<CityMainPanel>.Instance.Show();

            // Done: shown green with the reward box; the button claims it (253, Type 2).
            MakeClaimable(0);
            Assert.Equal("<color=#91fd05>(1/1)Build Workshop x1</color>", Client.Text(Bar + "/_TextTask"));
            Assert.NotNull(Host.Find(Bar + "/Icon"));
            long coins = Client.Player.Resources[7];
            Client.Click(Bar + "/BtnTask");
            Assert.True(Client.RunUntil(() => Client.Text(Bar + "/_TextTask") == "(0/2)Upgrade Headquarters to Lv.2"));
            Assert.Equal(3, TaskStatus(0));
            Assert.Equal(coins + 100, Client.Player.Resources[7]);
            // The reward of task 1 is 100 of resource 7: the coin flies to its icon.
            Assert.True(Client.RunUntil(() => Host.Find("CityMainPanel/CoinAnis(Clone)") != null));
            ResFlyAni fly = Host.Find("CityMainPanel/CoinAnis(Clone)").GetComponent<ResFlyAni>();
            Assert.Equal(7, fly.resId);
            Client.Run(1);
            Assert.Null(Host.Find("CityMainPanel/CoinAnis(Clone)"));
            OpenChapter(0);
        }

        [Fact]
        public void TaskPanelClaimsEachTaskThenTheChapterReward()
        {
            Client.InCity();
            // The claimed task's reward lists three entries, one more than its row's two award slots: it still counts.
            TaskRewardCfg third = Singleton<CfgManager>.Instance.GetData<TaskRewardCfg>(13);
            string[] was = { third.type, third.targetID, third.targetValue };
            third.type = "2,2,2";
            third.targetID = "2,1,7";
            third.targetValue = "100,100,100";
            OpenChapter(0, 2, 1, 3);
            Client.Click(Bar + "/BtnTask/Image1");
            Client.Run(0.5f);
            third.type = was[0];
            third.targetID = was[1];
            third.targetValue = was[2];
            Assert.Equal("Chapter 1: New Home", Client.Text("TaskPanel/Content/Top/_TextTitle"));
            Assert.Equal("Completed: 1/3", Client.Text("TaskPanel/Content/Buttom/NotCom/_TextDis"));
            Assert.Equal("i2001", Host.Find("TaskPanel/Content/Buttom/NotCom/TitleAwards/TaskBagItem0/Scale/_ImageValue").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("Claim", Client.Text(Rows + "TaskItem0/BtnWork/_TextBtnWork"));
            Assert.Equal("Go", Client.Text(Rows + "TaskItem1/BtnGoto/_TextBtnWork"));
            Assert.Equal("Refuel Canteen x1", Client.Text(Rows + "TaskItem2/_TextFinish"));
            Assert.Null(Host.Find(Rows + "TaskItem2/OnBuilding"));
            Assert.Null(Host.Find("TaskPanel/Content/Buttom/GetBtn"));

            // Claim (253, Type 1): the tip names the task's own rewards, the coin flies, the row is marked claimed.
            long coins = Client.Player.Resources[7];
            Client.Click(Rows + "TaskItem0/BtnWork");
            Assert.True(Client.RunUntil(() => Client.Shown("Obtained: ")));
            Assert.Equal(coins + 100, Client.Player.Resources[7]);
            Assert.NotNull(Host.Find("TaskPanel/CoinAnis(Clone)"));
            Assert.True(Client.RunUntil(() => Client.Text(Rows + "TaskItem0/_TextFinish") == "Build Workshop x1"));
            MakeClaimable(1);
            long res1 = Client.Player.Resources[1];
            Client.Click(Rows + "TaskItem1/BtnWork");
            Assert.True(Client.RunUntil(() => Host.Find("TaskPanel/Content/Buttom/GetBtn") != null));
            Assert.Equal(res1 + 200, Client.Player.Resources[1]);
            Assert.Null(Host.Find("TaskPanel/Content/Buttom/NotCom"));

            // The chapter reward (254): its items once, then the next chapter.
            long items = Client.Player.ItemCount(2001);
            Client.Click("TaskPanel/Content/Buttom/GetBtn");
            Assert.True(Client.RunUntil(() => Host.Find("GetGoodsPanel/Content/GoodsParent/GetGoodsItem0") != null));
            Client.Run(0.5f);
            Assert.Equal("2", Client.Text("GetGoodsPanel/Content/GoodsParent/GetGoodsItem0/Scale/_TextCount"));
            Assert.Null(Host.Find("GetGoodsPanel/Content/GoodsParent/GetGoodsItem1"));
            Assert.Null(Host.Find("TaskPanel"));
            Assert.Equal(items + 2, Client.Player.ItemCount(2001));
            Client.Click("GetGoodsPanel/Mark");
            Assert.True(Client.RunUntil(() => Client.Text(Bar + "/_TextTask") == "(0/1)Build Oil Well x1"));

            // The next chapter has two tasks: two rows, no row left over from the longer chapter.
            Client.Click(Bar + "/BtnTask/Image1");
            Client.Run(0.5f);
            Assert.Equal("Completed: 0/2", Client.Text("TaskPanel/Content/Buttom/NotCom/_TextDis"));
            Assert.NotNull(Host.Find(Rows + "TaskItem1"));
            Assert.Null(Host.Find(Rows + "TaskItem2"));
            Client.Click("TaskPanel/Content/Top/BtnClose");

            // All claimed in the last chapter: the bar claims the chapter, and the bar goes away.
            OpenChapter(1, 3, 3);
            Assert.Equal("<color=#91fd05>Chapter complete</color>", Client.Text(Bar + "/_TextTask"));
            Client.Click(Bar + "/BtnTask");
            Assert.True(Client.RunUntil(() => Host.Find(Bar) == null));
            Assert.Equal(3, Client.Player.Chapter.Status);
            Client.Run(0.5f);
            Assert.Equal(2, new[] { "GetGoodsItem0", "GetGoodsItem1", "GetGoodsItem2" }.Count(n => Host.Find("GetGoodsPanel/Content/GoodsParent/" + n) != null));
            Client.Click("GetGoodsPanel/Mark");
            OpenChapter(0);

            // A chapter reward that lists a resource before its item: the item takes the first
            // slot, and no slot of the longer reward before is shown.
            TaskRewardCfg reward = Singleton<CfgManager>.Instance.GetData<TaskRewardCfg>(20);
            was = new[] { reward.type, reward.targetID, reward.targetValue };
            reward.type = "2,1";
            reward.targetID = "7,2001";
            reward.targetValue = "500,2";
            OpenChapter(0);
            Client.Click(Bar + "/BtnTask/Image1");
            Client.Run(0.5f);
            reward.type = was[0];
            reward.targetID = was[1];
            reward.targetValue = was[2];
            Assert.Equal("i2001", Host.Find("TaskPanel/Content/Buttom/NotCom/TitleAwards/TaskBagItem0/Scale/_ImageValue").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Null(Host.Find("TaskPanel/Content/Buttom/NotCom/TitleAwards/TaskBagItem1"));
            Client.Click("TaskPanel/Content/Top/BtnClose");
        }

        [Fact]
        public void GoToPointsAtTheBuildingAndUnclaimableTasksAreRefused()
        {
            Client.InCity();
            OpenChapter(0, 3, 1, 1);
            Assert.Equal("(0/2)Upgrade Headquarters to Lv.2", Client.Text(Bar + "/_TextTask"));

            // Nothing to claim yet: 253 and 254 are refused and change nothing, and the client takes
            // the refusals without an exception.
            long coins = Client.Player.Resources[7];
            System.IO.TextWriter err = System.Console.Error;
            System.IO.StringWriter log = new System.IO.StringWriter();
            System.Console.SetError(log);
            _NetWork.Send((int)Protocol.NmGameTaskRewardReq, new MsgTaskRewardReq { CfgId = Client.Player.Chapter.Tasks[1].CfgId, Type = 2 }.ToByteArray());
            _NetWork.Send((int)Protocol.NmGameTaskChapterRewardReq, null);
            Client.Run(0.5f);
            System.Console.SetError(err);
            Assert.DoesNotContain("[Exception]", log.ToString());
            Assert.Equal(1, TaskStatus(1));
            Assert.Equal(1, Client.Player.Chapter.CfgId);
            Assert.Equal(coins, Client.Player.Resources[7]);

            // An upgrade task: the camera goes to the headquarters under the pointer; the pointer opens its menu.
            Building hq = CityMain.Instance.GetMaxLevelBuilding((int)eBuildingType.BuildingTypeBase);
            Client.Click(Bar + "/BtnTask");
            Client.Run(2);
            Vector3 centre = Entity.GetU3DPos(hq.pos_x + hq.typeCfg.size_x / 2f, hq.pos_y + hq.typeCfg.size_y / 2f);
            Assert.True(Vector2.Distance(centre, GameMain.Instance._mainCamera.transform.position) < 0.1f);
            Assert.NotNull(Host.Find("BuildingInstructions"));
            // The menus come back whole after the mask: the player's name too.
            Assert.Equal(Client.Player.Name, Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip"));
            Client.Click("BuildingInstructions/MoveContent/Content/BtnClick");
            Assert.Null(Host.Find("BuildingInstructions"));
            Assert.NotNull(Host.Find("BuildingActions"));
            CityMain.Instance.buildingActions.HideView(false);
            CityMain.Instance.showBuildingMask.Hide(true);

            // A fill task from the panel: the pointer on the canteen, and the guide for its transport action.
            Client.Click(Bar + "/BtnTask/Image1");
            Client.Run(0.5f);
            Client.Click(Rows + "TaskItem2/BtnGoto");
            Assert.Null(Host.Find("TaskPanel"));
            Assert.Equal((int)TaskConType.BuildingUnlocked, GameMain.Instance.taskType);
            Assert.Equal((int)eBuildingType.BuildingTypeCanteen, GameMain.Instance.buildingTypeId);
            Assert.NotNull(Host.Find("BuildingInstructions"));
            // The pointer hides on its own after 5 s.
            Client.Run(5.5f);
            Assert.Null(Host.Find("BuildingInstructions"));
            CityMain.Instance.showBuildingMask.Hide(true);
            GameMain.Instance.taskType = -1;
            GameMain.Instance.buildingTypeId = -1;
            OpenChapter(0);
        }
    }
}
