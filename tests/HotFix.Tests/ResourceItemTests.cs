using System;
using System.Collections.Generic;
using System.Linq;
using HotFix_Project;
using MsgGameClient;
using Player;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>Resource info and resource items, population info, the item bag.</summary>
    public class ResourceItemTests
    {
        /// <summary>
        /// These are scene-hierarchy paths passed to Host.Find and the click command; rows and bag
        /// slots are numbered children under these content roots.
        /// </summary>
        private const string Top = "CityMainPanel/Content/Top/";
        private const string Rows = "UseResPanel/Content/Scroll View/Viewport/Content/";
        private const string Bag = "ItemBagPanel/Content/Scroll View/Viewport/Content/";
        /// <summary>
        /// These are the item ids of the small and large materials packs, whose names the rows and
        /// bag are matched against below.
        /// </summary>
        private const int Pack = 2001, LargePack = 2008;

        private static GameServer.Player Me(GameServer.GameState s)
        {
            return s.Players[Login.Instance.playerId];
        }

        /// <summary>
        /// Reads the client's cached item list, not the server's; an id with no stack counts as
        /// zero, which is also how a spent stack appears.
        /// </summary>
        private static long Owned(int cfgId)
        {
            sItem item = Msgs.GetMsg<MsgPlayerData2Res>().Items.FirstOrDefault(i => i.CfgId == cfgId);
            return item == null ? 0 : item.Count;
        }

        /// <summary>Changes the player on the server and sends the push that tells the client, as a change on the server's side would.</summary>
        private static void Push(Action<GameServer.Player> change, Protocol proto, Google.Protobuf.IMessage msg)
        {
            Client.Server.Change(s =>
            {
                // The send follows the change inside the same callback, so the push describes
                // state the server already holds.
                change(Me(s));
                Me(s).Connection.Send((int)proto, 0, msg);
            });
        }

        /// <summary>Sets the count of an item (204).</summary>
        private static void Stock(int cfgId, long count)
        {
            MsgItemSyn syn = new MsgItemSyn();
            syn.Items.Add(new sItem { CfgId = (uint)cfgId, Count = (uint)count });
            // The server's item map and the pushed count are set to the same value; RunUntil then
            // waits for the client cache to match, so the next step does not race the push.
            Push(p => p.Items[cfgId] = count, Protocol.NmGameItemSyn, syn);
            Assert.True(Client.RunUntil(() => Owned(cfgId) == count));
        }

        /// <summary>Sets every fuel slot of the first population building, type 16 (205); returns the old values.</summary>
        private static uint[] Fuel(Func<int, uint> value)
        {
            // old is assigned inside the server callback and returned to the caller, who passes it
            // back later to restore the slots.
            uint[] old = null;
            MsgBuildMaterialSyn syn = new MsgBuildMaterialSyn();
            Push(p =>
            {
                // Picks the canteen with the lowest id among the player's buildings; First throws
                // if the player owns none.
                sBuilding canteen = p.Buildings.Where(b => GameServer.Player.TypeOf(Client.Server.Config, b) == (int)eBuildingType.BuildingTypeCanteen).OrderBy(b => b.Id).First();
                sBuildMaterial m = p.Material(canteen.Id);
                old = m.Materials.Select(r => r.Value).ToArray();
                for (int i = 0; i < m.Materials.Count; i++) m.Materials[i].Value = value(i);
                // The material record is stamped with the server's current time before it goes out
                // in the push.
                m.Time = Client.Server.Now();
                syn.Materials.Add(m);
            }, Protocol.NmGameBuildMaterialSyn, syn);
            // The push gets half a second of frames here instead of a polled condition.
            Client.Run(0.5f);
            return old;
        }

        /// <summary>The shown row of UseResPanel whose item has this name.</summary>
        private static string Row(string name)
        {
            // Walks UseResItem0, 1, and so on until a numbered row is missing, so rows must be
            // contiguous; the first row whose centre text equals name is returned.
            for (int i = 0; Host.Find(Rows + "UseResItem" + i) != null; i++)
            {
                if (Client.Text(Rows + "UseResItem" + i + "/_TextCenterDesc") == name) return Rows + "UseResItem" + i;
            }
            throw new InvalidOperationException("no row " + name);
        }

        private static string Sprite(string path)
        {
            return Host.Find(path).GetComponent<UnityEngine.UI.Image>().sprite.name;
        }

        [Fact]
        public void ResourceButtonShowsTheInfoAndUsesAndBuysItems()
        {
            Client.InCity();
            Stock(Pack, 3);
            Stock(LargePack, 0);
            Client.Click(Top + "ResContent/Item1/BtnRes1");
            GameServer.Player me = Client.Player;
            // Polled because the panel's text may fill in after the click's frame; the expected
            // text is the server's yield for resource 1, formatted by the client's own formatter,
            // followed by /h.
            Assert.True(Client.RunUntil(() => Client.Text("ResInfoPanel/Cotent/_TextValue2") == Funcs.GetStringValue((uint)me.Yield(Client.Server.Config, 1)) + "/h"));
            Assert.Equal(Funcs.GetStringValue((uint)me.ResourceMax(Client.Server.Config)), Client.Text("ResInfoPanel/Cotent/_TextValue1"));
            Assert.Equal(Client.Text(Top + "ResContent/Item1/BtnRes1/_TextRes1"), Client.Text("ResInfoPanel/Cotent/_TextTotal"));
            // Worked case: three packs owned, at 500 each, plus no large packs gives 1500, which
            // the short formatter shows as 1.5K.
            Assert.Equal("1.5K", Client.Text("ResInfoPanel/Cotent/_TextkucunValue"));

            Client.Click("ResInfoPanel/Cotent/BtnUse");
            // The use button closes the info panel before UseResPanel opens.
            Assert.Null(Host.Find("ResInfoPanel"));
            Assert.StartsWith("Materials ", Client.Text("UseResPanel/Top/_TextDesc"));
            Assert.Equal("3", Client.Text(Row("Materials Pack") + "/_TextCount"));
            // 60 is the large pack's buy price, which is matched later when 60 of resource 0 is
            // added and then taken by the purchase.
            Assert.Equal("60", Client.Text(Row("Large Materials Pack") + "/BtnCost/_TextCost"));

            // Three owned: the amount is chosen in UseItemPanel.
            long materials = Client.Player.Resources[1];
            Client.Click(Row("Materials Pack") + "/BtnUse");
            Assert.Equal("1 / 3", Client.Text("UseItemPanel/Content/Process/_TextProcess1"));
            Client.Click("UseItemPanel/Content/Process/BtnAdd");
            Assert.Equal("2 / 3", Client.Text("UseItemPanel/Content/Process/_TextProcess1"));
            Client.Click("UseItemPanel/Content/BtnOneOK");
            Assert.True(Client.RunUntil(() => Client.Shown("text=\"Materials Pack x 2\"")));
            Assert.Equal(1, Client.Player.ItemCount(Pack));
            // Two packs at 500 each add 1000 on the server, and the top bar shows the new total
            // through the same formatter.
            Assert.Equal(materials + 1000, Client.Player.Resources[1]);
            Assert.Equal(Funcs.GetStringValue((uint)(materials + 1000)), Client.Text(Top + "ResContent/Item1/BtnRes1/_TextRes1"));
            Assert.Equal("1", Client.Text(Row("Materials Pack") + "/_TextCount"));

            // Adding exactly the price lets the purchase succeed whatever the balance was before.
            Client.Server.Change(s => Me(s).Resources[0] += 60);
            long premium = Client.Player.Resources[0];
            Client.Click(Row("Large Materials Pack") + "/BtnCost");
            Assert.True(Client.RunUntil(() => Client.Shown("text=\"Large Materials Pack x 1\"")));
            Assert.Equal(1, Client.Player.ItemCount(LargePack));
            Assert.Equal(premium - 60, Client.Player.Resources[0]);
            // The premium balance is shown with N0 group separators, not with the short formatter
            // used for materials.
            Assert.Equal((premium - 60).ToString("N0"), Client.Text(Top + "BtnDianjuan/_TextDianjuan"));
            Client.Click("UseResPanel/Top/BtnClose");
        }

        [Fact]
        public void ItemRowsListOwnedFirstWarnOfOverflowAndShowRefusals()
        {
            Client.InCity();
            // The starting balances are saved here and restored at the end, because the refusal
            // steps below overwrite them.
            long premium = Client.Player.Resources[0], materials = Client.Player.Resources[1];
            Stock(Pack, 0);
            Stock(LargePack, 1);
            Client.Click(Top + "ResContent/Item1/BtnRes1");
            Client.Click("ResInfoPanel/Cotent/BtnUse");
            // Owned first, though the large pack comes later in ItemCfg.
            Assert.Equal(Rows + "UseResItem0", Row("Large Materials Pack"));
            Assert.Equal(Rows + "UseResItem1", Row("Materials Pack"));

            // One owned: used at once, without UseItemPanel; then the config order is back.
            Client.Click(Row("Large Materials Pack") + "/BtnUse");
            Assert.Null(Host.Find("UseItemPanel"));
            // Both server and client have to reach zero, so the row list has been rebuilt from the
            // new counts before its order is checked.
            Assert.True(Client.RunUntil(() => Client.Player.ItemCount(LargePack) == 0 && Owned(LargePack) == 0));
            // One large pack adds 2000, four times the 500 of a small pack.
            Assert.Equal(materials + 2000, Client.Player.Resources[1]);
            Assert.Equal(Rows + "UseResItem0", Row("Materials Pack"));

            // The warning appears once the chosen packs would pass the cap (600 free, 500 each).
            Client.SetResource(1, Client.Player.ResourceMax(Client.Server.Config) - 600);
            Stock(Pack, 3);
            Client.Click(Row("Materials Pack") + "/BtnUse");
            Assert.Null(Host.Find("UseItemPanel/Content/_TextTips"));
            Client.Click("UseItemPanel/Content/Process/BtnAdd");
            Assert.Contains("Over the cap by 400", Client.Text("UseItemPanel/Content/_TextTips"));
            Client.Click("UseItemPanel/Content/BtnClose");
            // Already over the cap: all that a pack adds is over it.
            Client.SetResource(1, Client.Player.ResourceMax(Client.Server.Config) + 100);
            Client.Click(Row("Materials Pack") + "/BtnUse");
            Assert.Contains("Over the cap by 600", Client.Text("UseItemPanel/Content/_TextTips"));
            Client.Click("UseItemPanel/Content/BtnClose");

            // The server no longer holds the pack the client shows: refused, nothing changes.
            Stock(Pack, 1);
            // The server's count is zeroed without a push, so the client still shows one pack and
            // sends the use request that the server refuses.
            Client.Server.Change(s => Me(s).Items[Pack] = 0);
            long before = Client.Player.Resources[1];
            Client.Click(Row("Materials Pack") + "/BtnUse");
            // The refusal text carries the numeric ErrorCode value.
            Assert.True(Client.RunUntil(() => Client.Shown("Could not use the item (" + (int)ErrorCode.ItemUseFail2 + ")")));
            Assert.Equal(before, Client.Player.Resources[1]);

            // Not enough of the premium resource to buy: refused, nothing changes.
            Client.Server.Change(s => Me(s).Resources[0] = 10);
            Client.Click(Row("Large Materials Pack") + "/BtnCost");
            Assert.True(Client.RunUntil(() => Client.Shown("Could not buy the item (" + (int)ErrorCode.ItemBuyFail3 + ")")));
            Assert.Equal(0, Client.Player.ItemCount(LargePack));
            Assert.Equal(10, Client.Player.Resources[0]);

            Client.Click("UseResPanel/Top/BtnClose");
            // Puts back the pack count and both balances saved at the start.
            Stock(Pack, 0);
            Client.SetResource(0, premium);
            Client.SetResource(1, materials);
        }

        [Fact]
        public void PopulationButtonShowsTheGrowthPerHour()
        {
            Client.InCity();
            // Fills every slot with 1000 so the panel reports growth; the old values are kept and
            // pushed back at the end.
            uint[] fuel = Fuel(i => 1000);
            Client.Click(Top + "BtnRenKou");
            MsgPlayerData5Res data = Msgs.GetMsg<MsgPlayerData5Res>();
            // Config 11 is read as ordered pairs. The tier is the first of the first two pairs
            // whose key exceeds PopulationMax, or the third pair when neither does.
            List<KeyValuePair<int, int>> tiers = GameServer.ConfigTables.Pairs(Client.Server.Config.GameConfigText(11));
            int tier = data.PopulationMax < tiers[0].Key ? 0 : data.PopulationMax < tiers[1].Key ? 1 : 2;
            // Value times PopulationMax is an integer product before the division by 100f. Worked
            // case: value 5 and max 200 give 1000 / 100 = 10, times 3600 = 36000, divided by
            // config 10's value; if that value were 60, the result would be 600 per hour.
            float perHour = tiers[tier].Value * data.PopulationMax / 100f * 3600 / int.Parse(Client.Server.Config.GameConfigText(10));
            Assert.Equal(Funcs.GetStringValue((uint)perHour) + "/h", Client.Text("RenkouInfoPanel/Cotent/_TextValue1"));
            // The total is shown with a plain ToString, not with the short formatter used for the
            // cap.
            Assert.Equal(data.Population.ToString(), Client.Text("RenkouInfoPanel/Cotent/_TextTotal"));
            Assert.Equal(Funcs.GetStringValue((uint)data.PopulationMax), Client.Text("RenkouInfoPanel/Cotent/_TextValue2"));
            Assert.Equal("Population is growing", Client.Text("RenkouInfoPanel/Cotent/_TextDesc"));
            Client.Click("RenkouInfoPanel/Cotent/BtnClose");
            Fuel(i => fuel[i]);
        }

        [Fact]
        public void PopulationFallsWithoutFuelAndIsFullAtTheCap()
        {
            Client.InCity();
            // The starting population is saved so it can be put back after the cap step.
            int population = Client.Player.Population;
            uint[] fuel = Fuel(i => 0);
            Client.Click(Top + "BtnRenKou");
            Assert.Equal("Population is falling", Client.Text("RenkouInfoPanel/Cotent/_TextDesc"));
            Assert.NotNull(Host.Find("RenkouInfoPanel/Cotent/_ImageDown"));
            Assert.Null(Host.Find("RenkouInfoPanel/Cotent/_ImageUp"));

            // At the cap (reported by the 54 poll) the text says full whatever the fuel.
            Client.Server.Change(s => Me(s).Population = Me(s).PopulationMax(Client.Server.Config));
            Assert.True(Client.RunUntil(() => Client.Text("RenkouInfoPanel/Cotent/_TextDesc") == "Population is full"));
            Assert.Equal(Client.Player.Population.ToString(), Client.Text("RenkouInfoPanel/Cotent/_TextTotal"));
            // The panel is closed through BtnMark instead of BtnClose.
            Client.Click("RenkouInfoPanel/BtnMark");
            Client.Server.Change(s => Me(s).Population = population);
            Fuel(i => fuel[i]);
        }

        [Fact]
        public void BagListsItemsSelectsTheFirstAndUsesOne()
        {
            Client.InCity();
            Stock(Pack, 2);
            Client.Click("CityMainPanel/Content/ButtomRight/BtnMenu");
            // This is the expected bag order: stacks with a positive count, sorted by id. The
            // first of them is the one selected in the detail view when the bag opens.
            List<sItem> owned = Msgs.GetMsg<MsgPlayerData2Res>().Items.Where(i => i.Count > 0).OrderBy(i => i.CfgId).ToList();
            ItemCfg first = Singleton<CfgManager>.Instance.ItemCfg_Map[(int)owned[0].CfgId];
            Assert.Equal(Singleton<LocalizationMgr>.Instance.GetStr(first.name), Client.Text("ItemBagPanel/DetailContent/_TexItemtName"));
            Assert.NotNull(Host.Find(Bag + "BagItem0/Scale/_ImageSelected"));

            // The pack's slot index is its position in that sorted owned list.
            string slot = Bag + "BagItem" + owned.FindIndex(i => i.CfgId == Pack);
            Client.Click(slot + "/Scale/BtnImage");
            Assert.Equal("Materials Pack", Client.Text("ItemBagPanel/DetailContent/_TexItemtName"));
            Assert.Equal("Gives 500 Materials.", Client.Text("ItemBagPanel/DetailContent/_TexItemtDesc"));
            Assert.Equal("i2001", Sprite("ItemBagPanel/DetailContent/SelectItem/Scale/_ImageValue"));
            Client.Click("ItemBagPanel/DetailContent/BtnUse");
            // With two owned, the picker starts at one of two, so BtnOneOK uses a single pack.
            Assert.Equal("1 / 2", Client.Text("UseItemPanel/Content/Process/_TextProcess1"));
            Client.Click("UseItemPanel/Content/BtnOneOK");
            // Polled until the bag refreshes the slot count after the server's reply.
            Assert.True(Client.RunUntil(() => Client.Text(slot + "/Scale/_TextCount") == "1"));
            Assert.Equal(1, Client.Player.ItemCount(Pack));
            Client.Click("ItemBagPanel/Bg/TopBag/BtnClose");
        }

        [Fact]
        public void BagSortsByIdLeavesOutSpentStacksAndHidesUseForOtherItems()
        {
            Client.InCity();
            // Pushes append new stacks after the others; the bag still sorts them by id.
            long petrol = Owned(2002);
            Stock(LargePack, 1);
            // 1003 gets a new stack and 2002 is emptied, so the bag must both include an appended
            // stack and leave out one whose count is 0.
            Stock(1003, 2);
            Stock(2002, 0);
            Client.Click("CityMainPanel/Content/ButtomRight/BtnMenu");
            List<string> shown = new List<string>();
            // Collects the sprite names of BagItem0, 1, and so on in display order until a slot is
            // missing.
            for (int i = 0; Host.Find(Bag + "BagItem" + i) != null; i++) shown.Add(Sprite(Bag + "BagItem" + i + "/Scale/_ImageValue"));
            List<string> owned = Msgs.GetMsg<MsgPlayerData2Res>().Items.Where(i => i.Count > 0).OrderBy(i => i.CfgId)
                .Select(i => Singleton<CfgManager>.Instance.ItemCfg_Map[(int)i.CfgId].spriteName).ToList();
            // The expected list is the ItemCfg sprite name of each owned stack, in id order.
            Assert.Equal(owned, shown);
            Assert.Contains("i1003", shown);
            Assert.DoesNotContain("i2002", shown);

            // A speed-up item (useInBag 0) is not used from the bag.
            Client.Click(Bag + "BagItem" + shown.IndexOf("i1003") + "/Scale/BtnImage");
            // Selecting the large pack afterwards shows the use button does appear for other
            // items.
            Assert.Null(Host.Find("ItemBagPanel/DetailContent/BtnUse"));
            Client.Click(Bag + "BagItem" + shown.IndexOf("i2008") + "/Scale/BtnImage");
            Assert.NotNull(Host.Find("ItemBagPanel/DetailContent/BtnUse"));
            Client.Click("ItemBagPanel/Bg/TopBag/BtnClose");
            // Puts back the three counts changed at the start.
            Stock(1003, 0);
            Stock(LargePack, 0);
            Stock(2002, petrol);
        }
    }
}
