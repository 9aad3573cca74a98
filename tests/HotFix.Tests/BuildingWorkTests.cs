/*
 * Exercises each building's work panels: details, level-up with a worker, instant upgrade,
 * speed-up items, fuel transport, burn-out, expedite and repair. Act taps a building and presses
 * the menu button with a given label. The tests then compare the panels' text with the in-process
 * server, read through Client.Server.Inspect and changed through Client.Server.Change or pushed
 * messages. Work goes through the first worker, Workers[0], so tests wait with WaitIdle before
 * sending it and run it back to idle, or until its work is done, before ending. BackOnTheMap then
 * checks that every panel is closed.
 */
using System;
using System.Globalization;
using System.Linq;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>Details, upgrade, workers, speed-up items, fuel transport, expedite and repair.</summary>
    public class BuildingWorkTests
    {
        /// <summary>
        /// Path prefixes of the workers panel rows and the speed-up item rows.
        /// </summary>
        private const string WorkerRows = "WorkersPanel/Scroll View/Viewport/Content/";
        private const string JiasuRows = "UseJiasuPanel/Content/Scroll View/Viewport/Content/";

        /// <summary>Taps the building and clicks the menu button with this label.</summary>
        private static void Act(int id, string label)
        {
            Client.TapBuilding(id);
            // Searches the six menu slots for a button whose label matches.
            for (int i = 0; i < 6; i++)
            {
                if (Client.Text("BuildingActions/Items/Item" + i + "/BtnItem/_TextName") == label)
                {
                    Client.Click("BuildingActions/Items/Item" + i + "/BtnItem");
                    // Half a second lets the opened panel show before callers read it.
                    Client.Run(0.5f);
                    return;
                }
            }
            // The exception carries a scene dump to show which buttons were there.
            throw new InvalidOperationException("no " + label + " on building " + id + ":\n" + Host.Show(""));
        }

        private static sBuilding ServerBuilding(int id)
        {
            // The server's record for building id; First throws if the player has no such
            // building.
            return Client.Server.Inspect(state => state.Players[Login.Instance.playerId].Buildings.First(b => b.Id == id));
        }

        private static void SetServer(Action<GameServer.Player> change)
        {
            // Applies change to the logged-in player's server state.
            Client.Server.Change(state => change(state.Players[Login.Instance.playerId]));
        }

        /// <summary>With none of the slot's fuel in stock, a drag to 0 stops at the fill.</summary>
        private static void DragBelowTheFillWithNoStock(FillingRes slot, string slider, string text)
        {
            // With the stock at 0 the slider cannot rise above the fill, and moving it to 0 snaps
            // back to the fill. The text may read up to 2 above the fill read afterwards, since
            // fuel burns between the panel's read and this one. The stock is set back at the end.
            long stock = Client.Player.Resources[slot.resType];
            Client.SetResource(slot.resType, 0);
            Host.Find(slider).GetComponent<UnityEngine.UI.Slider>().value = 0;
            int fill = slot.GetCurRes();
            Assert.Contains(Client.Text(text), new[] { fill, fill + 1, fill + 2 }.Select(v => Funcs.GetStringValue((uint)v) + "  /  " + Funcs.GetStringValue((uint)slot.maxResValue)));
            Client.SetResource(slot.resType, stock);
        }

        /// <summary>Runs act under a culture that writes decimals with a comma.</summary>
        private static void InCommaCulture(Action act)
        {
            // The current culture is restored in finally, so later code does not run under de-DE
            // even if act throws.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                act();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>Every panel opened is closed again and the HUD is back.</summary>
        private static void BackOnTheMap()
        {
            // One second lets closing panels and camera moves finish before the HUD is checked.
            Client.Run(1);
            Assert.True(Host.Find("CityMainPanel/Content/Top/BtnVip/_TextVip") != null, Host.Show(""));
        }

        private static sWorker Worker()
        {
            // The first worker on the server, the one every test sends.
            return Client.Server.Inspect(state => state.Players[Login.Instance.playerId].Workers[0]);
        }

        /// <summary>Waits until the worker is idle on the server and the client has been told so.</summary>
        private static void WaitIdle()
        {
            // Both the server's worker and the last worker list the client received must read
            // WorkerActionNone, with a limit of 40.
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionNone && Msgs.GetMsg<MsgWorkerListRes>().Workers.All(w => w.Action == (int)eWorkerAction.WorkerActionNone), 40));
        }

        /// <summary>Sets a building's fuel slots on the server from now and pushes them (205), as a refuel would.</summary>
        private static void SetFuel(int id, Func<int, uint> value)
        {
            MsgBuildMaterialSyn push = new MsgBuildMaterialSyn();
            // Works out the values per client slot index before the server change. For example, i
            // => max / 2 sets each slot to half its capacity.
            uint[] values = BuildingFilling.Instance.GetFillingInfo(id).resItems.Select((r, i) => value(i)).ToArray();
            Client.Server.Change(state =>
            {
                sBuildMaterial m = state.Players[Login.Instance.playerId].Material(id);
                for (int i = 0; i < m.Materials.Count; i++) m.Materials[i].Value = values[i];
                // Sets the start time to now so the server counts burning from the new values.
                m.Time = Client.Server.Now();
                push.Materials.Add(m);
                // The push goes out on the player's connection, as a refuel would send it.
                state.Players[Login.Instance.playerId].Connection.Send((int)Protocol.NmGameBuildMaterialSyn, 0, push);
            });
            // Waits until every client slot is within 2 of its set value, allowing for burning
            // since.
            Assert.True(Client.RunUntil(() => BuildingFilling.Instance.GetFillingInfo(id).resItems.Select((r, i) => Math.Abs(r.GetCurRes() - (int)values[i])).All(d => d <= 2)));
        }

        private static BuildingCfg Row(int cfgId)
        {
            return Singleton<CfgManager>.Instance.GetData<BuildingCfg>(cfgId);
        }

        private static bool Effect(string name)
        {
            // Effects are matched among root objects of the active scene by name prefix, so a
            // "(Clone)" suffix still matches.
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Any(g => g.name.StartsWith(name));
        }

        private static string Bar(int id)
        {
            // Returns the icon sprite of the active bottom progress bar tied to building id, or
            // null when none shows. The tests read "work_icon_04" for upgrade and "work_icon_06"
            // for transport.
            foreach (ButtomProgress bar in ButtomProgress.items)
            {
                if (bar.obj.activeSelf && bar.GetData() != null && bar.GetData().bID == id) return bar.imageIcon.sprite.name;
            }
            return null;
        }

        /// <summary>An idle worker upgrades a building that can go up a level (the first one of ids, in order).</summary>
        private static int StartUpgrade(params int[] ids)
        {
            WaitIdle();
            // Picks the first id whose config row has a nonzero NextId, meaning a next level
            // exists.
            int id = ids.First(b => Row(ServerBuilding(b).CfgId).NextId != 0);
            Act(id, "Upgrade");
            Client.Click("LeverUpPanel/Content/Buttom/Content/BtnLeverUP");
            Client.Click(WorkerRows + "Item0/BtnWork");
            // The upgrade bar appearing shows the server accepted the worker's job.
            Assert.True(Client.RunUntil(() => Bar(id) == "work_icon_04"));
            return id;
        }

        /// <summary>Finishes the work on a building with the 1 h item (action 12, confirming the waste).</summary>
        private static void SpeedUpToTheEnd(int id)
        {
            Act(id, "Speed Up");
            UseTheHourItem(id);
        }

        /// <summary>In the open speed-up panel, uses (or buys) the 1 h item, confirms, and waits for the end.</summary>
        private static void UseTheHourItem(int id)
        {
            // Uses the item if the last PlayerData2 message shows any item 1002 held, otherwise
            // buys it with BtnCost.
            Client.Click(JiasuRows + "UseResItem1/" + (Msgs.GetMsg<MsgPlayerData2Res>().Items.Any(i => i.CfgId == 1002 && i.Count > 0) ? "BtnUse" : "BtnCost"));
            // Confirms the tip that offers the item even though part of it is wasted.
            Client.Click("UseJisuTipsPanel/Content/BtnUse");
            // Waits, with a limit of 30, until the bar is gone, the worker is idle and the
            // client's config row matches the server's.
            Assert.True(Client.RunUntil(() => Bar(id) == null && Worker().Action == (int)eWorkerAction.WorkerActionNone && CityMain.Instance.GetBuilding(id).cfg.ID == ServerBuilding(id).CfgId, 30));
        }

        [Fact]
        public void DetailsZoomOntoTheBuildingAndListItsLevels()
        {
            Client.InCity();
            // The camera's position and zoom are saved to check they come back after closing.
            Vector3 camera = Camera.main.transform.position;
            float size = Camera.main.orthographicSize;
            BuildingCfg row = Row(ServerBuilding(3).CfgId);
            Act(3, "Details");
            // Details shows the mask and zooms the camera in.
            Assert.True(ShowBuildingMask.isShow);
            Assert.NotEqual(size, Camera.main.orthographicSize);
            Assert.Equal("Canteen Lv." + row.Level, Client.Text("DetailPanel/Content/_TextBuildingName"));
            Assert.Equal("Feeds the people. Population grows while it has fuel.", Client.Text("DetailPanel/Content/Buttom/Content/ImageMoveTip/_TextBuildingDesc"));
            // ability_value is a ';'-separated list, and detail row i shows its i-th value; only
            // four rows exist.
            string[] values = row.ability_value.Split(';');
            string[] names = { "Prosperity", "Fuel Capacity", "Scrap Capacity", "Full Burn Time" };
            for (int i = 0; i < names.Length; i++)
            {
                Assert.Equal(names[i], Client.Text("DetailPanel/Content/Buttom/Content/Items/DetailItem" + i + "/_TextTittle"));
                Assert.Equal(values[i], Client.Text("DetailPanel/Content/Buttom/Content/Items/DetailItem" + i + "/_TextValue"));
            }
            Assert.Null(Host.Find("DetailPanel/Content/Buttom/Content/Items/DetailItem4"));

            // One row per level (can_upgrade = 2), with the values of that level's row.
            Client.Click("DetailPanel/Content/Buttom/Content/BtnMoreInfo");
            Assert.Equal("2", Client.Text("MoreDetailPanel/Scroll View/Viewport/Content/Item1/_Text0"));
            Assert.Equal("800", Client.Text("MoreDetailPanel/Scroll View/Viewport/Content/Item1/_Text2"));
            Assert.Null(Host.Find("MoreDetailPanel/Scroll View/Viewport/Content/Item2"));
            Client.Click("MoreDetailPanel/Top/BtnClose");
            Client.Click("DetailPanel/Content/TopLeft/BtnClose");
            // Two seconds let the camera return to the saved position and zoom.
            Client.Run(2);
            Assert.Equal(size, Camera.main.orthographicSize);
            Assert.Equal(camera, Camera.main.transform.position);
            Assert.NotNull(Host.Find("CityMainPanel/Content/ButtomRight/BtnBuilding"));
            BackOnTheMap();
        }

        [Fact]
        public void LevelUpPanelSendsAWorkerAndTheScaffoldStaysUntilTheTimeIsUp()
        {
            Client.InCity();
            WaitIdle();
            // The first of these buildings that can still go up a level; the order spreads
            // upgrades over several buildings across runs.
            int id = new[] { 4, 5, 3, 1 }.First(b => Row(ServerBuilding(b).CfgId).NextId != 0);
            BuildingCfg row = Row(ServerBuilding(id).CfgId);
            // A copy of every resource, taken before the upgrade charges anything.
            long[] before = Client.Player.Resources.ToArray();
            Act(id, "Upgrade");
            Assert.Equal("Next Level " + (row.Level + 1), Client.Text("LeverUpPanel/Content/Buttom/Content/ImageMoveTip/_TextNextLever"));
            // Only the resources are listed (the building condition is met), each with its mark.
            Assert.Equal("200", Client.Text("LeverUpPanel/Content/Buttom/Scroll View/Viewport/Content/LeverUpItem0/_TextValue"));
            Assert.Equal("ziyuan07", Host.Find("LeverUpPanel/Content/Buttom/Scroll View/Viewport/Content/LeverUpItem1/Content/ImageIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("shengji_dui_01", Host.Find("LeverUpPanel/Content/Buttom/Scroll View/Viewport/Content/LeverUpItem1/Content/ImageOK").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Null(Host.Find("LeverUpPanel/Content/Buttom/Scroll View/Viewport/Content/LeverUpItem2"));
            // The instant-upgrade price is the diamond cost of the upgrade time alone, with an
            // empty resource list.
            Assert.Equal(Singleton<ResConvert>.Instance.GetCostZhuanshi(new System.Collections.Generic.List<sResource>(), row.UpgradeTime).ToString(), Client.Text("LeverUpPanel/Content/Buttom/Content/BtnUpgradeNow/_TextUpgradeNow"));
            Assert.Equal("Time: " + Funcs.ToStrTime(row.UpgradeTime), Client.Text("LeverUpPanel/Content/Buttom/Content/BtnLeverUP/_TextTimeCoast"));

            Client.Click("LeverUpPanel/Content/Buttom/Content/BtnLeverUP");
            Assert.Equal("Upgrade", Client.Text(WorkerRows + "Item0/BtnWork/_TextBtnWork"));
            Client.Click(WorkerRows + "Item0/BtnWork");
            Assert.True(Client.RunUntil(() => Bar(id) == "work_icon_04"));
            // The job costs 200 of resource 1 and 100 of resource 7.
            Assert.Equal(before[1] - 200, Client.Player.Resources[1]);
            Assert.Equal(before[7] - 100, Client.Player.Resources[7]);
            // The server's end time is the start time plus the row's UpgradeTime.
            Assert.Equal(Worker().BegTime + row.UpgradeTime, Worker().EndTime);
            // The scaffold is the BuildEffect2 child under the building's id_x_y object, and it
            // stays until the job ends.
            Assert.NotNull(Host.Find("Buildings/" + id + "_" + ServerBuilding(id).PosX + "_" + ServerBuilding(id).PosY + "/BuildEffect2"));

            SpeedUpToTheEnd(id);
            // After the speed-up the server holds the next row.
            Assert.Equal(row.NextId, ServerBuilding(id).CfgId);
            Assert.Null(Host.Find("Buildings/" + id + "_" + ServerBuilding(id).PosX + "_" + ServerBuilding(id).PosY + "/BuildEffect2"));
            Assert.True(Effect("eff_BuildingComplete2"));
            BackOnTheMap();
        }

        [Fact]
        public void UpgradeNowNeedsTheDiamondsAndFinishesAtOnce()
        {
            Client.InCity();
            WaitIdle();
            int id = new[] { 5, 3, 4, 1 }.First(b => Row(ServerBuilding(b).CfgId).NextId != 0);
            BuildingCfg row = Row(ServerBuilding(id).CfgId);
            // Resource 0 holds the diamonds.
            long diamonds = Client.Player.Resources[0];
            // The rates are read at start-up as written (0.05 a second), whatever the culture; the server charges the same.
            InCommaCulture(() => Singleton<ResConvert>.Instance.Init());
            int price = Singleton<ResConvert>.Instance.GetCostZhuanshi(new System.Collections.Generic.List<sResource>(), row.UpgradeTime);

            // Too few diamonds on the client: the red tip, nothing sent.
            Client.SetResource(0, price - 1);
            Act(id, "Upgrade");
            Client.Click("LeverUpPanel/Content/Buttom/Content/BtnUpgradeNow");
            // The tip appears and the server's row is unchanged, so nothing was sent.
            Assert.Contains("Not enough diamonds", Host.Show(""));
            Client.Run(1);
            Client.SetResource(0, diamonds);
            Assert.Equal(row.ID, ServerBuilding(id).CfgId);

            Act(id, "Upgrade");
            Client.Click("LeverUpPanel/Content/Buttom/Content/BtnUpgradeNow");
            Assert.True(Client.RunUntil(() => CityMain.Instance.GetBuilding(id).cfg.ID == row.NextId && Effect("eff_BuildingComplete")));
            // Exactly the price is charged, and the panel closes once the level changes.
            Assert.Equal(diamonds - price, Client.Player.Resources[0]);
            Assert.Null(Host.Find("LeverUpPanel"));
            BackOnTheMap();
        }

        [Fact]
        public void NeedsBuildBubbleSendsAWorkerWhoseCarDrivesTheRoads()
        {
            Client.InCity();
            WaitIdle();
            // Building 2 starts at level 0 and so shows the needs-build bubble.
            Assert.Equal(0, Row(ServerBuilding(2).CfgId).Level);
            // A car's turn due from earlier work (1.5 s after it arrives) is let pass first.
            Client.Run(2);
            // The bubble is found by its sprite and its button invoked directly, rather than
            // clicked by path.
            TopBubble bubble = TopBubble.items.Values.First(b => b.obj.activeSelf && b.imageValue.sprite.name == "building_bubble_02");
            bubble.btnClick.onClick.Invoke();
            Client.Run(0.2f);
            Assert.Equal("Idle", Client.Text(WorkerRows + "Item0/_TextCenterDesc"));
            Assert.Equal("Hire a new worker", Client.Text(WorkerRows + "Item1/_TextCenterDesc"));
            Client.Click(WorkerRows + "Item0/BtnWork");
            // Both the server's worker and the last worker list must show the upgrade on building
            // 2.
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionBuildingUpgrade && Worker().TargetId == 2 && Msgs.GetMsg<MsgWorkerListRes>().Workers[0].Action == (int)eWorkerAction.WorkerActionBuildingUpgrade));

            // The car starts at (20,25) and ends on the road beside the building.
            GameObject car = null;
            Assert.True(Client.RunUntil(() => (car = Host.Find("WorkerCar(Clone)")) != null));
            // The car first appears within 1.5 of the centre of (20,25), then ends at the centre
            // of (21,25).
            Assert.True(Vector3.Distance(Entity.GetU3DPos(20.5f, 25.5f), car.transform.position) < 1.5f);
            Assert.True(Client.RunUntil(() => Vector3.Distance(Entity.GetU3DPos(21.5f, 25.5f), car.transform.position) < 0.1f));

            // From the panel the busy row shows the building and leads to the speed-up items.
            Act(1, "Upgrade");
            Client.Click("LeverUpPanel/Content/Buttom/Content/BtnLeverUP");
            Assert.Equal("Lv.0 Worker Hut upgrading", Client.Text(WorkerRows + "Item0/OnBuilding/_TextBuildDesc"));
            Assert.Equal("Speed Up", Client.Text(WorkerRows + "Item0/BtnWork/_TextBtnWork"));
            Client.Click(WorkerRows + "Item0/BtnWork");
            // The speed-up panel is titled for the worker's target, building 2, not the tapped
            // building.
            Assert.Equal("Worker Hut Lv.0", Client.Text("UseJiasuPanel/Top/TopBag/_TextName"));
            UseTheHourItem(2);
            Client.Click("WorkersPanel/Top/BtnClose");
            // Once the job ends, the car is hidden.
            Assert.False(car.activeSelf);
            BackOnTheMap();
        }

        [Fact]
        public void SpeedUpItemsListOwnedFirstAndAskBeforeWasting()
        {
            Client.InCity();
            // Starts an upgrade on the first of these buildings that can go up, so the speed-up
            // button appears.
            int id = StartUpgrade(1, 4, 5, 3);
            Act(id, "Speed Up");
            string[] names = Enumerable.Range(0, 3).Select(i => Client.Text(JiasuRows + "UseResItem" + i + "/_TextCenterDesc")).ToArray();
            // The counts must already list owned items (count > 0) before unowned ones. The sort
            // is stable, so [3,0,2] would become [3,2,0] and fail.
            long[] counts = Enumerable.Range(0, 3).Select(i => long.Parse(Client.Text(JiasuRows + "UseResItem" + i + "/_TextCount"))).ToArray();
            Assert.Equal(counts.OrderByDescending(c => c > 0 ? 1 : 0), counts);
            Assert.Contains("Build Speed-up 30m", names);
            // The text follows the clock (every fifth frame): it shows the time left once it has caught up.
            Assert.True(Client.RunUntil(() => Funcs.ToStrTime(Worker().EndTime - STime.GetTimeNow()) == Client.Text("UseJiasuPanel/Top/_TextValue"), 5));

            // A 5 min item on a shorter job asks first; cancelling sends nothing.
            int row = Array.IndexOf(names, "Build Speed-up 5m");
            long owned = Client.Player.ItemCount(1001);
            // Uses the item if owned, otherwise buys it.
            Client.Click(JiasuRows + "UseResItem" + row + "/" + (owned > 0 ? "BtnUse" : "BtnCost"));
            Assert.Contains(" will be wasted. Use it anyway?", Client.Text("UseJisuTipsPanel/Content/Text Cotent/_TextContent"));
            Client.Click("UseJisuTipsPanel/Content/BtnCancel");
            Client.Run(1);
            // After Cancel the item count and the worker's job are unchanged.
            Assert.Equal(owned, Client.Player.ItemCount(1001));
            Assert.Equal((int)eWorkerAction.WorkerActionBuildingUpgrade, Worker().Action);

            // Confirmed: 107 takes the item and 300 s; under 1 s left, both panels close.
            Client.Click(JiasuRows + "UseResItem" + row + "/" + (owned > 0 ? "BtnUse" : "BtnCost"));
            Client.Click("UseJisuTipsPanel/Content/BtnUse");
            Assert.True(Client.RunUntil(() => Host.Find("UseJiasuPanel") == null && Host.Find("UseJisuTipsPanel") == null));
            // The count is checked only when the item was owned, since a bought item does not come
            // from the held stock.
            if (owned > 0) Assert.Equal(owned - 1, Client.Player.ItemCount(1001));
            Assert.True(Client.RunUntil(() => Bar(id) == null && Worker().Action == (int)eWorkerAction.WorkerActionNone && CityMain.Instance.GetBuilding(id).cfg.ID == ServerBuilding(id).CfgId, 30));
            BackOnTheMap();
        }

        [Fact]
        public void TransportFillsTheSlotsThroughAFreeWorker()
        {
            Client.InCity();
            WaitIdle();
            // The canteen has two fuel slots, half full: the two-slot layout.
            SetFuel(3, i => (uint)BuildingFilling.Instance.GetFillingInfo(3).resItems[i].maxResValue / 2);
            Act(3, "Refuel");
            // Two slots select the TwoItem layout and hide the one-slot layout.
            Assert.NotNull(Host.Find("TransportPanel/Content/TwoItem"));
            Assert.Null(Host.Find("TransportPanel/Content/Onetem"));
            FillingInfo info = BuildingFilling.Instance.GetFillingInfo(3);
            FillingRes petrol = info.resItems[0];
            for (int i = 1; i <= 2; i++)
            {
                DragBelowTheFillWithNoStock(info.resItems[i - 1], "TransportPanel/Content/TwoItem/Process/Item" + i + "/Slider" + i, "TransportPanel/Content/TwoItem/Process/Item" + i + "/_TextProcess" + i);
            }
            UnityEngine.UI.Slider slider = Host.Find("TransportPanel/Content/TwoItem/Process/Item1/Slider1").GetComponent<UnityEngine.UI.Slider>();
            // The stock of the first slot's fuel, as the panel reads it.
            int stock = GameMain.Instance.GetResourceValue((eResourceType)petrol.resType);
            // Below the fill: back to the fill; above fill + stock: back to fill + stock.
            slider.value = 0;
            // The text's first number is the fill, give or take 1.
            Assert.InRange(int.Parse(Client.Text("TransportPanel/Content/TwoItem/Process/Item1/_TextProcess1").Split(' ')[0]), petrol.GetCurRes() - 1, petrol.GetCurRes() + 1);
            // One below the upper clamp min(max, fill + stock), so the choice sits inside the
            // range. For max 1000, fill 500 and stock 300, it is 799.
            int chosen = Math.Min(petrol.maxResValue, petrol.GetCurRes() + stock) - 1;
            slider.value = 1;
            Assert.StartsWith(Funcs.GetStringValue((uint)Math.Min(petrol.GetCurRes() + stock, petrol.maxResValue)) + "  /", Client.Text("TransportPanel/Content/TwoItem/Process/Item1/_TextProcess1"));
            // The slider is a fraction of capacity, so chosen / max puts it at chosen.
            slider.value = (float)chosen / petrol.maxResValue;
            // The burn time shown is chosen divided by costSpeed, cut to whole units.
            Assert.Equal(Funcs.ToStrTime((int)(chosen / petrol.costSpeed)), Client.Text("TransportPanel/Content/TwoItem/BigRes/Item1/_TextResTime1"));
            long before = Client.Player.Resources[petrol.resType];
            int fill = petrol.GetCurRes();
            Client.Click("TransportPanel/Content/BtnTranspot");
            Assert.True(Client.RunUntil(() => Bar(3) == "work_icon_06"));
            Assert.Equal((int)eWorkerAction.WorkerActionTransport, Worker().Action);
            // Only the difference between chosen and the fill leaves the stock, within 2 for
            // burning.
            Assert.InRange(before - Client.Player.Resources[petrol.resType], chosen - fill - 2, chosen - fill + 2);

            // With the worker away, a second transport opens the workers panel in transport mode.
            Act(1, "Refuel");
            Assert.NotNull(Host.Find("TransportPanel/Content/Onetem"));
            // With no stock, the slider cannot raise the fill.
            DragBelowTheFillWithNoStock(BuildingFilling.Instance.GetFillingInfo(1).resItems[0], "TransportPanel/Content/Onetem/Process/Item1/SliderOne1", "TransportPanel/Content/Onetem/Process/Item1/_TextOneProcess1");
            Client.Click("TransportPanel/Content/BtnTranspot");
            // Transport mode lists the busy worker as Transporting with no button to press.
            Assert.Equal("Transporting", Client.Text(WorkerRows + "Item0/OnBuilding/_TextBuildDesc"));
            Assert.Null(Host.Find(WorkerRows + "Item0/BtnWork"));
            Client.Click("WorkersPanel/Top/BtnClose");

            // On arrival (205) the slot holds the chosen total, less what burnt since.
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionNone && BuildingFilling.Instance.GetFillingInfo(3).resItems[0].GetCurRes() > chosen - 10, 30));
            Assert.InRange(BuildingFilling.Instance.GetFillingInfo(3).resItems[0].GetCurRes(), chosen - 10, chosen);

            // An empty slot whose slider already stands at 0 sends its own fill of 0, not the
            // amount of the panel opened before.
            SetFuel(3, i => i == 0 ? 0 : (uint)BuildingFilling.Instance.GetFillingInfo(3).resItems[i].maxResValue / 2);
            // Opens and closes both panels first, so an amount from an earlier panel is already
            // set when the last one opens.
            Act(3, "Refuel");
            Client.Click("TransportPanel/Content/Top/BtnClose");
            Act(1, "Refuel");
            Client.Click("TransportPanel/Content/Top/BtnClose");
            Act(3, "Refuel");
            before = Client.Player.Resources[petrol.resType];
            // Only slot 2 moves, to full; slot 1 stays at its 0.
            Host.Find("TransportPanel/Content/TwoItem/Process/Item2/Slider2").GetComponent<UnityEngine.UI.Slider>().value = 1;
            Client.Click("TransportPanel/Content/BtnTranspot");
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionTransport));
            // No petrol is charged, since slot 1 sent its own fill of 0.
            Assert.Equal(before, Client.Player.Resources[petrol.resType]);
            WaitIdle();
            BackOnTheMap();
        }

        [Fact]
        public void BurntOutFuelTurnsTheHeatAndTheDialDown()
        {
            Client.InCity();
            // Gives the headquarters a known half fill before the mixed push.
            SetFuel(1, i => (uint)BuildingFilling.Instance.GetFillingInfo(1).resItems[i].maxResValue / 2);
            // A push whose entry for the canteen holds fewer fuels than its two slots is skipped for
            // it; the headquarters' entry after it still counts.
            FillingRes hq = BuildingFilling.Instance.GetFillingInfo(1).resItems[0];
            MsgBuildMaterialSyn push = new MsgBuildMaterialSyn();
            push.Materials.Add(new sBuildMaterial { Id = 3, Time = Client.Server.Now() });
            // The canteen's entry lists only one fuel, fewer than its two slots.
            push.Materials[0].Materials.Add(new sResource { Type = (uint)BuildingFilling.Instance.GetFillingInfo(3).resItems[0].resType, Value = 1 });
            push.Materials.Add(new sBuildMaterial { Id = 1, Time = Client.Server.Now() });
            // The headquarters' entry sets its single slot to a quarter.
            push.Materials[1].Materials.Add(new sResource { Type = (uint)hq.resType, Value = (uint)hq.maxResValue / 4 });
            Client.Push(Protocol.NmGameBuildMaterialSyn, push);
            // The headquarters reaches the quarter within 2, so the entry after the skipped one
            // was applied.
            Assert.True(Client.RunUntil(() => Math.Abs(BuildingFilling.Instance.GetFillingInfo(1).resItems[0].GetCurRes() - hq.maxResValue / 4) <= 2));
            // Both buildings are refilled to half before the burn checks.
            SetFuel(3, i => (uint)BuildingFilling.Instance.GetFillingInfo(3).resItems[i].maxResValue / 2);
            SetFuel(1, i => (uint)BuildingFilling.Instance.GetFillingInfo(1).resItems[i].maxResValue / 2);
            // The top bar burns down as time passes.
            BuildingTopProgressCtrl top = CityMain.Instance.buildingState.topProgressCtrl;
            // The top bar's fill for building 1, slot 0, is read before and after 5 s.
            float full = top.GetFill(1, 0);
            Client.Run(5);
            Assert.True(top.GetFill(1, 0) < full);
            // The heat flag for building 1 is on while it has fuel.
            Assert.True(CityMain.Instance.city.heatPic.guoluValid[1]);

            // The headquarters' fuel runs out: the server pushes 205, the heat and the dial follow.
            SetServer(p => p.Materials.First(o => o.Id == 1).Time -= 4000);
            Client.Server.Tick();
            Assert.True(Client.RunUntil(() => !CityMain.Instance.city.heatPic.guoluValid[1]));
            Assert.True(BuildingFilling.Instance.GetFillingInfo(1).noFillingRes);
            // The player's synced material for building 1 reads 0.
            Assert.Equal(0u, Client.Player.Materials.First(o => o.Id == 1).Materials[0].Value);

            // Refuelled, it burns again.
            WaitIdle();
            Act(1, "Refuel");
            // Sets the slider to half capacity for the refuel.
            Host.Find("TransportPanel/Content/Onetem/Process/Item1/SliderOne1").GetComponent<UnityEngine.UI.Slider>().value = 0.5f;
            Client.Click("TransportPanel/Content/BtnTranspot");
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionTransport));
            // Waits, with a limit of 30, until the transport ends and the heat is back on.
            Assert.True(Client.RunUntil(() => Worker().Action == (int)eWorkerAction.WorkerActionNone && CityMain.Instance.city.heatPic.guoluValid[1], 30));
            BackOnTheMap();
        }

        [Fact]
        public void ExpediteAddsTheGainAndRepairRestoresDurability()
        {
            Client.InCity();
            // Reads the server's expedite entry for building 5 afresh on each call.
            sResourceExpedite Exp() => Client.Server.Inspect(state => state.Players[Login.Instance.playerId].Expedites.First(e => e.Id == 5));
            int percent = Exp().Percent;
            long stock = Client.Player.Resources[1];
            // The gain is the last value in the building row's ability_value.
            int gain = int.Parse(Row(ServerBuilding(5).CfgId).ability_value.Split(';').Last());
            // A worn building shows Repair instead of Expedite, so a repair runs first and the
            // stock is read again.
            Act(5, Exp().Durable < 100 ? "Repair" : "Expedite");
            if (Host.Find("ActionFixedPanel") != null)
            {
                Client.Click("ActionFixedPanel/Top/BtnStart");
                Assert.True(Client.RunUntil(() => Exp().Durable == 100));
                stock = Client.Player.Resources[1];
                Act(5, "Expedite");
            }
            // The panel shows the percent, full durability and the gain.
            Assert.Equal(percent + "%", Client.Text("ActionJisuPanel/Top/_TextCglValue"));
            Assert.Equal("100%", Client.Text("ActionJisuPanel/Top/_TextNaijiuValue"));
            Assert.Equal(gain.ToString(), Client.Text("ActionJisuPanel/Top/_TextResValue"));
            Client.Click("ActionJisuPanel/Top/BtnStart");
            // Waits for the gain tip and the FastSpeed object.
            Assert.True(Client.RunUntil(() => Host.Show("").Contains("Materials + " + gain) && Host.Find("FastSpeed") != null));
            Assert.Equal(stock + gain, Client.Player.Resources[1]);
            // Each expedite takes 10 off the server's Percent.
            Assert.Equal(percent - 10, Exp().Percent);

            // Durable < 100: the repair action replaces the expedite, with its cost.
            Assert.True(Client.RunUntil(() => CityMain.Instance.GetBuilding(5).isNeedFixed));
            // With no synced entry for the building, the repair panel keeps its earlier values.
            var synced = Msgs.GetMsg<MsgPlayerData3Res>().Expedites;
            sResourceExpedite entry = synced.First(e => e.Id == 5);
            synced.RemoveAt(synced.ToList().IndexOf(entry));
            Act(5, "Repair");
            Assert.NotNull(Host.Find("ActionFixedPanel"));
            Client.Click("ActionFixedPanel/Top/BtnClose");
            synced.Add(entry);
            // The config rates read the same under a culture that writes decimals with a comma.
            InCommaCulture(() => Act(5, "Repair"));
            // Repair costs gain / 10 with integer division, so a gain of 250 would cost 25.
            Assert.Equal((gain / 10).ToString(), Client.Text("ActionFixedPanel/Top/BtnStart/_TextCostValue"));
            // One expedite left durability at 90.
            Assert.Equal("Durability:90%", Client.Text("ActionFixedPanel/Top/_TextNaijiu"));
            stock = Client.Player.Resources[1];
            Client.Click("ActionFixedPanel/Top/BtnStart");
            Assert.True(Client.RunUntil(() => Exp().Durable == 100 && !CityMain.Instance.GetBuilding(5).isNeedFixed));
            Assert.Equal(stock - gain / 10, Client.Player.Resources[1]);

            // Worn out on the server (Durable 0): Result false and the failure effect.
            SetServer(p => p.Expedites.First(e => e.Id == 5).Durable = 0);
            Act(5, "Expedite");
            Client.Click("ActionJisuPanel/Top/BtnStart");
            Assert.True(Client.RunUntil(() => Effect("eff_jiasushibai(")));
            SetServer(p => p.Expedites.First(e => e.Id == 5).Durable = 100);

            // Expedite and repair until Percent is below 20: then the red tip, and nothing is sent.
            while (Exp().Percent >= 20)
            {
                Act(5, "Expedite");
                Client.Click("ActionJisuPanel/Top/BtnStart");
                Assert.True(Client.RunUntil(() => CityMain.Instance.GetBuilding(5).isNeedFixed));
                Act(5, "Repair");
                Client.Click("ActionFixedPanel/Top/BtnStart");
                Assert.True(Client.RunUntil(() => !CityMain.Instance.GetBuilding(5).isNeedFixed));
            }
            stock = Client.Player.Resources[1];
            Act(5, "Expedite");
            Client.Click("ActionJisuPanel/Top/BtnStart");
            // The low-level tip shows and resource 1 is unchanged, so nothing was sent.
            Assert.Contains("急速等级过低", Host.Show(""));
            Client.Run(1);
            Assert.Equal(stock, Client.Player.Resources[1]);
            // With no synced entry for the building, Start shows the same tip and sends nothing.
            entry = synced.First(e => e.Id == 5);
            synced.RemoveAt(synced.ToList().IndexOf(entry));
            Act(5, "Expedite");
            Client.Click("ActionJisuPanel/Top/BtnStart");
            Assert.Contains("急速等级过低", Host.Show(""));
            synced.Add(entry);
            Client.Run(1);
            Assert.Equal(stock, Client.Player.Resources[1]);
            BackOnTheMap();
        }
    }
}
