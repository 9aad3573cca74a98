/*
 * Exercises the city overlays by driving a running client against an in-process server, which is
 * reached through Client.Server. Each test first calls Client.InCity, either directly or through
 * NextNode. The tests then change server state, push sync messages, click UI paths and wait on the
 * client with RunUntil. ChangeBuilding is the shared way to alter a building: it edits server
 * state, pushes a copy and blocks until the client holds the same bytes. Tests that change
 * buildings, resources or the reward time put the saved values back in finally blocks, so that
 * later tests start from the same city. Request, Bubble, Bar and Mark read results: a reply code,
 * a shown top bubble, a shown bottom bar and an unlock-panel mark.
 */
using System;
using System.Linq;
using Google.Protobuf;
using GameWork;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>Big-node unlock, the heat map, the lightning tower and the building status overlay.</summary>
    public class CityOverlayTests
    {
        /// <summary>
        /// Path prefix under the unlock panel, shared by the condition texts, the marks and the
        /// BtnJieSuo button.
        /// </summary>
        private const string Panel = "UnLockNodePanel/Content/Buttom/Content/";

        private static CfgManager Cfg { get { return Singleton<CfgManager>.Instance; } }

        /// <summary>Changes a building on the server and pushes it (200), as the server does after a change.</summary>
        private static void ChangeBuilding(int id, Action<sBuilding> change)
        {
            // Filled inside the server callback, so it serializes the building after the change is
            // applied.
            byte[] bytes = null;
            Client.Server.Change(state =>
            {
                sBuilding b = state.Players[Login.Instance.playerId].Building(id);
                change(b);
                bytes = b.ToByteArray();
            });
            MsgBuildingSyn syn = new MsgBuildingSyn();
            // A fresh message object merged from the bytes, so the pushed building is a separate
            // object from the one in server state.
            sBuilding copy = new sBuilding();
            copy.MergeFrom(bytes);
            syn.Buildings.Add(copy);
            Client.Push(Protocol.NmGameBuildingSyn, syn);
            // Waits until the client's building serializes byte-for-byte like the server's, so
            // callers read client state only after the push has landed; the test fails if that
            // never happens.
            Assert.True(Client.RunUntil(() => CityMain.Instance.GetBuilding(id).data.ToByteArray().SequenceEqual(bytes)));
        }

        /// <summary>Sends a request as the client does and returns the error code of its reply.</summary>
        private static int Request(Protocol proto)
        {
            // Nullable so that "no reply yet" differs from a reply with code 0.
            int? code = null;
            Action<NetArgs> seen = args => code = args.errocode;
            // The listener is registered before sending, so a reply handled during the first pump
            // is not missed.
            _Event.AddListener((int)proto, seen);
            try
            {
                // The request goes out with no body, bypassing any check the UI would make before
                // sending.
                _NetWork.Send((int)proto, null);
                Assert.True(Client.RunUntil(() => code != null));
                return code.Value;
            }
            finally
            {
                // Removed even when the wait fails, so a later request on the same protocol does
                // not write into this closure.
                _Event.RemoveListener((int)proto, seen);
            }
        }

        /// <summary>The path of the shown top bubble with this sprite, or null.</summary>
        private static string Bubble(string sprite)
        {
            // Skips hidden bubbles and bubbles with no sprite; returns the first match as a path
            // that Client.Click and Host.Find accept.
            return TopBubble.items.Values.Where(b => b.obj.activeInHierarchy && b.imageValue.sprite != null && b.imageValue.sprite.name == sprite)
                .Select(b => "BuildingState/TopBubbles/" + b.obj.name).FirstOrDefault();
        }

        /// <summary>The shown bottom bar of a building, or null.</summary>
        private static ButtomProgress Bar(int bid)
        {
            // A bar counts only while active and bound to data for this building id.
            return ButtomProgress.items.FirstOrDefault(b => b.obj.activeInHierarchy && b.GetData() != null && b.GetData().bID == bid);
        }

        private static int GameConfig(int id)
        {
            // GameConfig values are stored as text; int.Parse throws if the entry is not a plain
            // integer.
            return int.Parse(Cfg.GetData<GameConfigCfg>(id).Cfg);
        }

        /// <summary>The mark beside condition n (1 level, 2 cost) of the unlock panel.</summary>
        private static string Mark(int n)
        {
            // The tests read "shengji_dui_01" as a met condition and "shengji_cuo_01" as an unmet
            // one.
            return Host.Find(Panel + "ItemContent/Item" + n + "/Content/_ImageOK" + n).GetComponent<Image>().sprite.name;
        }

        // ---- Big-node unlock ----

        /// <summary>The big node the marker offers, once the client is in the city.</summary>
        private static BigNodeCfg NextNode()
        {
            Client.InCity();
            // BigNode ids start at 1, so with 3 nodes unlocked the offered node is id 4, and
            // callers take count = next.ID - 1.
            return Cfg.GetData<BigNodeCfg>(CityMain.Instance.city.BigNodeCount + 1);
        }

        [Fact]
        public void UnlockingTheNextBigNodeAddsItsPlots()
        {
            BigNodeCfg next = NextNode();
            City city = CityMain.Instance.city;
            // The headquarters is building 1; its CfgId is saved so that finally can restore it.
            int count = next.ID - 1, hqCfg = Client.Player.Building(1).CfgId;
            try
            {
                // The tests set the headquarters level through CfgId as 100 + level; for example,
                // a needLevel of 7 gives CfgId 107.
                ChangeBuilding(1, b => b.CfgId = 100 + next.needLevel);
                // Resource 7 is raised only when short, and the balance is read afterwards so the
                // deduction can be checked exactly.
                if (Client.Player.Resources[7] < next.needCost) Client.SetResource(7, next.needCost);
                long coins = Client.Player.Resources[7];
                // Node positions are in 8-cell blocks; pos_x 2 covers cells 16 to 23, and its
                // first cell must not be registered yet.
                Assert.False(city.NodeIsRigter(next.pos_x * 8, next.pos_y * 8));

                Client.Click("BigNodeUnLock/Content/BtUnLock");
                Assert.Equal(Singleton<LocalizationMgr>.Instance.GetStr(999) + " " + next.needLevel, Client.Text(Panel + "ItemContent/Item1/_TextValue1"));
                Assert.Equal(next.needCost.ToString(), Client.Text(Panel + "ItemContent/Item2/_TextValue2"));
                Assert.Equal("shengji_dui_01", Mark(1));
                Assert.Equal("shengji_dui_01", Mark(2));
                Client.Click(Panel + "BtnJieSuo");
                // Pressing unlock closes the panel at once, before the server reply arrives.
                Assert.Null(Host.Find("UnLockNodePanel"));

                // The client's node count changes only after the server's reply, so the test polls
                // for it.
                Assert.True(Client.RunUntil(() => city.BigNodeCount == count + 1));
                // Every one of the 64 cells in the new block must end in state 0.
                for (int x = next.pos_x * 8; x < next.pos_x * 8 + 8; x++)
                    for (int y = next.pos_y * 8; y < next.pos_y * 8 + 8; y++)
                        Assert.Equal(0, city.GetNodeState(x, y));
                Assert.Equal(count + 1, Client.Player.BigNodeId);
                // Exactly needCost is deducted from the cached player, and the displayed value is
                // checked next.
                Assert.Equal(coins - next.needCost, Client.Player.Resources[7]);
                Assert.True(Client.RunUntil(() => GameMain.Instance.GetResourceValue(eResourceType.ResourceType7) == coins - next.needCost));
                // The marker moves on to the node after it.
                Vector3 marker = Host.Find("BigNodeUnLock").transform.position;
                // The marker moves to the node after the one just unlocked.
                BigNodeCfg after = Cfg.GetData<BigNodeCfg>(count + 2);
                // Adding 4 in each axis targets the middle of the 8-cell block; only x and y are
                // compared, to 3 decimal places.
                Vector3 expected = Entity.GetU3DPos(after.pos_x * 8 + 4, after.pos_y * 8 + 4);
                Assert.Equal(expected.x, marker.x, 3);
                Assert.Equal(expected.y, marker.y, 3);
            }
            finally
            {
                // Restores the original headquarters level even if an assertion failed.
                ChangeBuilding(1, b => b.CfgId = hqCfg);
            }
        }

        [Fact]
        public void UnlockNeedsTheLevelAndTheCostAndARefusalChangesNothing()
        {
            BigNodeCfg next = NextNode();
            City city = CityMain.Instance.city;
            int count = next.ID - 1, hqCfg = Client.Player.Building(1).CfgId;
            long coins = Client.Player.Resources[7];
            Camera camera = GameMain.Instance._mainCamera;
            // Starting camera position, which closing the panel must return to.
            Vector3 cameraPos = camera.transform.position;
            Button unlock = null;
            try
            {
                // The headquarters one level short: disabled, with a cross on the level.
                ChangeBuilding(1, b => b.CfgId = 100 + next.needLevel - 1);
                Client.SetResource(7, next.needCost);
                Client.Click("BigNodeUnLock/Content/BtUnLock");
                unlock = Host.Find(Panel + "BtnJieSuo").GetComponent<Button>();
                Assert.False(unlock.interactable);
                // Unmet conditions are drawn in red and met ones in green.
                Assert.Equal(Color.red, Host.Find(Panel + "ItemContent/Item1/_TextValue1").GetComponent<Text>().color);
                Assert.Equal("shengji_cuo_01", Mark(1));
                Assert.Equal(Color.green, Host.Find(Panel + "ItemContent/Item2/_TextValue2").GetComponent<Text>().color);
                // The server refuses the same request.
                Assert.NotEqual(0, Request(Protocol.NmGameBigNodeUnlockReq));
                // The camera zooms to the node; close goes back to where it was.
                Vector3 node = Host.Find("BigNodeUnLock").transform.position;
                // The camera centres on the node's x, sits 3 units below it in y and zooms to an
                // orthographic size of 10.
                Assert.True(Client.RunUntil(() => Mathf.Abs(camera.transform.position.x - node.x) < 0.05f
                    && Mathf.Abs(camera.transform.position.y - node.y + 3) < 0.05f && Mathf.Abs(camera.orthographicSize - 10) < 0.05f));
                Client.Click("UnLockNodePanel/Content/TopLeft/BtnClose");
                Assert.Null(Host.Find("UnLockNodePanel"));
                Assert.True(Client.RunUntil(() => (camera.transform.position - cameraPos).magnitude < 0.05f));
                // The top bar shows the player name again once the panel is gone.
                Assert.Equal(Client.Player.Name, Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip"));

                // The level met and the cost one short: disabled, the server refuses, nothing changes.
                ChangeBuilding(1, b => b.CfgId = 100 + next.needLevel);
                // Level met, cost one short: this is the lower boundary of the cost check.
                Client.SetResource(7, next.needCost - 1);
                Client.Click("BigNodeUnLock/Content/BtUnLock");
                Assert.False(unlock.interactable);
                Assert.Equal("shengji_dui_01", Mark(1));
                Assert.Equal("shengji_cuo_01", Mark(2));
                Assert.NotEqual(0, Request(Protocol.NmGameBigNodeUnlockReq));
                // Gives any stray sync half a second to arrive before checking that nothing
                // changed.
                Client.Run(0.5f);
                Assert.Equal(count, city.BigNodeCount);
                Assert.Equal(count, Client.Player.BigNodeId);
                Assert.Equal(next.needCost - 1, Client.Player.Resources[7]);
                Assert.False(city.NodeIsRigter(next.pos_x * 8, next.pos_y * 8));
                Client.Click("UnLockNodePanel/Content/TopLeft/BtnClose");
                Assert.True(Client.RunUntil(() => (camera.transform.position - cameraPos).magnitude < 0.05f));

                // Exactly the cost is enough.
                Client.SetResource(7, next.needCost);
                Client.Click("BigNodeUnLock/Content/BtUnLock");
                Assert.True(unlock.interactable);
                Client.Click("UnLockNodePanel/Content/TopLeft/BtnClose");
                Assert.True(Client.RunUntil(() => (camera.transform.position - cameraPos).magnitude < 0.05f));
            }
            finally
            {
                // Closes a panel left open by a failed assertion before the state is restored.
                if (Host.Find("UnLockNodePanel") != null) Client.Click("UnLockNodePanel/Content/TopLeft/BtnClose");
                ChangeBuilding(1, b => b.CfgId = hqCfg);
                Client.SetResource(7, coins);
            }
        }

        // ---- Heat map ----

        [Fact]
        public void HeatMapShowsEachBuildingsHeatLevel()
        {
            Client.InCity();
            HeatEnergyPicture heat = CityMain.Instance.city.heatPic;
            LocalizationMgr loc = Singleton<LocalizationMgr>.Instance;
            // Opens the heat map; it is closed in finally so a failure cannot leave it open for
            // other tests.
            Client.Click("CityMainPanel/Content/Top/BtnWenduZhizheng");
            try
            {
                Assert.True(heat.IsOpen());
                Assert.Equal(loc.GetStr(113) + "\n" + loc.GetStr(114), Client.Text("HotTipsPanel/Buttom/Text1"));
                // While the map is open, the toggle button is removed and replaced by a back
                // button.
                Assert.Null(Host.Find("CityMainPanel/Content/Top/BtnWenduZhizheng"));
                Assert.True(Host.Find("CityMainPanel/Content/Top/BtnWenduBack/_TextBack").GetComponent<Text>().enabled);
                foreach (Building b in CityMain.Instance.GetAllBuildings())
                {
                    // A boiler that burns no fuel counts as frozen.
                    bool burns;
                    // Boilers listed in guoluValid with false show level 5; every other building
                    // shows its synced HeatEnergyLevel.
                    Assert.Equal(heat.guoluValid.TryGetValue(b.id, out burns) && !burns ? 5 : b.data.HeatEnergyLevel, heat.HeatLevel(b.id));
                    // Each building is tinted while the map is open.
                    Assert.NotEqual(Color.white, b.render.color);
                }
            }
            finally
            {
                Client.Click("CityMainPanel/Content/Top/BtnWenduBack");
            }
            Assert.False(heat.IsOpen());
            Assert.Null(Host.Find("HotTipsPanel"));
            Assert.NotNull(Host.Find("CityMainPanel/Content/Top/BtnWenduZhizheng"));
            Assert.NotNull(Host.Find("CityMainPanel/Content/ButtomRight/BtnBuilding"));
            Assert.Equal(Client.Player.Name, Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip"));
            // Closing resets every building's tint to white.
            Assert.All(CityMain.Instance.GetAllBuildings(), b => Assert.Equal(Color.white, b.render.color));
        }

        // ---- Lightning tower ----

        /// <summary>
        /// When the tower's countdown still runs, moves the server's clock and the client's to its
        /// end (as time passing would); the bar then ends and the YinLei bubble returns.
        /// </summary>
        private static void TowerReady()
        {
            // Seconds left before the reward; zero or less means it is already due.
            int left = Msgs.GetMsg<MsgPlayerData1Res>().ReceiveRewardTime - STime.GetTimeNow();
            if (left > 0)
            {
                // Moves the server clock by the remaining time (for example +120 s), then copies
                // the server time to the client so both agree.
                Client.Server.ClockOffset += left;
                STime.SetServerTime(Client.Server.Now());
            }
            // Waits until the YinLei bubble is shown, whether or not the clock moved.
            Assert.True(Client.RunUntil(() => Bubble("building_bubble_06") != null));
        }

        [Fact]
        public void LightningTowerGivesItsItemAndCountsDownToTheNext()
        {
            Client.InCity();
            // Uses the first lightning tower the city has.
            Building tower = CityMain.Instance.GetBuildings((int)eBuildingType.BuildingTypeYlt)[0];
            // GameConfig 27 holds the id of the item the tower gives.
            ItemCfg item = Cfg.GetData<ItemCfg>(GameConfig(27));
            TowerReady();
            // Read after TowerReady, so the count does not include this reward.
            long items = Client.Player.ItemCount(item.ID);

            Client.Click(Bubble("building_bubble_06") + "/content/BtnClick");
            // The main panel hides while the balloon and then the lightning animations play on the
            // tower.
            Assert.Null(Host.Find("CityMainPanel"));
            Assert.NotNull(Host.Find(tower.gameObject.name + "/ANI/QIQIU"));
            Assert.True(Client.RunUntil(() => Host.Find("YinLeiTaGetPanel") != null));
            Assert.NotNull(Host.Find(tower.gameObject.name + "/ANI/ShanDian"));
            Client.Click("YinLeiTaGetPanel/BtnGet");
            // The notice reads as the localized item name followed by " x 1".
            Assert.True(Client.RunUntil(() => Client.Shown(Singleton<LocalizationMgr>.Instance.GetStr(item.name) + " x 1")));

            int next = Client.Player.ReceiveRewardTime;
            Assert.Equal(items + 1, Client.Player.ItemCount(item.ID));
            // The cached login message is updated as well as the player, since TowerReady reads
            // its time from there.
            Assert.Equal(next, Msgs.GetMsg<MsgPlayerData1Res>().ReceiveRewardTime);
            // The next reward is GameConfig 26 seconds away, with up to 2 seconds allowed for the
            // time spent since the claim.
            Assert.InRange(next - Client.Server.Now(), GameConfig(26) - 2, GameConfig(26));
            Assert.Null(Bubble("building_bubble_06"));
            // The bar's text tracks the remaining seconds, formatted by Funcs.ToStrTime.
            Assert.True(Client.RunUntil(() => Bar(tower.id) != null && Bar(tower.id).textTime.text == Funcs.ToStrTime(next - STime.GetTimeNow())));
            Assert.Equal("work_icon_07", Bar(tower.id).imageIcon.sprite.name);
            Assert.True(Client.RunUntil(() => Host.Find("CityMainPanel") != null));

            // When the countdown ends the bar goes and the bubble is back.
            TowerReady();
            // Checked after TowerReady has waited for the bubble, so the bar must already be gone.
            Assert.Null(Bar(tower.id));
        }

        [Fact]
        public void TowerRewardIsRefusedBeforeItsTimeAndWithoutABuiltTower()
        {
            Client.InCity();
            Building tower = CityMain.Instance.GetBuildings((int)eBuildingType.BuildingTypeYlt)[0];
            int item = GameConfig(27);
            int cfgId = tower.data.CfgId;
            int time = Client.Player.ReceiveRewardTime;
            long items = Client.Player.ItemCount(item);
            try
            {
                // Puts the reward 100 seconds in the future on the server only.
                Client.Server.Change(state => state.Players[Login.Instance.playerId].ReceiveRewardTime = Client.Server.Now() + 100);
                Assert.NotEqual(0, Request(Protocol.NmGameReceiveRewardReq));
                Assert.Equal(items, Client.Player.ItemCount(item));

                // A tower still at level 0 asks to be built, and gives nothing.
                Client.Server.Change(state => state.Players[Login.Instance.playerId].ReceiveRewardTime = 0);
                // Integer division drops the level digits; for example, 1203 becomes 1200, which
                // is level 0.
                ChangeBuilding(tower.id, b => b.CfgId = cfgId / 100 * 100);
                Assert.Equal(eTopBubbleType.NeedBuild, tower.topBubbleType);
                Assert.NotEqual(0, Request(Protocol.NmGameReceiveRewardReq));
                Assert.Equal(items, Client.Player.ItemCount(item));
                // A refusal must not start a new countdown.
                Assert.Equal(0, Client.Player.ReceiveRewardTime);
            }
            finally
            {
                // The time and the CfgId saved at the start are restored even after a failure.
                Client.Server.Change(state => state.Players[Login.Instance.playerId].ReceiveRewardTime = time);
                ChangeBuilding(tower.id, b => b.CfgId = cfgId);
            }
        }

        // ---- Building status overlay ----

        [Fact]
        public void BuildingsShowBubblesBadgesBarsAndProduction()
        {
            Client.InCity();
            foreach (Building b in CityMain.Instance.GetAllBuildings())
            {
                // Each building's badge sprite name ends in its level number.
                Assert.Equal("RankNumber_" + b.cfg.Level, b.levelRender.sprite.name);
            }

            // The building not yet built asks for a worker, above its far corner.
            Building site = CityMain.Instance.GetAllBuildings().First(b => b.cfg.Level == 0 && b.IsValid && !b.isLevelUp);
            // The bubble sits above the far x corner and rises 1.3 units per unit of size; for
            // example, size 2 puts it 2.6 units higher.
            Vector3 corner = Entity.GetU3DPos(site.pos_x + site.typeCfg.size_x, site.pos_y);
            Assert.Contains(TopBubble.items.Values, t => t.obj.activeInHierarchy && t.imageValue.sprite.name == "building_bubble_02"
                && Mathf.Abs(t.obj.transform.position.x - corner.x) < 0.01f && Mathf.Abs(t.obj.transform.position.y - corner.y - 1.3f * site.typeCfg.size_x) < 0.01f);

            // A producer's label: the 2nd ability value × GameConfig 9 at its heat level / 36000.
            Building producer = CityMain.Instance.GetAllBuildings().First(b => b.id != 1 && b.cfg.Level > 0 && b.IsResBuilding() && b.GetResType() != 7);
            string expected = Production(producer).ToString();
            // The label is offset (0.85, 1.1) from the building's position.
            Vector3 at = producer.gameObject.transform.position + new Vector3(0.85f, 1.1f, 0);
            Assert.True(Client.RunUntil(() => PreductRes.items.Any(l => l.obj.activeInHierarchy && (l.obj.transform.position - at).magnitude < 0.01f
                && Host.Find("BuildingState/PreductRes/" + l.obj.name + "/ImageText").GetComponent<ImageText>().text == expected), 30));

            // A worker busy on a building: its bar counts down, then goes.
            Building busy = CityMain.Instance.GetAllBuildings().First(b => b.cfg.Level > 0 && b.id != 1 && b.typeCfg.ID != (int)eBuildingType.BuildingTypeYlt);
            MsgWorkerSyn syn = new MsgWorkerSyn();
            Client.Server.Change(state =>
            {
                // Only an idle worker's type is read from the server; the job exists only in the
                // pushed message, so the server never completes it.
                sWorker w = state.Players[Login.Instance.playerId].Workers.First(x => x.Action == (int)eWorkerAction.WorkerActionNone);
                syn.Workers.Add(new sWorker { Type = w.Type, Action = (int)eWorkerAction.WorkerActionBuildingUpgrade, TargetId = busy.id, BegTime = Client.Server.Now(), EndTime = Client.Server.Now() + 5 });
            });
            Client.Push(Protocol.NmGameWorkerSyn, syn);
            // "00:00:0" as a prefix means under ten seconds are left of the 5-second job.
            Assert.True(Client.RunUntil(() => Bar(busy.id) != null && Bar(busy.id).textTime.text.StartsWith("00:00:0")));
            Assert.Equal("work_icon_04", Bar(busy.id).imageIcon.sprite.name);
            Assert.True(busy.isLevelUp);
            // The worker is sent home before the server would finish the upgrade.
            syn.Workers[0] = new sWorker { Type = syn.Workers[0].Type };
            Client.Push(Protocol.NmGameWorkerSyn, syn);
            Assert.True(Client.RunUntil(() => Bar(busy.id) == null));
            Assert.False(busy.isLevelUp);
        }

        private static int Production(Building b)
        {
            string[] engers = Cfg.GetData<GameConfigCfg>(9).Cfg.Split(';');
            // For example, an ability value "x;200" with heat level 2 reads the second entry of
            // GameConfig 9; if that entry is 1800, the result is 200 × 1800 / 36000 = 10, with
            // integer division.
            return int.Parse(b.cfg.ability_value.Split(';')[1]) * int.Parse(engers[b.data.HeatEnergyLevel - 1]) / 36000;
        }

        [Fact]
        public void HeatLevelFourSnowsAndCutsProductionAndAnInvalidBuildingAsksForRoad()
        {
            Client.InCity();
            Building producer = CityMain.Instance.GetAllBuildings().First(b => b.id != 1 && b.cfg.Level > 0 && b.IsResBuilding() && b.GetResType() != 7);
            // Saved so that finally can restore both fields in one change.
            int heat = producer.data.HeatEnergyLevel;
            bool valid = producer.data.IsValid;
            try
            {
                // Level 3 shows no snow and level 4 does, so 4 is the threshold.
                ChangeBuilding(producer.id, b => b.HeatEnergyLevel = 3);
                Assert.False(producer.snowRender.gameObject.activeInHierarchy);
                ChangeBuilding(producer.id, b => b.HeatEnergyLevel = 4);
                Assert.True(producer.snowRender.gameObject.activeInHierarchy);
                Assert.Equal(4, CityMain.Instance.city.heatPic.HeatLevel(producer.id));
                // The label follows on its next 10 s refresh.
                string expected = Production(producer).ToString();
                // Matches any shown label, not only this building's, against the value at the new
                // level.
                Assert.True(Client.RunUntil(() => PreductRes.items.Any(l => l.obj.activeInHierarchy && Host.Find("BuildingState/PreductRes/" + l.obj.name + "/ImageText").GetComponent<ImageText>().text == expected), 30));

                // An invalid building switches to the road bubble, sprite building_bubble_01.
                ChangeBuilding(producer.id, b => b.IsValid = false);
                Assert.Equal(eTopBubbleType.NeedRoad, producer.topBubbleType);
                Assert.NotNull(Bubble("building_bubble_01"));
            }
            finally
            {
                // Both fields are restored in one push, so only one sync round is needed.
                ChangeBuilding(producer.id, b => { b.HeatEnergyLevel = heat; b.IsValid = valid; });
            }
            Assert.False(producer.snowRender.gameObject.activeInHierarchy);
            Assert.Null(Bubble("building_bubble_01"));
        }
    }
}
