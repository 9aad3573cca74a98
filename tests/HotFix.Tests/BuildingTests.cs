/*
 * Drives the running client through the city's building flows. It feeds mouse and trigger commands
 * to Host, advances frames with Client.Run or Client.RunUntil, then checks the scene, the client's
 * player data and the in-process server's state. The helpers turn plot coordinates into screen
 * points through the main camera, so Mouse, Drag, Tap and DragItem all act on plot centres.
 * FreePlot and FreeRun search a fixed corner of the city grid for empty ground, so tests can
 * place, move and lay roads without running into what the shared client state already holds.
 * Server state changed with Client.Server.Change is set back before a test ends, once inside a
 * finally block.
 */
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
    /// <summary>The building menu, placing and moving buildings, resource points and roads.</summary>
    public class BuildingTests
    {
        /// <summary>
        /// Path prefix of the rows in the building panel's list; callers append "ItemN/..." to
        /// reach one row's parts.
        /// </summary>
        private const string ListItems = "BuildingPanel/Content/Buttom/Scroll View-Server List/Viewport/Content/";

        /// <summary>
        /// The client's city grid. Its GetNodeState returns 0 for an empty plot,
        /// GameDefine.NodeState_Road for a road, and the building's id where a building stands, as
        /// LongPressMovesABuilding asserts.
        /// </summary>
        private static City City
        {
            get { return CityMain.Instance.city; }
        }

        /// <summary>
        /// Adds 0.5 to each coordinate so the point is the plot's centre rather than its corner,
        /// then projects it to screen pixels. For example, plot (20,25) becomes the world position
        /// of (20.5,25.5) seen through the main camera.
        /// </summary>
        private static Vector3 ScreenOf(int x, int y)
        {
            return GameMain.Instance._mainCamera.WorldToScreenPoint(Entity.GetU3DPos(x + 0.5f, y + 0.5f));
        }

        /// <summary>
        /// Host takes commands as text: the verb, then the screen x and y.
        /// </summary>
        private static void Mouse(string verb, int x, int y)
        {
            Vector3 s = ScreenOf(x, y);
            Host.Execute(verb + " " + s.x + " " + s.y);
            // One 0.05 s frame lets the client take the input before the next command arrives.
            Host.Frame(0.05f);
        }

        /// <summary>Press on the first plot, move over the others, release on the last.</summary>
        private static void Drag(params int[] plots)
        {
            // plots is a flat list of x,y pairs. For (a,b,c,d) the press lands on (a,b), one move
            // goes to (c,d) and the release lands on (c,d). With a single pair the loop does not
            // run and the release lands on the press plot.
            Mouse("press", plots[0], plots[1]);
            for (int i = 2; i < plots.Length; i += 2) Mouse("move", plots[i], plots[i + 1]);
            Mouse("release", plots[plots.Length - 2], plots[plots.Length - 1]);
            // The 0.2 s lets the client react to the release before callers assert anything.
            Client.Run(0.2f);
        }

        private static void Tap(int x, int y)
        {
            // A single pair means press and release on the same plot with no move in between.
            Drag(x, y);
        }

        /// <summary>A plot whose size × size footprint is empty on the screen and on the server, with no road beside it.</summary>
        private static int[] FreePlot(int size)
        {
            // Scans from the top-right corner down to (16,24), keeping the whole footprint within
            // x 16..23 and y 24..31. For size 2, x runs 22 down to 16 and y runs 30 down to 24.
            for (int y = 31 - size + 1; y >= 24; y--)
                for (int x = 23 - size + 1; x >= 16; x--)
                {
                    bool free = true;
                    // The loops also walk a one-plot ring around the footprint. Cells inside must
                    // be empty (state 0), and ring cells only must not be road. A building in the
                    // ring is allowed.
                    for (int i = x - 1; i <= x + size; i++)
                        for (int j = y - 1; j <= y + size; j++)
                        {
                            bool inside = i >= x && i < x + size && j >= y && j < y + size;
                            int state = City.GetNodeState(i, j);
                            if (inside ? state != 0 : state == GameDefine.NodeState_Road) free = false;
                        }
                    // The server-side player model must also accept the plot (type 71 for size 2,
                    // 50 otherwise). This skips plots the screen shows empty but the server holds,
                    // such as a road added only on the server.
                    if (free && Client.Player.CanPlace(Client.Server.Config, size == 2 ? 71 : 50, x, y, 0)) return new[] { x, y };
                }
            // Reached only when every candidate in the region has failed.
            throw new InvalidOperationException("no free plot left");
        }

        private static Building Built(int type)
        {
            // Takes the first building of that type at level 1 or above, so unbuilt level-0 ones
            // are skipped. First throws if no such building exists.
            return CityMain.Instance.GetAllBuildings().First(b => b.typeCfg.ID == type && b.cfg.Level >= 1);
        }

        /// <summary>Waits until no camera move or mask animation holds the map.</summary>
        private static void WaitForTheMap()
        {
            // Taps are held until all three flags clear, so OpenMenu and the race in the first
            // test start from a still map.
            Client.RunUntil(() => !CityMain.Instance.buildingActions.moveCamera && !ShowBuildingMask.isShow && !ShowBuildingMask.playAnim);
        }

        /// <summary>The names of the menu's shown buttons.</summary>
        private static string[] MenuButtons()
        {
            // Reads the labels of Item0 to Item5 and drops the null ones. The result lists the
            // shown buttons in slot order, and it is empty when a building gets no menu, as the
            // unbuilt-building check relies on.
            return Enumerable.Range(0, 6).Select(i => Client.Text("BuildingActions/Items/Item" + i + "/BtnItem/_TextName")).Where(t => t != null).ToArray();
        }

        /// <summary>Taps a building and waits for its menu; returns the shown button names.</summary>
        private static string[] OpenMenu(Building b)
        {
            WaitForTheMap();
            Tap(b.pos_x, b.pos_y);
            // A full second lets all of the menu's buttons appear; the race case in the first test
            // shows they come in over time.
            Client.Run(1);
            return MenuButtons();
        }

        private static string ActionName(int id)
        {
            // The expected label comes from the BuildingActionCfg row's name run through
            // localization, so the assertions follow the config and the language.
            return Singleton<LocalizationMgr>.Instance.GetStr(Singleton<CfgManager>.Instance.GetData<BuildingActionCfg>(id).name);
        }

        private static void OpenGroup(string line, int group)
        {
            // The HUD's build button opens the group panel; the group button on the given line
            // then opens its list. For Line1, groups 11 and 12 enter road building and road
            // removal instead, as the road tests assert.
            Client.Click("CityMainPanel/Content/ButtomRight/BtnBuilding");
            Client.Click("BuildingGroupPanel/Content/TextCombin/Items/" + line + "/Btn" + group);
        }

        private static string ListItem(string name)
        {
            // Searches Item0 to Item39 for the row whose TextName equals name. First throws if
            // none matches.
            return Enumerable.Range(0, 40).Select(i => ListItems + "Item" + i).First(p => Client.Text(p + "/TextName") == name);
        }

        /// <summary>Drags the list item named name onto the plot, as a finger leaving the panel.</summary>
        private static void DragItem(string name, int x, int y)
        {
            string item = ListItem(name);
            // A press at a fixed screen point on the panel puts a pointer down before the drag
            // begins, as a finger on the list would.
            Host.Execute("press 640 80");
            Host.Frame(0.05f);
            // BeginDrag is fired straight on the row's drag handler; the following move and
            // release then carry the ghost onto the plot.
            Host.Execute("trigger " + item + "/OnDragBegin BeginDrag");
            Mouse("move", x, y);
            Client.Run(0.2f);
            Mouse("release", x, y);
            Client.Run(0.2f);
        }

        private static string Ghost()
        {
            // The sprite of the ghost's base. The tests read "yidong_dipan_01" on a free plot and
            // "yidong_dipan_02" on a refused one.
            return Host.Find("MoveBuilding/ImageDipan").GetComponent<UnityEngine.UI.Image>().sprite.name;
        }

        [Fact]
        public void TapOnABuildingOpensItsMenuAndEachButtonItsPanel()
        {
            Client.InCity();
            Building workshop = Built(68);
            // For a built type-68 building, the menu shows actions 1, 2 and 6 in slot order, so
            // Item0 to Item2 map to those actions.
            Assert.Equal(new[] { ActionName(1), ActionName(2), ActionName(6) }, OpenMenu(workshop));
            Assert.Equal(Singleton<LocalizationMgr>.Instance.GetStr(workshop.typeCfg.name), Client.Text("BuildingActions/Title/_ImageNameBg/_TextName"));

            // Each of the three buttons opens its own panel. OpenMenu runs again after each close
            // so the next button is on screen.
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

            // On the headquarters the third slot holds action 7 rather than 6, and it opens
            // TransportPanel.
            Assert.Equal(ActionName(7), OpenMenu(Built((int)eBuildingType.BuildingTypeBase))[2]);
            Client.Click("BuildingActions/Items/Item2/BtnItem");
            Assert.NotNull(Host.Find("TransportPanel"));
            Client.Click("TransportPanel/Content/Top/BtnClose");

            // A tap on another building before the headquarters' three buttons have all shown: the
            // tower's two buttons alone.
            Building hq = Built((int)eBuildingType.BuildingTypeBase), tower = Built((int)eBuildingType.BuildingTypeYlt);
            WaitForTheMap();
            // Press and release on the headquarters without Tap's 0.2 s run, then tap the tower at
            // once, so the headquarters' menu is still coming in when the second tap lands.
            Mouse("press", hq.pos_x, hq.pos_y);
            Mouse("release", hq.pos_x, hq.pos_y);
            Tap(tower.pos_x, tower.pos_y);
            Client.Run(1);
            Assert.Equal(new[] { ActionName(1), ActionName(2) }, MenuButtons());
            // Closes the menu directly; the wait that follows holds until the HUD is back and the
            // mask is gone, so the next test starts on the map.
            CityMain.Instance.buildingActions.HideView(false);
            Assert.True(Client.RunUntil(() => Host.Find("CityMainPanel/Content/Top/BtnVip/_TextVip") != null && !ShowBuildingMask.isShow));
        }

        [Fact]
        public void MenuSwapsRepairAndSpeedUpAndIsRefusedToUnbuiltBuildings()
        {
            Client.InCity();
            Building workshop = Built(68);
            int id = workshop.id;

            // Needing repair: 6 becomes 11 (ActionFixedPanel).
            sResourceExpedite worn = new sResourceExpedite { Id = id, Durable = 50, Percent = 50 };
            // An expedite sync with durability 50 makes the client set isNeedFixed on the
            // building.
            MsgResourceExpediteSyn syn = new MsgResourceExpediteSyn();
            syn.Expedites.Add(worn);
            Client.Push(Protocol.NmGameExpediteSyn, syn);
            Client.RunUntil(() => workshop.isNeedFixed);
            Assert.Equal(ActionName(11), OpenMenu(workshop)[2]);
            Client.Click("BuildingActions/Items/Item2/BtnItem");
            Assert.NotNull(Host.Find("ActionFixedPanel"));
            Client.Click("ActionFixedPanel/Top/BtnClose");
            // Swaps in the player's own expedite entry and pushes again, so the client's view goes
            // back to what the server holds.
            syn.Expedites[0] = Client.Player.Expedite(id);
            Client.Push(Protocol.NmGameExpediteSyn, syn);
            Client.RunUntil(() => !workshop.isNeedFixed);

            // Upgrading (a short job the server never ran): 2 becomes 12 (UseJiasuPanel).
            sWorker worker = new sWorker { Type = Client.Player.Workers[0].Type, Action = (int)eWorkerAction.WorkerActionBuildingUpgrade, TargetId = id, BegTime = STime.GetTimeNow(), EndTime = STime.GetTimeNow() + 3 };
            // The worker's window runs from now to 3 s later, and the client sets isLevelUp for
            // the target building.
            MsgWorkerSyn busy = new MsgWorkerSyn();
            busy.Workers.Add(worker);
            Client.Push(Protocol.NmGameWorkerSyn, busy);
            Assert.True(Client.RunUntil(() => workshop.isLevelUp));
            Assert.Equal(new[] { ActionName(1), ActionName(12), ActionName(6) }, OpenMenu(workshop));
            Client.Click("BuildingActions/Items/Item1/BtnItem");
            Assert.NotNull(Host.Find("UseJiasuPanel"));
            Client.Click("UseJiasuPanel/Top/BtnClose");
            // No end message is sent; the flag clears once the 3 s window passes on the client's
            // clock.
            Assert.True(Client.RunUntil(() => !workshop.isLevelUp));
            // The real worker is pushed back so the client agrees with the server again.
            busy.Workers[0] = Client.Player.Workers[0];
            Client.Push(Protocol.NmGameWorkerSyn, busy);
            Client.Run(0.5f);

            // No menu for a level-0 building, nor while a road is being built.
            Building unbuilt = CityMain.Instance.GetAllBuildings().First(b => b.cfg.Level == 0);
            Assert.Empty(OpenMenu(unbuilt));
            // Group 11 of Line1 enters road mode, where a tap on a building lays a road instead of
            // opening a menu; Item0 therefore never appears.
            OpenGroup("Line1", 11);
            Tap(workshop.pos_x, workshop.pos_y);
            Client.Run(1);
            Assert.Null(Host.Find("BuildingActions/Items/Item0"));
            // Cancelling leaves road mode so later steps start from the normal state.
            Client.Click("BuildingPanel/RoadBuild/BtnRoadCancle");
        }

        [Fact]
        public void PlacingABuildingSendsItAndTheServerBuildsIt()
        {
            Client.InCity();
            int[] at = FreePlot(1);
            long wood = Client.Player.Resources[1];
            int count = Client.Player.Buildings.Count;
            // Picks the unlock row indexed by how many type-50 buildings already stand, which is
            // the row for the next one. With two built, index 2 is the third building's row.
            BuildingUnlockCfg row = Client.Server.Config.UnlockRows(50)[CityMain.Instance.GetBuildings(50).Count];
            OpenGroup("Line4", 41);
            UnLockInfo info = BuildingUnLock.Instance.GetUnLockInfo(50);
            // The list row's badge reads built count over allowed count, taken from the unlock
            // info.
            Assert.Equal(info.BuildingCount + "/" + info.CfgCount, Client.Text(ListItems + "Item0/ImageTextBg/TextBuilding"));
            // The cost text is the value of the first pair in the row's Resource field.
            Assert.Equal(GameServer.ConfigTables.Pairs(row.Resource)[0].Value.ToString(), Client.Text(ListItems + "Item0/TextCost"));
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1050), at[0], at[1]);
            Assert.Equal("yidong_dipan_01", Ghost());
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            Assert.True(Client.RunUntil(() => CityMain.Instance.GetAllBuildings().Count == count + 1));
            sBuilding made = Client.Player.Buildings.Last();
            // The server's record has type 50, level 0 and the dropped plot.
            Assert.Equal(new[] { 50, 0, at[0], at[1] }, new[] { GameServer.Player.TypeOf(Client.Server.Config, made), GameServer.Player.Level(Client.Server.Config, made), made.PosX, made.PosY });
            // The server hands out the next id after the highest one the player already holds.
            Assert.Equal(Client.Player.Buildings.Where(b => b != made).Max(b => b.Id) + 1, made.Id);
            // Resource 1 drops by exactly the row's first cost value.
            Assert.Equal(wood - GameServer.ConfigTables.Pairs(row.Resource)[0].Value, Client.Player.Resources[1]);
            // Scene objects for buildings are named id_x_y.
            Assert.NotNull(Host.Find("Buildings/" + made.Id + "_" + at[0] + "_" + at[1]));
            Assert.Null(Host.Find("BuildingPanel"));
            Assert.NotNull(Host.Find("CityMainPanel"));
        }

        [Fact]
        public void BuildingListLockTipsGhostColourResourcePointsAndRefusedPlaces()
        {
            Client.InCity();
            // The badge of a group counts its unlocked types; the list puts unlocked types first.
            Client.Click("CityMainPanel/Content/ButtomRight/BtnBuilding");
            // The group button's badge shows the unlock manager's count for group 41.
            Assert.Equal(BuildingUnLock.Instance.GetGroupCount(41).ToString(), Client.Text("BuildingGroupPanel/Content/TextCombin/Items/Line4/Btn41/_ImageTip41/_TipNum41"));
            Client.Click("BuildingGroupPanel/Content/Bg/BtnClose");
            Building workshop = Built(68);
            OpenGroup("Line3", 31);
            string name = Singleton<LocalizationMgr>.Instance.GetStr(workshop.typeCfg.name);
            Assert.Equal(name, Client.Text(ListItems + "Item0/TextName"));
            UnLockInfo info = BuildingUnLock.Instance.GetUnLockInfo(68);
            Assert.True(info.IsLock);
            Assert.True(Host.Find(ListItems + "Item0/ImageLock").GetComponent<UnityEngine.UI.Image>().enabled);
            // A PointerClick on a locked row shows its unlock tips in the description panel.
            Host.Execute("trigger " + ListItems + "Item0/OnDragBegin PointerClick");
            Assert.Equal(info.tips, Client.Text("BuildingPanel/Content/Buttom/DescPanel/Image/_TextTip"));
            // The tips name a required level.
            Assert.Contains(" Lv.", info.tips);
            // A locked type cannot be dragged out.
            Host.Execute("trigger " + ListItems + "Item0/OnDragBegin BeginDrag");
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            Client.Click("BuildingPanel/Content/Buttom/Close Button");
            // Every requirement of the row counts: the headquarters' level is met, a second one is not.
            BuildingUnlockCfg first = BuildingUnLock.Instance.GetUnLockInfo(69).cfgList[0];
            string needs = first.Building;
            first.Building = needs + ";68,9";
            BuildingUnLock.Instance.Refresh();
            OpenGroup("Line3", 32);
            Assert.True(Host.Find(ListItem(Singleton<LocalizationMgr>.Instance.GetStr(1069)) + "/ImageLock").GetComponent<UnityEngine.UI.Image>().enabled);
            Client.Click("BuildingPanel/Content/Buttom/Close Button");
            first.Building = needs;
            BuildingUnLock.Instance.Refresh();

            // The ghost is red on an occupied plot; Cancel reopens the group, Close cancels.
            OpenGroup("Line4", 41);
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1050), workshop.pos_x, workshop.pos_y);
            // On an occupied plot the ghost uses the refused base, and OK cannot be pressed.
            Assert.Equal("yidong_dipan_02", Ghost());
            Assert.False(Host.Find("MoveBuilding/ImageDipan/BtnOK").GetComponent<UnityEngine.UI.Button>().interactable);
            Client.Click("MoveBuilding/ImageDipan/BtnCancel");
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            Assert.Null(Host.Find("MoveBuilding"));
            // After Cancel the group's list is open again.
            Assert.NotNull(Host.Find(ListItems + "Item0"));
            int[] at = FreePlot(1);
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1050), at[0], at[1]);
            // Closing the list while a ghost is out cancels placement and removes the ghost.
            Client.Click("BuildingPanel/Content/Buttom/Close Button");
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            Assert.Null(Host.Find("MoveBuilding"));

            // A resource point stands at its prefabPos; placing its type shows its marks and is
            // green only on them. The server refuses it when resources are short: tip, no building.
            ResBuildingTypeCfg point = Client.Server.Config.ResBuildingType.Rows[0];
            Assert.Equal(Entity.GetU3DPos(22, 30), Host.Find("ResBuildings/" + point.prefabName + "(Clone)").transform.position);
            int count = Client.Player.Buildings.Count;
            // Resource 2 is set to 0 on the server so the create request must fail; held is used
            // to set it back afterwards.
            long held = Client.Player.Resources[2];
            Client.Server.Change(state => state.Players[Login.Instance.playerId].Resources[2] = 0);
            OpenGroup("Line3", 32);
            // Dropped one plot off the point: the ghost is refused, and two marks are shown.
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1069), 22, 29);
            Assert.Equal("yidong_dipan_02", Ghost());
            Assert.Equal(2, Host.Find("ResBuildings").transform.Cast<Transform>().Count(t => t.name.StartsWith("ResBuildingMark") && t.gameObject.activeSelf));
            // Dragging the ghost onto the point's plot turns it to the placeable base.
            Mouse("press", 22, 29);
            Mouse("move", 22, 30);
            Mouse("release", 22, 30);
            Assert.Equal("yidong_dipan_01", Ghost());
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            // The refusal shows as a tip carrying the error code in parentheses.
            Assert.True(Client.RunUntil(() => Client.Shown("(" + (int)ErrorCode.BuildingCreateFail4 + ")")));
            Assert.Null(Host.Find("MoveBuilding"));
            Assert.Equal(count, Client.Player.Buildings.Count);
            // After the refusal no resource marks stay active.
            Assert.Equal(0, Host.Find("ResBuildings").transform.Cast<Transform>().Count(t => t.name.StartsWith("ResBuildingMark") && t.gameObject.activeSelf));
            Client.Server.Change(state => state.Players[Login.Instance.playerId].Resources[2] = held);

            // A building placed next is judged by its own rule from the first frame, not the resource point's.
            OpenGroup("Line4", 41);
            Vector3 free = ScreenOf(at[0], at[1]);
            // The press is sent with the ui flag and no frame runs before BeginDrag. The ghost is
            // checked before any frame runs, so the first frame's rule decides its colour.
            Host.Execute("press " + free.x + " " + free.y + " ui");
            Host.Execute("trigger " + ListItem(Singleton<LocalizationMgr>.Instance.GetStr(1050)) + "/OnDragBegin BeginDrag");
            Assert.Equal("yidong_dipan_01", Ghost());
            Host.Execute("release " + free.x + " " + free.y);
            Client.Click("BuildingPanel/Content/Buttom/Close Button");

            // The server's other refusals: occupied plots, none left to unlock.
            _NetWork.Send((int)Protocol.NmGameBuildingCreateReq, new MsgBuildingCreateReq { Type = 50, Pos = new sPointInt { X = workshop.pos_x, Y = workshop.pos_y } }.ToByteArray());
            Assert.True(Client.RunUntil(() => Client.Shown("(" + (int)ErrorCode.BuildingCreateFail3 + ")")));
            // A raw request for the tower type on a free plot draws the unlock refusal.
            _NetWork.Send((int)Protocol.NmGameBuildingCreateReq, new MsgBuildingCreateReq { Type = (int)eBuildingType.BuildingTypeYlt, Pos = new sPointInt { X = at[0], Y = at[1] } }.ToByteArray());
            Assert.True(Client.RunUntil(() => Client.Shown("(" + (int)ErrorCode.BuildingCreateFail1 + ")")));
            Assert.Equal(count, Client.Player.Buildings.Count);
        }

        [Fact]
        public void LongPressMovesABuilding()
        {
            Client.InCity();
            Building workshop = Built(68);
            int id = workshop.id, x = workshop.pos_x, y = workshop.pos_y;
            int[] to = FreePlot(1);
            // Holding the press for 1.3 s is a long press and enters MoveBuilding.
            Mouse("press", x, y);
            Client.Run(1.3f);
            Assert.Equal(BuildState.MoveBuilding, GameMain.Instance.buildState);
            Mouse("move", to[0], to[1]);
            Mouse("release", to[0], to[1]);
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            // Waits until both the server's position and the scene object's id_x_y name follow the
            // move.
            Assert.True(Client.RunUntil(() => Client.Player.Building(id).PosX == to[0] && Host.Find("Buildings/" + id + "_" + to[0] + "_" + to[1]) != null));
            Assert.Equal(to[1], Client.Player.Building(id).PosY);
            // The grid now holds the building's id on the new plot and 0 on the old one.
            Assert.Equal(id, City.GetNodeState(to[0], to[1]));
            Assert.Equal(0, City.GetNodeState(x, y));

            // And back beside its road.
            Mouse("press", to[0], to[1]);
            Client.Run(1.3f);
            Mouse("move", x, y);
            Mouse("release", x, y);
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            // Moved back beside its road, the building is valid again on the client.
            Assert.True(Client.RunUntil(() => Client.Player.Building(id).PosX == x && workshop.pos_x == x && workshop.IsValid));

            // A building with a fuel bar takes the bar along, and back.
            Building canteen = Built((int)eBuildingType.BuildingTypeCanteen);
            // The canteen needs a 2 × 2 footprint, so its free plot comes from FreePlot(2). The
            // loop moves it to plot and then back to from.
            int[] from = { canteen.pos_x, canteen.pos_y }, plot = FreePlot(2);
            foreach (int[] step in new[] { plot, from })
            {
                // Each press lands on the canteen's current position, which changes after the
                // first pass.
                Mouse("press", canteen.pos_x, canteen.pos_y);
                Client.Run(1.3f);
                Mouse("move", step[0], step[1]);
                Mouse("release", step[0], step[1]);
                Client.Click("MoveBuilding/ImageDipan/BtnOK");
                Assert.True(Client.RunUntil(() => canteen.pos_x == step[0] && canteen.pos_y == step[1]));
                Client.Run(0.2f);
                // The fuel info's position follows the building after the short run.
                Assert.Equal(step[0], BuildingFilling.Instance.GetFillingInfo(canteen.id).pos_x);
            }
        }

        [Fact]
        public void MoveIsRefusedForTheHeadquartersAndRestoredWhenTheServerRefuses()
        {
            Client.InCity();
            // Building 1 never enters move mode.
            Building hq = CityMain.Instance.GetBuilding(1);
            Mouse("press", hq.pos_x, hq.pos_y);
            Client.Run(1.3f);
            Mouse("release", hq.pos_x, hq.pos_y);
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            // Lets the long press finish so it does not spill into the next step.
            Client.Run(0.5f);

            // Dropped on its own plot: nothing is sent.
            Building workshop = Built(68);
            int x = workshop.pos_x, y = workshop.pos_y;
            Mouse("press", x, y);
            Client.Run(1.3f);
            // Released on its starting plot, then confirmed; the state going back to None shows
            // the move ended.
            Mouse("release", x, y);
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            Client.Run(0.5f);
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);

            // The server holds a road the screen does not show there: the move is refused and the
            // building goes back.
            int[] to = FreePlot(1);
            // A road that only the server holds on the target plot. The client sees the plot free,
            // so the request goes out and is refused.
            Client.Server.Change(state => state.Players[Login.Instance.playerId].Roads.Add(new sRoad { PosX = to[0], PosY = to[1] }));
            try
            {
                Mouse("press", x, y);
                Client.Run(1.3f);
                Mouse("move", to[0], to[1]);
                Mouse("release", to[0], to[1]);
                Client.Click("MoveBuilding/ImageDipan/BtnOK");
                Assert.True(Client.RunUntil(() => Client.Shown("(" + (int)ErrorCode.BuildingMoveFail1 + ")")));
                Client.Run(0.5f);
                // The server keeps the old position, and the client puts the building, its scene
                // object and its grid cell back.
                Assert.Equal(x, Client.Player.Building(workshop.id).PosX);
                Assert.Equal(new[] { x, y }, new[] { workshop.pos_x, workshop.pos_y });
                Assert.NotNull(Host.Find("Buildings/" + workshop.id + "_" + x + "_" + y));
                Assert.Equal(workshop.id, City.GetNodeState(x, y));
            }
            finally
            {
                // Removes the server-only road even if an assertion failed, so FreePlot and
                // CanPlace in later tests do not skip that plot.
                Client.Server.Change(state => state.Players[Login.Instance.playerId].Roads.RemoveAll(r => r.PosX == to[0] && r.PosY == to[1]));
            }
        }

        /// <summary>A free plot in the city whose neighbour in +y is free too and which touches no road.</summary>
        private static int[] FreeRun()
        {
            // Scans x from 23 down to 16 and y from 24 up to 30 for a vertical pair (x,y) and
            // (x,y+1). Both must be empty on the grid, carry no road in the player's data and not
            // be resource marks in the server config.
            for (int x = 23; x >= 16; x--)
                for (int y = 24; y <= 30; y++)
                    if (City.GetNodeState(x, y) == 0 && City.GetNodeState(x, y + 1) == 0 && !Client.Player.HasRoad(x, y) && !Client.Player.HasRoad(x, y + 1)
                        && GameServer.Player.IsResourceMark(Client.Server.Config, x, y) == false && GameServer.Player.IsResourceMark(Client.Server.Config, x, y + 1) == false)
                        return new[] { x, y };
            // Reached only when no such pair is left in the region.
            throw new InvalidOperationException("no free plots left");
        }

        [Fact]
        public void DraggingOverFreePlotsBuildsRoads()
        {
            Client.InCity();
            int[] at = FreeRun();
            int roads = Client.Player.Roads.Count;
            // The road cost is read from the server's RoadCostResource, so the check holds
            // whatever resource that is.
            long wood = Client.Player.Resources[GameServer.Server.RoadCostResource];
            OpenGroup("Line1", 11);
            Assert.Equal(BuildState.BuildRoad, GameMain.Instance.buildState);
            Assert.Equal(Singleton<LocalizationMgr>.Instance.GetStr(91), Client.Text("BuildingPanel/RoadBuild/TextRoadTip"));
            // One drag from the lower plot to the one above lists two tiles.
            Drag(at[0], at[1], at[0], at[1] + 1);
            // Two tiles cost 20 here; one tile shows 10 further down.
            Assert.Equal("20", Client.Text("BuildingPanel/RoadBuild/_TextRoadCoast"));
            // Host.Show lists the scene; a listed tile's state sprite is lu_ditu01.
            Assert.Contains("Roads/" + at[0] + "_" + at[1] + "/stateRender sprite=lu_ditu01", Host.Show("Roads"));
            Client.Click("BuildingPanel/RoadBuild/BtnRoadOK");
            Assert.True(Client.RunUntil(() => Client.Player.Roads.Count == roads + 2 && City.GetNodeState(at[0], at[1] + 1) == GameDefine.NodeState_Road));
            // The server charges RoadTileCost for each of the two tiles.
            Assert.Equal(wood - 2 * GameServer.Server.RoadTileCost, Client.Player.Resources[GameServer.Server.RoadCostResource]);
            // The lower tile links upward (top), the upper one downward (bottom), as RoadTypeCfg 14 and 16 say.
            Assert.StartsWith("lu_01", Host.Find("Roads/" + at[0] + "_" + at[1]).GetComponent<SpriteRenderer>().sprite.name);
            Assert.EndsWith("1", Host.Find("Roads/" + at[0] + "_" + (at[1] + 1)).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            Assert.NotNull(Host.Find("CityMainPanel"));

            // Remove the lower tile, lay it again, remove the upper one: each reply counts alone, so
            // the client keeps the tiles that the server keeps.
            int[] lower = at, upper = new[] { at[0], at[1] + 1 };
            foreach (int[] step in new[] { lower, lower, upper })
            {
                // state is what the tile should become: road if it is empty now, 0 if it is a
                // road. Group 12 removes and 11 lays. The three passes remove the lower tile, lay
                // it again, then remove the upper one.
                int state = City.GetNodeState(step[0], step[1]) == 0 ? GameDefine.NodeState_Road : 0;
                OpenGroup("Line1", state == 0 ? 12 : 11);
                Drag(step[0], step[1]);
                Client.Click(state == 0 ? "BuildingPanel/RoadRemove/BtnRemoveRoadOK" : "BuildingPanel/RoadBuild/BtnRoadOK");
                Assert.True(Client.RunUntil(() => City.GetNodeState(step[0], step[1]) == state));
            }
            // After the replies settle, the lower tile is a road again.
            Client.Run(0.5f);
            Assert.Equal(GameDefine.NodeState_Road, City.GetNodeState(lower[0], lower[1]));
            // Formats roads as sorted "x_y" strings so the client's list and the last synced
            // MsgPlayerData3Res list compare regardless of order.
            Func<System.Collections.Generic.IEnumerable<sRoad>, string> tiles = roads => string.Join(" ", roads.Select(r => r.PosX + "_" + r.PosY).OrderBy(t => t));
            Assert.Equal(tiles(Client.Player.Roads), tiles(Msgs.GetMsg<MsgPlayerData3Res>().Roads));

            // A drag back over a listed tile takes the last one off, and the cost follows.
            int[] run = FreeRun();
            OpenGroup("Line1", 11);
            // Down to y+1 and back to y: returning onto the listed tile removes the second one,
            // leaving one tile at 10.
            Drag(run[0], run[1], run[0], run[1] + 1, run[0], run[1]);
            Assert.Single(CityMain.Instance.buildRoad.buildList);
            Assert.Equal("10", Client.Text("BuildingPanel/RoadBuild/_TextRoadCoast"));
            // A press on the other flag only picks the end that follows: no tile is undone.
            Drag(run[0], run[1], run[0], run[1] + 1);
            Drag(run[0], run[1]);
            Assert.Equal("20", Client.Text("BuildingPanel/RoadBuild/_TextRoadCoast"));
            Client.Click("BuildingPanel/RoadBuild/BtnRoadCancle");
        }

        [Fact]
        public void RoadRemovalCancelAndTheNeedRoadBubble()
        {
            Client.InCity();
            // Cancel leaves road mode and sends nothing.
            int[] at = FreeRun();
            int roads = Client.Player.Roads.Count;
            OpenGroup("Line1", 11);
            // One tile is listed and then cancelled; the grid cell stays empty.
            Drag(at[0], at[1]);
            Client.Click("BuildingPanel/RoadBuild/BtnRoadCancle");
            Client.Run(0.5f);
            Assert.Equal(BuildState.None, GameMain.Instance.buildState);
            Assert.Equal(roads, Client.Player.Roads.Count);
            Assert.Equal(0, City.GetNodeState(at[0], at[1]));

            // A building with no road gets the bubble; it lays the path to the nearest linked road.
            int[] plot = FreePlot(1);
            OpenGroup("Line3", 33);
            DragItem(Singleton<LocalizationMgr>.Instance.GetStr(1070), plot[0], plot[1]);
            Client.Click("MoveBuilding/ImageDipan/BtnOK");
            Building depot = null;
            // depot is assigned inside the condition, so it holds the new building once the wait
            // ends.
            Assert.True(Client.RunUntil(() => (depot = CityMain.Instance.GetAllBuildings().FirstOrDefault(b => b.pos_x == plot[0] && b.pos_y == plot[1])) != null));
            Assert.False(depot.IsValid);
            // Picks the active bubble whose x matches the world x of the plot one to the right of
            // the new building.
            TopBubble bubble = TopBubble.items.Values.First(t => t.obj.activeSelf && t.obj.transform.position.x == Entity.GetU3DPos(plot[0] + 1, plot[1]).x);
            // The bubble sprite's name is built from the NeedRoad enum value.
            Assert.Equal("building_bubble_0" + (int)eTopBubbleType.NeedRoad, bubble.imageValue.sprite.name);
            // On failure the message carries a scene dump.
            Assert.True(Client.RunUntil(() => Host.Find("BuildingState/TopBubbles/" + bubble.obj.name + "/content/BtnClick") != null), Host.Show(""));
            Client.Click("BuildingState/TopBubbles/" + bubble.obj.name + "/content/BtnClick");
            Assert.Equal(BuildState.BuildRoad, GameMain.Instance.buildState);
            // The bubble enters road mode with the path already listed, so at least one tile is
            // queued.
            int laid = CityMain.Instance.buildRoad.buildList.Count;
            Assert.True(laid > 0);
            Client.Click("BuildingPanel/RoadBuild/BtnRoadOK");
            Assert.True(Client.RunUntil(() => depot.IsValid));
            // Confirming adds exactly the laid tiles on the server's list, and the building
            // becomes valid on both sides.
            Assert.Equal(roads + laid, Client.Player.Roads.Count);
            Assert.True(Client.Player.Building(depot.id).IsValid);

            // Removal: an initial road is refused with a tip; a laid tile is removed (105).
            sRoad tile = Client.Player.Roads.Last();
            OpenGroup("Line1", 12);
            Assert.Equal(BuildState.RemoveRoad, GameMain.Instance.buildState);
            // (20,25) is treated here as an initial road; the removal is refused with a tip and
            // nothing is listed.
            Drag(20, 25);
            // The tip text is matched exactly as the client shows it.
            Assert.True(Client.Shown("该道路不能删除"));
            Assert.Empty(CityMain.Instance.buildRoad.buildList);
            Drag(tile.PosX, tile.PosY);
            // A tile marked for removal shows the lu_ditu02 state sprite.
            Assert.Contains("Roads/" + tile.PosX + "_" + tile.PosY + "/stateRender sprite=lu_ditu02", Host.Show("Roads"));
            Client.Click("BuildingPanel/RoadRemove/BtnRemoveRoadOK");
            // Removing the last laid tile empties its cell and leaves the new building invalid
            // again.
            Assert.True(Client.RunUntil(() => City.GetNodeState(tile.PosX, tile.PosY) == 0 && !depot.IsValid));
            Assert.False(Client.Player.HasRoad(tile.PosX, tile.PosY));
            Assert.Null(Host.Find("Roads/" + tile.PosX + "_" + tile.PosY));
        }
    }
}
