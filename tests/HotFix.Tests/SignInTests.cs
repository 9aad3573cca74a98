using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;
using Player;
using UnityEngine;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The sign-in chain, the first data load, pushes, reconnect and error tips.</summary>
    public class SignInTests
    {
        [Fact]
        public void DeviceSignInReachesTheCityWithThePlayersData()
        {
            Client.InCity();
            GameServer.Player player = Client.Player;
            Assert.Equal(ConnectState.Game, Login.Instance.currentState);
            Assert.Equal(player.Name, Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip"));
            Assert.Equal(player.Resources[0].ToString("N0"), Client.Text("CityMainPanel/Content/Top/BtnDianjuan/_TextDianjuan"));
            Assert.Equal(player.Buildings.Count, CityMain.Instance.GetAllBuildings().Count);
            foreach (sBuilding building in player.Buildings)
            {
                Assert.NotNull(Host.Find("Buildings/" + building.Id + "_" + building.PosX + "_" + building.PosY));
            }
            Assert.NotNull(Host.Find("Roads/20_25"));
            // One copy of each task, though three listeners read the 250 reply.
            Assert.Equal(player.Chapter.Tasks.Count, Msgs.GetMsg<MsgTaskChapterRes>().Tasks.Count);
        }

        [Fact]
        public void TestModeSignInThroughThePanels()
        {
            Client.InCity();
            string user = "tester" + Guid.NewGuid().ToString("N").Substring(0, 8);
            GameEnter.LoadWithTest = true;
            try
            {
                // An empty user name signs in as the last user stored by an earlier session.
                PlayerPrefs.SetString("Last User", user);
                BaseViewModel<LoginPanel>.Instance.Show();
                Host.Execute("type LoginPanel/Content/InputUser");
                Client.Click("LoginPanel/Content/Btn_Load");
                Assert.True(Client.RunUntil(() => Host.Find("ServerPanel/Content/Scroll View-Server List/Viewport/Content/ServerItem0") != null));
                Assert.Equal(user, Login.Instance.userName);
                Assert.Equal("1 服 local", Client.Text("ServerPanel/Content/Scroll View-Server List/Viewport/Content/ServerItem0/Server Name"));
                Client.Click("ServerPanel/Content/Scroll View-Server List/Viewport/Content/ServerItem0");

                // A new account is asked for a name; an empty name sends nothing.
                Assert.True(Client.RunUntil(() => Host.Find("ServerPanel/CreateName/BtnInputName") != null));
                Client.Click("ServerPanel/CreateName/BtnInputName");
                Client.Run(1);
                Assert.Equal(0UL, Login.Instance.playerId);
                Host.Execute("type ServerPanel/CreateName/InputField Mayor " + user);
                Client.Click("ServerPanel/CreateName/BtnInputName");
                Assert.True(Client.RunUntil(() => Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip") == "Mayor " + user));
                Client.InCity();
                Assert.Equal("Mayor " + user, Client.Player.Name);
            }
            finally
            {
                GameEnter.LoadWithTest = false;
            }
        }

        [Fact]
        public void ReconnectsAndReloadsWhenTheServerDrops()
        {
            Client.InCity();
            int citizens = Host.Find("cityzenRoot").transform.childCount;
            Client.Server.DropGameConnections();
            Assert.True(Client.RunUntil(() => Client.Shown("正在重连...")));
            Client.InCity();
            Assert.False(Client.Shown("正在重连..."));
            Assert.Equal(ConnectState.Game, Login.Instance.currentState);
            // A reload is not a first load: no second set of citizens.
            Assert.Equal(citizens, Host.Find("cityzenRoot").transform.childCount);

            // The server stops answering while the socket stays open: after 10 s with no reply,
            // heartbeat replies included, the client reconnects.
            ManualResetEventSlim held = new ManualResetEventSlim();
            Task stall = Task.Run(() => Client.Server.Change(state => { held.Set(); Thread.Sleep(3000); }));
            held.Wait();
            Client.Run(12);
            Assert.True(Client.Shown("正在重连..."));
            stall.Wait();
            Client.InCity();
            Assert.Equal(ConnectState.Game, Login.Instance.currentState);
        }

        [Fact]
        public void PushesAndThePopulationPollUpdateTheScreen()
        {
            Client.InCity();
            Client.Server.Change(state =>
            {
                GameServer.Player player = state.Players[Login.Instance.playerId];
                player.Population = 77;
                // The next 60 s step of growth is not due before the poll.
                player.PopulationTime = Client.Server.Now();
                player.Resources[0] = 4321;
            });
            // The next 10 s poll brings the population; a resource push brings the diamonds.
            Assert.True(Client.RunUntil(() => Client.Text("CityMainPanel/Content/Top/BtnRenKou/_TextRenKou").StartsWith("77 / "), 30));
            MsgResourceSyn push = new MsgResourceSyn();
            push.Resources.Add(new sResource { Type = 0, Value = 4321 });
            Client.Push(Protocol.NmGameResourceSyn, push);
            Assert.True(Client.RunUntil(() => Client.Text("CityMainPanel/Content/Top/BtnDianjuan/_TextDianjuan") == 4321.ToString("N0")));
        }

        [Fact]
        public void ErrorRepliesShowTheirTip()
        {
            Client.InCity();
            // The error tips of earlier tests have faded first.
            Assert.True(Client.RunUntil(() => !Singleton<CfgManager>.Instance.MsgErrorCodeCfg_Map.Values.Any(r => Client.Shown(r.Eng))));
            // The server refuses an item the player does not have: the code's text from MsgErrorCodeCfg.
            _NetWork.Send((int)Protocol.NmGameItemUseReq, new MsgItemUseReq { CfgId = 2007, Count = 999 }.ToByteArray());
            MsgErrorCodeCfg row = null;
            Assert.True(Client.RunUntil(() => Singleton<CfgManager>.Instance.MsgErrorCodeCfg_Map.Values.Any(r => Client.Shown(r.Eng) && (row = r) != null)));
            Assert.True(row.ID >= 10170 && row.ID <= 10175);
            // A code with no row.
            _NetWork.OnSocket(new GameWork.NetArgs { proto = (int)Protocol.NmGameItemUseRes, errocode = 424242 });
            Assert.True(Client.Shown("Unknow Error! Code:424242"));
        }
    }
}
