using System;
using System.Linq;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>J11-J14: the building menu, placing and moving buildings, resource points and roads.</summary>
    public class BuildingTests
    {
        private const string ListItems = "BuildingPanel/Content/Buttom/Scroll View-Server List/Viewport/Content/";

        private static bool Shown(string text)
        {
            return Host.Show("").Contains(text);
        }

        private static City City
        {
            get { return CityMain.Instance.city; }
        }

        private static Vector3 ScreenOf(int x, int y)
        {
            return GameMain.Instance._mainCamera.WorldToScreenPoint(Entity.GetU3DPos(x + 0.5f, y + 0.5f));
        }

        private static void Mouse(string verb, int x, int y)
        {
            Vector3 s = ScreenOf(x, y);
            Host.Execute(verb + " " + s.x + " " + s.y);
            Host.Frame(0.05f);
        }

        /// <summary>Press on the first plot, move over the others, release on the last.</summary>
        private static void Drag(params int[] plots)
        {
            Mouse("press", plots[0], plots[1]);
            for (int i = 2; i < plots.Length; i += 2) Mouse("move", plots[i], plots[i + 1]);
            Mouse("release", plots[plots.Length - 2], plots[plots.Length - 1]);
            Client.Run(0.2f);
        }

        private static void Tap(int x, int y)
        {
            Drag(x, y);
        }

        /// <summary>A plot whose size × size footprint is empty on the screen and on the server, with no road beside it.</summary>
        private static int[] FreePlot(int size)
        {
            for (int y = 31 - size + 1; y >= 24; y--)
                for (int x = 23 - size + 1; x >= 16; x--)
                {
                    bool free = true;
                    for (int i = x - 1; i <= x + size; i++)
                        for (int j = y - 1; j <= y + size; j++)
                        {
                            bool inside = i >= x && i < x + size && j >= y && j < y + size;
                            int state = City.GetNodeState(i, j);
                            if (inside ? state != 0 : state == GameDefine.NodeState_Road) free = false;
                        }
                    if (free && Client.Player.CanPlace(Client.Server.Config, size == 2 ? 71 : 50, x, y, 0)) return new[] { x, y };
                }
            throw new InvalidOperationException("no free plot left");
        }

        private static void Push(Protocol proto, IMessage msg)
        {
            Client.Server.Inspect(state => state.Players[Login.Instance.playerId].Connection.Send((int)proto, 0, msg));
        }

        private static Building Built(int type)
        {
            return CityMain.Instance.GetAllBuildings().First(b => b.typeCfg.ID == type && b.cfg.Level >= 1);
        }

        /// <summary>Taps a building and waits for its menu; returns the shown button names.</summary>
        private static string[] OpenMenu(Building b)
        {
            Client.RunUntil(() => !CityMain.Instance.buildingActions.moveCamera && !ShowBuildingMask.isShow && !ShowBuildingMask.playAnim);
            Tap(b.pos_x, b.pos_y);
            Client.Run(1);
            return Enumerable.Range(0, 6).Select(i => Client.Text("BuildingActions/Items/Item" + i + "/BtnItem/_TextName")).Where(t => t != null).ToArray();
        }

        private static string ActionName(int id)
        {
            return Singleton<LocalizationMgr>.Instance.GetStr(Singleton<CfgManager>.Instance.GetData<BuildingActionCfg>(id).name);
        }

        private static void OpenGroup(string line, int group)
        {
            Client.Click("CityMainPanel/Content/ButtomRight/BtnBuilding");
            Client.Click("BuildingGroupPanel/Content/TextCombin/Items/" + line + "/Btn" + group);
        }

        /// <summary>Drags the list item named name onto the plot, as a finger leaving the panel.</summary>
        private static void DragItem(string name, int x, int y)
        {
            string item = Enumerable.Range(0, 40).Select(i => ListItems + "Item" + i).First(p => Client.Text(p + "/TextName") == name);
            Host.Execute("press 640 80");
            Host.Frame(0.05f);
            Host.Execute("trigger " + item + "/OnDragBegin BeginDrag");
            Mouse("move", x, y);
            Client.Run(0.2f);
            Mouse("release", x, y);
            Client.Run(0.2f);
        }

        private static string Ghost()
        {
            return Host.Find("MoveBuilding/ImageDipan").GetComponent<UnityEngine.UI.Image>().sprite.name;
        }

        [Fact]
        public void TapOnABuildingOpensItsMenuAndEachButtonItsPanel()
        {
            Client.InCity();
            Building workshop = Built(68);
            Assert.Equal(new[] { ActionName(1), ActionName(2), ActionName(6) }, OpenMenu(workshop));
            Assert.Equal(Singleton<LocalizationMgr>.Instance.GetStr(workshop.typeCfg.name), Client.Text("BuildingActions/Title/_ImageNameBg/_TextName"));

            Client.Click("BuildingActions/Items/Item0/BtnItem");
            Assert.NotNull(Host.Find("DetailPanel"));
            Client.Click("DetailPanel/Content/TopLeft/BtnClose");
            OpenMenu(workshop);
            Client.Click("BuildingActions/Items/Item1/BtnItem");
            Assert.NotNull(Host.Find("LeverUpPanel"));
            Client.Click("LeverUpPanel/Content/TopLeft/BtnClose");
            OpenMenu(workshop);
            Client.Click("BuildingActions/Items/Item2/BtnItem");
            Assert.NotNull(Host.Find("ActionJisuPanel"));
            Client.Click("ActionJisuPanel/Top/BtnClose");

            Assert.Equal(ActionName(7), OpenMenu(Built(1))[2]);
            Client.Click("BuildingActions/Items/Item2/BtnItem");
            Assert.NotNull(Host.Find("TransportPanel"));
            Client.Click("TransportPanel/Content/Top/BtnClose");
        }

        [Fact]
        public void MenuSwapsRepairAndSpeedUpAndIsRefusedToUnbuiltBuildings()
        {
            Client.InCity();
            Building workshop = Built(68);
            int id = workshop.id;

            // Needing repair: 6 becomes 11 (ActionFixedPanel).
            sResourceExpedite worn = new sResourceExpedite { Id = id, Durable = 50, Percent = 50 };
            MsgResourceExpediteSyn syn = new MsgResourceExpediteSyn();
            syn.Expedites.Add(worn);
            Push(Protocol.NmGameExpediteSyn, syn);
            Client.RunUntil(() => workshop.isNeedFixed);
            Assert.Equal(ActionName(11), OpenMenu(workshop)[2]);
            Client.Click("BuildingActions/Items/Item2/BtnItem");
            Assert.NotNull(Host.Find("ActionFixedPanel"));
            Client.Click("ActionFixedPanel/Top/BtnClose");
            syn.Expedites[0] = Client.Player.Expedite(id);
            Push(Protocol.NmGameExpediteSyn, syn);
            Client.RunUntil(() => !workshop.isNeedFixed);

            // Upgrading (a short job the server never ran): 2 becomes 12 (UseJiasuPanel).
            sWorker worker = new sWorker { Type = Client.Player.Workers[0].Type, Action = 1, TargetId = id, BegTime = STime.GetTimeNow(), EndTime = STime.GetTimeNow() + 3 };
            MsgWorkerSyn busy = new MsgWorkerSyn();
            busy.Workers.Add(worker);
            Push(Protocol.NmGameWorkerSyn, busy);
            Assert.True(Client.RunUntil(() => workshop.isLevelUp));
            Assert.Equal(new[] { ActionName(1), ActionName(12), ActionName(6) }, OpenMenu(workshop));
            Client.Click("BuildingActions/Items/Item1/BtnItem");
            Assert.NotNull(Host.Find("UseJiasuPanel"));
            Client.Click("UseJiasuPanel/Top/BtnClose");
            Assert.True(Client.RunUntil(() => !workshop.isLevelUp));
            busy.Workers[0] = Client.Player.Workers[0];
            Push(Protocol.NmGameWorkerSyn, busy);
            Client.Run(0.5f);

            // No menu for a level-0 building, nor while a road is being built.
            Building unbuilt = CityMain.Instance.GetAllBuildings().First(b => b.cfg.Level == 0);
            Assert.Empty(OpenMenu(unbuilt));
            OpenGroup("Line1", 11);
            Tap(workshop.pos_x, workshop.pos_y);
            Client.Run(1);
            Assert.Null(Host.Find("BuildingActions/Items/Item0"));
            Client.Click("BuildingPanel/RoadBuild/BtnRoadCancle");
        }

        [Fact]
        public void PlacingABuildingSendsItAndTheServerBuildsIt()
        {
            Client.InCity();
            int[] at = FreePlot(1);
            long wood = Client.Player.Resources[1];
            int count = Client.Player.Buildings.Count;
            BuildingUnlockCfg row = Client.Server.Config.UnlockRows(50)[CityMain.Instance.GetBuildings(50).Count];
            OpenGroup("Line4", 41);
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1050), at[0], at[1]);
            Assert.Equal("yidong_dipan_01", Ghost());
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            Assert.True(Client.RunUntil(() => CityMain.Instance.GetAllBuildings().Count == count + 1));
            sBuilding made = Client.Player.Buildings.Last();
            Assert.Equal(new[] { 50, 0, at[0], at[1] }, new[] { GameServer.Player.TypeOf(Client.Server.Config, made), GameServer.Player.Level(Client.Server.Config, made), made.PosX, made.PosY });
            Assert.Equal(Client.Player.Buildings.Where(b => b != made).Max(b => b.Id) + 1, made.Id);
            Assert.Equal(wood - GameServer.ConfigTables.Pairs(row.Resource)[0].Value, Client.Player.Resources[1]);
            Assert.NotNull(Host.Find("Buildings/" + made.Id + "_" + at[0] + "_" + at[1]));
            Assert.Null(Host.Find("BuildingPanel"));
            Assert.NotNull(Host.Find("CityMainPanel"));
        }
    }
}
