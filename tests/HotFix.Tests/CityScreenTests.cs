/*
 * Drives the running client in its city scene through a scripted host. It checks HUD texts against
 * the server's player data and checks that the HUD buttons open their panels. It also covers the
 * HUD layout states, camera panning and zoom limits, timed tips, message-box callbacks, English
 * localization, a stored settings toggle and client time under a shifted server clock. Do, Drag,
 * PushWorker, ClickAction and Reconnect wrap host and server calls so each test reads as user
 * actions. Tests that change shared state (HUD state, camera, wheel, panels, server clock or
 * player fields) put it back in finally blocks, so the next test starts from the default city.
 */
using System;
using System.Linq;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The HUD, the camera, tips and message boxes, localization, settings and the server time.</summary>
    public class CityScreenTests
    {
        private const string Hud = "CityMainPanel/Content/";

        private static CfgManager Cfg
        {
            get { return Singleton<CfgManager>.Instance; }
        }

        private static Camera MainCamera
        {
            get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
        }

        /// <summary>
        /// A path counts as shown only when Host.Find returns an object, so the assertions treat
        /// hidden parts as not found.
        /// </summary>
        private static bool Shown(string path)
        {
            return Host.Find(path) != null;
        }

        /// <summary>
        /// Each command is followed by one 0.05-second frame, so its effect is visible before the
        /// next command runs; a Drag (one press, five moves, one release) therefore spans seven
        /// frames, 0.35 seconds.
        /// </summary>
        private static void Do(string command)
        {
            Host.Execute(command);
            Host.Frame(0.05f);
        }

        /// <summary>A press at from, moves in steps to to, a release there.</summary>
        private static void Drag(float x0, float y0, float x1, float y1, string where = "")
        {
            Do("press " + x0 + " " + y0 + where);
            // Five equal steps: for 900 to 700 the x values are 860, 820, 780, 740 and 700.
            for (int i = 1; i <= 5; i++) Do("move " + (x0 + (x1 - x0) * i / 5) + " " + (y0 + (y1 - y0) * i / 5));
            Do("release " + x1 + " " + y1);
        }

        private static void PushWorker(sWorker worker)
        {
            // Wraps a single worker in a sync message and pushes it under the worker-sync
            // protocol, the same way a server update arrives.
            MsgWorkerSyn push = new MsgWorkerSyn();
            push.Workers.Add(worker);
            Client.Push(Protocol.NmGameWorkerSyn, push);
        }

        /// <summary>Clicks the action menu's button named by the action's localized name.</summary>
        private static void ClickAction(int actionId)
        {
            // The button is found by its label, so the lookup key is the localized name from the
            // action's config row.
            string name = LocalizationMgr.Instance.GetStr(Cfg.GetData<BuildingActionCfg>(actionId).name);
            Assert.True(Client.RunUntil(() => Host.Show("BuildingActions").Contains("/_TextName text=\"" + name + "\"")));
            // First takes the earliest matching line, so if two items share a label the first one
            // listed is clicked.
            string line = Host.Show("BuildingActions/Items").Split('\n').First(l => l.Contains("/_TextName text=\"" + name + "\""));
            Client.Click(line.Substring(0, line.IndexOf("/_TextName")));
        }

        private static void Reconnect()
        {
            // Dropping the game connections makes the client reconnect; the wait allows up to 30,
            // and InCity returns the client to the city before the caller goes on.
            Client.Server.DropGameConnections();
            Assert.True(Client.RunUntil(() => _NetWork.isReconnet, 30));
            Client.InCity();
        }

        [Fact]
        public void HudShowsThePlayerAndItsButtonsOpenTheirPanels()
        {
            Client.InCity();
            GameServer.Player player = Client.Player;
            // Resource 0 is shown with N0 formatting (group separators, no decimals); resources 1
            // to 7 go through Funcs.GetStringValue on their uint value.
            Assert.Equal(player.Resources[0].ToString("N0"), Client.Text(Hud + "Top/BtnDianjuan/_TextDianjuan"));
            for (int n = 1; n <= 7; n++)
            {
                Assert.Equal(Funcs.GetStringValue((uint)player.Resources[n]), Client.Text(Hud + "Top/ResContent/Item" + n + "/BtnRes" + n + "/_TextRes" + n));
            }
            Assert.Equal(player.Name, Client.Text(Hud + "Top/BtnVip/_TextVip"));
            // Population reads "current / max", each part a whole number or a number with one
            // decimal and K, for example "3 / 12.5K".
            Assert.Matches(@"^\d+(\.\dK)? / \d+(\.\dK)?$", Client.Text(Hud + "Top/BtnRenKou/_TextRenKou"));
            // Busy over total: busy counts workers whose action is not None, so 2 busy out of 5
            // gives "2/5".
            Assert.Equal(player.Workers.Count(w => w.Action != (int)eWorkerAction.WorkerActionNone) + "/" + player.Workers.Count, Client.Text(Hud + "TopLeftMenus/Workers/BtnWorkers/_TextWorkers"));
            // The build-tip badge must equal whatever RefreshTips returns at this moment.
            Assert.Equal(BuildingGroupPanel.Instance.RefreshTips().ToString(), Client.Text(Hud + "ButtomRight/BtnBuilding/_ImageBuildTip/_TextBuildTip"));

            Client.Click(Hud + "ButtomRight/BtnBuilding");
            Assert.True(Shown("BuildingGroupPanel"));
            BuildingGroupPanel.Instance.Hide();
            Client.Click(Hud + "ButtomRight/BtnMenu");
            Assert.True(Shown("ItemBagPanel"));
            ItemBagPanel.Instance.Hide();
            for (int n = 1; n <= 7; n++)
            {
                Client.Click(Hud + "Top/ResContent/Item" + n + "/BtnRes" + n);
                Assert.True(Shown("ResInfoPanel"));
                ResInfoPanel.Instance.Hide();
            }
            Client.Click(Hud + "Top/BtnRenKou");
            Assert.True(Shown("RenkouInfoPanel"));
            RenkouInfoPanel.Instance.Hide();
            Client.Click(Hud + "TopLeftMenus/Workers/BtnWorkers");
            Assert.True(Shown("WorkersPanel"));
            // Opening from the HUD button selects the explore action in the workers panel.
            Assert.Equal(eWorkerAction.WorkerActionExplore, WorkersPanel.Instance.workerAction);
            WorkersPanel.Instance.Hide();

            Client.Click(Hud + "ButtomRight/BtnHero");
            // The hero button shows a tip rather than a panel; the expected text is localization
            // row 2990.
            Assert.Contains("text=\"" + LocalizationMgr.Instance.GetStr(2990) + "\"", Host.Show("TipsPanel"));

            // The heat map opens with its own layout and closes back to the full one.
            Client.Click(Hud + "Top/BtnWenduZhizheng");
            Assert.True(CityMain.Instance.city.heatPic.IsOpen());
            Assert.True(Shown("HotTipsPanel"));
            Assert.False(Shown(Hud + "Top/BtnWenduZhizheng"));
            Assert.False(Shown(Hud + "ButtomRight/BtnHero"));
            Client.Click(Hud + "Top/BtnWenduBack");
            Assert.False(CityMain.Instance.city.heatPic.IsOpen());
            Assert.False(Shown("HotTipsPanel"));
            Assert.True(Shown(Hud + "ButtomRight/BtnHero"));
            Assert.True(Shown(Hud + "Top/BtnVip/_TextVip"));
        }

        [Fact]
        public void HudLayoutsAndTheWayBackToBase()
        {
            Client.InCity();
            CityMainPanel hud = CityMainPanel.Instance;
            try
            {
                // Each state gives a different layout, as asserted below: state 1 keeps only the
                // workers button, state 2 adds Top without Buttom, state 97 leaves only the
                // building button, state 98 has the menus off, and state 99 is the full layout.
                hud.ShowWithState(1);
                Assert.True(Shown(Hud + "TopLeftMenus/Workers/BtnWorkers"));
                Assert.False(Shown(Hud + "Top"));
                Assert.False(Shown(Hud + "TopLeftMenus/Armys/BtnArmys"));
                Assert.False(Shown(Hud + "ButtomRight"));
                hud.ShowWithState(2);
                Assert.True(Shown(Hud + "Top"));
                Assert.True(Shown(Hud + "TopLeftMenus/Workers/BtnWorkers"));
                Assert.False(Shown(Hud + "Buttom"));
                hud.ShowWithState(97);
                Assert.True(Shown(Hud + "ButtomRight/BtnBuilding"));
                Assert.False(Shown(Hud + "ButtomRight/BtnMenu"));
                Assert.False(Shown(Hud + "TopLeftMenus"));
                Assert.False(Shown(Hud + "Top/BtnVip"));

                // With the menus off (98) the pointer stays hidden however far the camera is.
                hud.ShowWithState(98);
                Assert.False(Shown(Hud + "ButtomRight"));
                Assert.True(Shown(Hud + "Top"));
                MainCamera.transform.position = GameDefine.CameraDefaultPostion + new Vector3(30, 0, 0);
                Client.Run(0.5f);
                Assert.False(Shown(Hud + "Center/BackZhujidi"));

                hud.ShowWithState(99);
                Assert.True(Shown(Hud + "Top/BtnVip"));
                Assert.True(Shown(Hud + "TopLeftMenus/Armys/BtnArmys"));
                Assert.True(Shown(Hud + "ButtomRight/BtnMenu"));
                Assert.True(Shown(Hud + "Buttom"));
                // In the full layout the back pointer first appears between an x offset of 18 and
                // 19 from the default position, and at 19 it shows _TextBack2 rather than
                // _TextBack1.
                MainCamera.transform.position = GameDefine.CameraDefaultPostion + new Vector3(18, 0, 0);
                Client.Run(0.5f);
                Assert.False(Shown(Hud + "Center/BackZhujidi"));
                MainCamera.transform.position = GameDefine.CameraDefaultPostion + new Vector3(19, 0, 0);
                Client.Run(0.5f);
                Assert.True(Shown(Hud + "Center/BackZhujidi/BtnBackZhujidi/_TextBack2"));
                Assert.False(Shown(Hud + "Center/BackZhujidi/BtnBackZhujidi/_TextBack1"));
                Client.Click(Hud + "Center/BackZhujidi/BtnBackZhujidi");
                // The click snaps the camera exactly to the default position, and within 0.5
                // seconds the pointer is gone again.
                Assert.Equal(GameDefine.CameraDefaultPostion, MainCamera.transform.position);
                Client.Run(0.5f);
                Assert.False(Shown(Hud + "Center/BackZhujidi"));
            }
            finally
            {
                // Restores the full layout and the default camera even if an assertion failed.
                hud.ShowWithState(99);
                MainCamera.transform.position = GameDefine.CameraDefaultPostion;
            }
        }

        [Fact]
        public void DraggingPansTheCameraAndTheWheelZooms()
        {
            Client.InCity();
            Camera camera = MainCamera;
            try
            {
                camera.transform.position = GameDefine.CameraDefaultPostion;
                Client.Run(0.5f);
                // Dragging the map left moves the camera right by the dragged world distance, and
                // it goes on gliding for a while after the release.
                Vector3 start = camera.transform.position;
                // World units per screen pixel, assuming 720 pixels of screen height, since
                // orthographicSize is half the view height. With a size of 10, units is about
                // 0.0278, so the 200-pixel drag is accepted anywhere from about 2.78 to 6.67.
                float units = camera.orthographicSize / 360f;
                Drag(900, 360, 700, 360);
                float dragged = camera.transform.position.x - start.x;
                Assert.InRange(dragged, 200 * units * 0.5f, 200 * units * 1.2f);
                Assert.Equal(start.y, camera.transform.position.y, 3);
                Client.Run(0.2f);
                float glided = camera.transform.position.x;
                // After the release the camera must still be moving on beyond the distance that
                // was dragged.
                Assert.True(glided > start.x + dragged);
                Client.Run(5);
                float stopped = camera.transform.position.x;
                Client.Run(1);
                // After five seconds the glide has to be over: x must not change during one more
                // second.
                Assert.Equal(stopped, camera.transform.position.x);

                // A press on UI does not pan.
                Drag(900, 360, 300, 360, " ui");
                Client.Run(1);
                Assert.Equal(stopped, camera.transform.position.x);

                // The camera stays on the map.
                for (int i = 0; i < 6; i++) Drag(1200, 100, 100, 700);
                Client.Run(5);
                Assert.Equal(126f, camera.transform.position.x);
                Assert.Equal(-34f, camera.transform.position.y);

                // The wheel zooms within 6..14.2.
                for (int i = 0; i < 60; i++) Do("scroll 1");
                Assert.Equal(6f, camera.orthographicSize, 3);
                for (int i = 0; i < 60; i++) Do("scroll -1");
                Assert.Equal(14.2f, camera.orthographicSize, 3);
            }
            finally
            {
                // Resets the wheel input before putting the camera back.
                Do("scroll 0");
                camera.transform.position = GameDefine.CameraDefaultPostion;
                Client.Run(0.5f);
            }
        }

        [Fact]
        public void TipsFadeAndMessageBoxesCallTheChosenButton()
        {
            Client.InCity();
            // The red tip lasts 0.5 seconds and the white one 3, so at 1.2 seconds only white
            // remains, and at 3.7 seconds both are gone.
            TipsPanel.Instance.ShowRedTip("red tip", 0.5f);
            TipsPanel.Instance.ShowTip("white tip", 3f);
            string tips = Host.Show("TipsPanel/Items");
            Assert.Contains("text=\"red tip\"", tips);
            Assert.Contains("text=\"white tip\"", tips);
            Client.Run(1.2f);
            Assert.DoesNotContain("red tip", Host.Show("TipsPanel/Items"));
            Assert.Contains("white tip", Host.Show("TipsPanel/Items"));
            Client.Run(2.5f);
            Assert.DoesNotContain("white tip", Host.Show("TipsPanel/Items"));

            TipsPanel.Instance.ShowWaitTip("wait", Color.white);
            // The wait tip's loading image turns: its rotation must differ after 0.3 seconds.
            Quaternion turned = Host.Find("TipsPanel/Wiat/_ImageLoad").transform.rotation;
            Client.Run(0.3f);
            Assert.NotEqual(turned, Host.Find("TipsPanel/Wiat/_ImageLoad").transform.rotation);
            TipsPanel.Instance.HideWaitTip();
            Assert.False(Shown("TipsPanel/Wiat"));

            // Each callback appends a tag, so one final assertion checks both which buttons ran
            // and in what order.
            string chosen = "";
            // The one-button box takes custom button text ("Yes") and shows no two-button OK.
            MessageBox.Show("one", () => chosen += "ok1", "title", "Yes");
            Assert.Equal("Yes", Client.Text("MessageBox/Content/BtnOneOK/TextBtnOne"));
            Assert.False(Shown("MessageBox/Content/BtnTwo_OK"));
            Client.Click("MessageBox/Content/BtnOneOK");
            Assert.Equal("ok1", chosen);
            Assert.False(Shown("MessageBox"));

            MessageBox.ShowTwoBtn("two", () => chosen += ",ok2", () => chosen += ",cancel2");
            Assert.False(Shown("MessageBox/Content/BtnOneOK"));
            // Cancel appends ",cancel2". The close button on the next box (shown with true as the
            // last argument) runs neither callback, as the final "ok1,cancel2,ok2" proves.
            Client.Click("MessageBox/Content/BtnTwo_Cance");
            MessageBox.ShowTwoBtn("two", () => chosen += ",ok2", () => chosen += ",cancel2", "", "OK", "Cancel", true);
            Client.Click("MessageBox/Content/BtnClose");
            MessageBox.ShowTwoBtn("two", () => chosen += ",ok2", () => chosen += ",cancel2");
            Client.Click("MessageBox/Content/BtnTwo_OK");
            Assert.Equal("ok1,cancel2,ok2", chosen);
            Assert.False(Shown("MessageBox"));
        }
    
        [Fact]
        public void TextsSetFromTheTablesAreEnglish()
        {
            Client.InCity();
            // The rest of the test relies on English being the active language.
            Assert.Equal(eLanguageType.English, LocalizationMgr.Instance.type);
            BuildingGroupPanel.Instance.Show();
            Host.Show("BuildingGroupPanel");
            BuildingGroupPanel.Instance.Hide();
            Client.Click(Hud + "ButtomRight/BtnHero");
            // Under English, GetStr returns the row's Eng column; here that is row 2990.
            Assert.Contains("text=\"" + Cfg.localizationCfg_Map[2990].Eng + "\"", Host.Show("TipsPanel"));
            // The task bar's text comes from the condition's row, in English.
            TaskConditionCfg task = Cfg.GetData<TaskConditionCfg>(Client.Player.Chapter.Tasks.First(t => t.Status == 1).CfgId);
            string taskText = Client.Text(Hud + "Buttom/TaskContent/_TextTask");
            // Text with color markup is skipped. Otherwise it must end with the row's English
            // format string, with {0} filled by targetValue and {1} by the localized building type
            // name.
            if (!taskText.Contains("<color")) Assert.EndsWith(string.Format(Cfg.localizationCfg_Map[task.desc].Eng, task.targetValue, LocalizationMgr.Instance.GetStr(Cfg.GetData<BuildingTypeCfg>(task.targetID).name)), taskText);
            // No CJK ideograph may appear anywhere in the dumped HUD.
            Assert.DoesNotMatch(@"\p{IsCJKUnifiedIdeographs}", Host.Show(Hud.TrimEnd('/')));
            // GetEng looks a row up by its Chinese text; text without a row comes back unchanged,
            // and GetStr(-1) gives an empty string.
            Assert.Equal(Cfg.localizationCfg_Map.Values.First(r => r.Ch == "需要时间:").Eng, LocalizationMgr.Instance.GetEng("需要时间:"));
            Assert.Equal("no row", LocalizationMgr.Instance.GetEng("no row"));
            Assert.Equal("", LocalizationMgr.Instance.GetStr(-1));

            // A panel's own texts: one whose Chinese has a row is swapped (hidden ones too), others stay.
            localizationCfg row = Cfg.localizationCfg_Map[2990];
            // A panel object with three texts: A holds a row's Chinese, B holds text with no row,
            // and C is inactive but also holds the row's Chinese.
            GameObject go = GameObject.CreatePlaceholder("LocalizeCheck");
            go.transform.Find("Content/A").GetComponent<Text>().text = row.Ch;
            go.transform.Find("Content/B").GetComponent<Text>().text = "没有这一行";
            go.transform.Find("Content/C").gameObject.SetActive(false);
            go.transform.Find("Content/C").GetComponent<Text>().text = row.Ch;
            try
            {
                // Init runs the panel's own localization pass, which must swap A and the hidden C
                // to English and leave B as it is.
                new MessageBox().Init(go, 6);
                Assert.Equal(row.Eng, go.transform.Find("Content/A").GetComponent<Text>().text);
                Assert.Equal("没有这一行", go.transform.Find("Content/B").GetComponent<Text>().text);
                Assert.Equal(row.Eng, go.transform.Find("Content/C").GetComponent<Text>().text);
            }
            finally
            {
                // Removes the test object even if an assertion failed.
                UnityEngine.Object.Destroy(go);
            }
        }

        [Fact]
        public void TheExpediteToggleIsStoredAndReadBack()
        {
            Client.InCity();
            // The first expedite entry with Durable of at least 100; its Id is used as a building
            // id.
            sResourceExpedite expedite = Client.Player.Expedites.First(e => e.Durable >= 100);
            Building building = CityMain.Instance.GetBuilding(expedite.Id);
            // A missing key counts as off; before is the stored state ahead of any click.
            bool before = PlayerPrefs.GetInt("ShowResExpedite", 0) > 0;
            try
            {
                Client.TapBuilding(building.id);
                ClickAction(6);
                Assert.True(Shown("ActionJisuPanel"));
                // bool concatenates as "True" or "False", so the toggle dump must show the stored
                // state.
                Assert.Contains("isOn=" + before, Host.Show("ActionJisuPanel/Top/ToggleShowCgl"));
                Client.Click("ActionJisuPanel/Top/ToggleShowCgl");
                // A default of -1 means the key must now exist; after one click it holds the
                // opposite of before, for example 1 if it was off.
                Assert.Equal(before ? 0 : 1, PlayerPrefs.GetInt("ShowResExpedite", -1));
                // The prefs file named by HOTFIX_PREFS_FILE must contain the key, which shows the
                // value was written to disk.
                Assert.Contains("\"ShowResExpedite\"", System.IO.File.ReadAllText(Environment.GetEnvironmentVariable("HOTFIX_PREFS_FILE")));
                Client.Click("ActionJisuPanel/Top/BtnClose");
                Assert.False(Shown("ActionJisuPanel"));

                // Reopened, the panel reads the stored value back.
                Client.TapBuilding(building.id);
                ClickAction(6);
                Assert.Contains("isOn=" + !before, Host.Show("ActionJisuPanel/Top/ToggleShowCgl"));
                Client.Click("ActionJisuPanel/Top/ToggleShowCgl");
                // The second click flips the value back, and reading through SetingManager
                // confirms it uses the same key.
                Assert.Equal(before ? 1 : 0, SetingManager.Instance.GetInt(eSetingKeys.ShowResExpedite));
            }
            finally
            {
                // Closes the panel and the action menu even if the test failed.
                ActionJisuPanel.Instance.Hide();
                CityMain.Instance.buildingActions.HideView(false);
            }
        }

        [Fact]
        public void ClientTimeCountsFromTheServersClock()
        {
            Client.InCity();
            // Two hours on the server burn out every fuel slot: the fuel and the population clock are put back after.
            GameServer.Player me = Client.Player;
            // Saves each material's Time and fuel values and the population time, so the finally
            // block can undo the two-hour jump.
            int[] times = me.Materials.Select(m => m.Time).ToArray();
            uint[][] fuel = me.Materials.Select(m => m.Materials.Select(r => r.Value).ToArray()).ToArray();
            int populationTime = me.PopulationTime;
            try
            {
                // The server's clock is two hours ahead of this machine's: the reload's 23 reply
                // brings the client onto it.
                Client.Server.ClockOffset = 7200;
                Reconnect();
                // After the reload the client's clock must be within one second of the server's
                // shifted clock.
                Assert.InRange(STime.GetTimeNow() - Client.Server.Now(), -1, 1);

                // A three-second upgrade on the main building, pushed as the server would: its
                // bar counts the three seconds, not two hours, and ends on time.
                int now = Client.Server.Now();
                sWorker worker = Client.Player.Workers[0];
                // A copy of worker 0's type is set to upgrade target 1 from now to now + 3, on
                // server time.
                PushWorker(new sWorker { Type = worker.Type, Action = (int)eWorkerAction.WorkerActionBuildingUpgrade, TargetId = 1, BegTime = now, EndTime = now + 3 });
                // Waits for a 00:00:0x timer, then requires 1 to 3 seconds left, which shows the
                // bar counts against server time and not against the local clock two hours behind.
                Assert.True(Client.RunUntil(() => Host.Show("BuildingState/ButtomTips").Contains("text=\"00:00:0")));
                Assert.Matches("text=\"00:00:0[1-3]\"", Host.Show("BuildingState/ButtomTips"));
                Client.Click(Hud + "TopLeftMenus/Workers/BtnWorkers");
                Client.Run(0.1f);
                // The workers panel must show the same remaining duration.
                Assert.Matches("持续时间:00:00:0[1-3]", Host.Show("WorkersPanel"));
                WorkersPanel.Instance.Hide();
                // Within six, the bar must stop showing any 00:00 timer, because the upgrade has
                // ended.
                Assert.True(Client.RunUntil(() => !Host.Show("BuildingState/ButtomTips").Contains("text=\"00:00"), 6));
                // Pushing the original worker back resets the HUD's busy count to 0.
                PushWorker(worker);
                Assert.True(Client.RunUntil(() => CityMainPanel.Instance.textWorkers.text.StartsWith("0/")));
            }
            finally
            {
                // Resets the clock offset, restores the saved fuel, times and population time on
                // the server, then reconnects so the client reloads them.
                Client.Server.ClockOffset = 0;
                Client.Server.Change(state =>
                {
                    for (int i = 0; i < times.Length; i++)
                    {
                        me.Materials[i].Time = times[i];
                        for (int j = 0; j < fuel[i].Length; j++) me.Materials[i].Materials[j].Value = fuel[i][j];
                    }
                    me.PopulationTime = populationTime;
                });
                Reconnect();
            }
        }
    }
}
