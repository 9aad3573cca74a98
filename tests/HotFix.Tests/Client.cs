using System;
using System.Globalization;
using System.IO;
using System.Threading;
using GameServer;
using HotFix_Project;
using Player;

namespace HotFix.Tests
{
    /// <summary>
    /// The one client every end-to-end test shares, booted by the player's own code against the
    /// server stand-in on loopback, signed in by device, with the story off.
    /// </summary>
    public static class Client
    {
        public static Server Server;

        public static void Start()
        {
            if (Server != null) return;
            Environment.SetEnvironmentVariable(GameWork.NetworkManager.AddressSetting, "127.0.0.1");
            Environment.SetEnvironmentVariable("HOTFIX_DEVICE_ID", "test-device-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("HOTFIX_PREFS_FILE", Path.Combine(Path.GetTempPath(), "hotfix-prefs-" + Guid.NewGuid() + ".json"));
            Server server = new Server(new ServerOptions { GamePort = 0, Log = line => { } });
            server.Start();
            Server = server;
            Host.Start(false, false);
        }

        /// <summary>Starts the client if needed and runs it until the city is loaded and idle.</summary>
        public static void InCity()
        {
            Start();
            if (!RunUntil(() => GameMain.Instance.bInit && !_NetWork.isReconnet && Host.Find("BlackMaskPanel") == null, 60))
            {
                throw new TimeoutException("the client did not reach the city");
            }
        }

        /// <summary>The server's record of the signed-in player.</summary>
        public static GameServer.Player Player
        {
            get { return Server.Inspect(state => state.Players[Login.Instance.playerId]); }
        }

        /// <summary>Runs frames until done holds; false when seconds of real time pass first.</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Host.Frame(0.05f);
                Thread.Sleep(2);
            }
            return true;
        }

        /// <summary>Runs frames for seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 0.05f)
            {
                Host.Frame(0.05f);
                Thread.Sleep(2);
            }
        }

        /// <summary>Clicks the shown button at path, as the player's click command does.</summary>
        public static void Click(string path)
        {
            string said = Host.Execute("click " + path);
            if (!said.StartsWith("clicked")) throw new InvalidOperationException(said);
            Host.Frame(0.05f);
        }

        /// <summary>A tap (press, a frame, release) on the middle of a building's first plot.</summary>
        public static void TapBuilding(int id)
        {
            Building b = CityMain.Instance.GetBuilding(id);
            UnityEngine.Vector3 screen = UnityEngine.Camera.main.WorldToScreenPoint(Entity.GetU3DPos(b.pos_x + 0.5f, b.pos_y + 0.5f));
            string xy = screen.x.ToString(CultureInfo.InvariantCulture) + " " + screen.y.ToString(CultureInfo.InvariantCulture);
            Host.Execute("press " + xy);
            Host.Frame(0.05f);
            Host.Execute("release " + xy);
            Run(0.5f);
        }

        /// <summary>True when some shown object carries text, as the player's show command prints it.</summary>
        public static bool Shown(string text)
        {
            return Host.Show("").Contains(text);
        }

        /// <summary>Sets a resource on the server and pushes it (202), as a change on the server's side would.</summary>
        public static void SetResource(int type, long value)
        {
            MsgGameClient.MsgResourceSyn push = new MsgGameClient.MsgResourceSyn();
            push.Resources.Add(new MsgGameClient.sResource { Type = (uint)type, Value = (uint)value });
            Server.Change(state =>
            {
                state.Players[Login.Instance.playerId].Resources[type] = value;
                state.Players[Login.Instance.playerId].Connection.Send((int)MsgGameClient.Protocol.NmGameResourceSyn, 0, push);
            });
            if (!RunUntil(() => Msgs.GetMsg<MsgGameClient.MsgPlayerData1Res>().Resources[type].Value == value))
            {
                throw new TimeoutException("resource " + type + " did not reach " + value + " on the client");
            }
        }

        /// <summary>Sends a push from the server to the signed-in player.</summary>
        public static void Push(MsgGameClient.Protocol proto, Google.Protobuf.IMessage msg)
        {
            Server.Change(state => state.Players[Login.Instance.playerId].Connection.Send((int)proto, 0, msg));
        }

        /// <summary>The text shown at path, or null when nothing is shown there.</summary>
        public static string Text(string path)
        {
            UnityEngine.GameObject go = Host.Find(path);
            return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
        }
    }
}
