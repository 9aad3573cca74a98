/*
 * Drives the game's framework pieces directly rather than through the shared client: a
 * NetworkManager talking to a loopback TcpListener, the ResourceManager's bundle-name handling and
 * asset reads, and the TsFind transform search. The socket test runs the Unity player loop itself
 * through Pump and records what the hot-fix event bus delivers for the connect, close and refusal
 * cases and for one ordinary protocol. Its finally block puts back the address, port, reconnect
 * flag, private connection flag, login state and listeners it changed, so the shared client sees
 * them as before.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameWork;
using HotFix_Project;
using UnityEngine;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The game's own framework: the network layer, the resource loader, TsFind.</summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Each pass sleeps 5 ms of real time so the socket side can deliver, then advances and
        /// updates the player loop by 5 ms of game time. It returns false after 10 real seconds, so
        /// a lost event fails the assert instead of hanging the run.
        /// </summary>
        private static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                System.Threading.Thread.Sleep(5);
                PlayerLoop.Advance(0.005f);
                PlayerLoop.Update();
            }
            return true;
        }

        /// <summary>
        /// The connection flag is a private static on _NetWork, so it is read and restored by
        /// reflection; if the field is renamed, GetField returns null and every use of it here
        /// throws.
        /// </summary>
        private static readonly FieldInfo isConnect = typeof(_NetWork).GetField("isConnect", BindingFlags.NonPublic | BindingFlags.Static);

        private static bool IsConnect()
        {
            return (bool)isConnect.GetValue(null);
        }

        [Fact]
        public void SocketEventsReachTheHotFixCode()
        {
            string address = AppConst.SocketAddress;
            int port = AppConst.SocketPort;
            // A client booted by another test keeps its own connection: it is told nothing of these.
            bool reconnect = _NetWork.isOpenReconnet;
            bool connected = IsConnect();
            ConnectState stage = Login.Instance.currentState;
            List<NetArgs> seen = new List<NetArgs>();
            Action<NetArgs> record = args => seen.Add(args);
            // 4321 is also the protocol of the frame the peer sends below, so the listeners see
            // the built-in socket events alongside an ordinary received message.
            int[] protos = { NetworkManager.Connected, NetworkManager.Closed, NetworkManager.ConnectFailed, 4321 };
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // the client's port is set.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            NetworkManager net = new UnityEngine.GameObject("TestNetwork").AddComponent<NetworkManager>();
            try
            {
                // These are set only for the duration of the test and are restored in the finally
                // block.
                _NetWork.isOpenReconnet = false;
                Login.Instance.currentState = ConnectState.None;
                foreach (int proto in protos) _Event.AddListener(proto, record);
                listener.Start();
                AppConst.SocketAddress = "127.0.0.1";
                AppConst.SocketPort = ((IPEndPoint)listener.LocalEndpoint).Port;

                // AcceptSocket blocks until this connect arrives, so it must come after
                // SendConnect; the Connected event itself is only delivered once Pump runs frames.
                net.SendConnect();
                Socket peer = listener.AcceptSocket();
                Assert.True(Pump(() => seen.Count == 1));
                Assert.Equal(NetworkManager.Connected, seen[0].proto);
                Assert.True(IsConnect());

                // Sent: length 9, proto 77, errocode 0, body.
                net.SendMessage(77, new byte[] { 1, 2, 3 });
                // A single Receive can return fewer bytes than asked for, so the loop below keeps
                // reading until all 13 bytes of the frame are in.
                byte[] frame = new byte[13];
                int read = 0;
                while (read < frame.Length) read += peer.Receive(frame, read, frame.Length - read, SocketFlags.None);
                Assert.Equal(new byte[] { 0, 0, 0, 9, 0, 77, 0, 0, 0, 0, 1, 2, 3 }, frame);

                // Received: proto 4321, errocode 0, body 9.
                peer.Send(new byte[] { 0, 0, 0, 7, 16, 225, 0, 0, 0, 0, 9 });
                Assert.True(Pump(() => seen.Count == 2));
                Assert.Equal(4321, seen[1].proto);
                Assert.Equal(0, seen[1].errocode);
                Assert.Equal(new byte[] { 9 }, seen[1].data);

                // The peer closes: 10002 reaches the hot-fix code, which is then disconnected.
                peer.Close();
                // The close is detected through the connection flag, not through seen.
                Assert.True(Pump(() => !IsConnect()));

                // A refused connect: 10003 disconnects again, and no listener sees an event.
                net.SendConnect();
                Socket second = listener.AcceptSocket();
                Assert.True(Pump(() => IsConnect()));
                listener.Stop();
                net.SendConnect();
                Assert.True(Pump(() => !IsConnect()));
                second.Close();
                // Only two Connected events and the 4321 message were recorded; neither the close
                // nor the refusal added an entry.
                Assert.Equal(new[] { NetworkManager.Connected, 4321, NetworkManager.Connected }, seen.ConvertAll(args => args.proto));
            }
            finally
            {
                // Runs whether or not an assert failed, so a failing test does not leave the
                // shared client pointed at the test's port.
                net.Close();
                listener.Stop();
                foreach (int proto in protos) _Event.RemoveListener(proto, record);
                AppConst.SocketAddress = address;
                AppConst.SocketPort = port;
                _NetWork.isOpenReconnet = reconnect;
                isConnect.SetValue(null, connected);
                Login.Instance.currentState = stage;
            }
        }

        [Fact]
        public void ResourceLoaderNormalisesBundlesAndReadsAssets()
        {
            ResourceManager loader = ResourceManager.Instance;
            // Bundle names are given in mixed case without an extension and in lower case with
            // .unity3d; Assert.Same requires both spellings to resolve to one loaded object, while
            // another asset name in the same bundle yields a different object.
            UnityEngine.GameObject prefab = loader.LoadPrefab("_main_UIPrefabs_TestPanel", "TestPanel");
            Assert.Same(prefab, loader.LoadAsset<UnityEngine.GameObject>("_main_uiprefabs_testpanel.unity3d", "TestPanel"));
            Assert.Same(loader.LoadSprite("_main_cityres_ActionTexture", "act_1"), loader.LoadSprite("_main_cityres_actiontexture", "act_1"));
            Assert.NotSame(prefab, loader.LoadPrefab("_main_uiprefabs_testpanel", "Other"));

            TextAsset config = loader.LoadAsset<TextAsset>("_main_textscfg", "GameConfigCfg");
            // Only the opening '[' after any leading whitespace is checked; a table name that does
            // not exist reads as null rather than throwing.
            Assert.StartsWith("[", config.text.TrimStart());
            Assert.Null(loader.LoadAsset<TextAsset>("_main_textscfg", "NoSuchTable"));

            // The big node's plots come from its structure file.
            UnityEngine.GameObject bigNode = UnityEngine.Object.Instantiate(loader.LoadAsset<UnityEngine.GameObject>("_main_cityprefab_other", "BigNode"));
            // GetComponentsInChildren counts renderers at every depth below Nodes; 64 is the plot
            // count this test expects.
            Assert.Equal(64, bigNode.transform.Find("Nodes").GetComponentsInChildren<SpriteRenderer>().Length);
            UnityEngine.Object.Destroy(bigNode);
        }

        [Fact]
        public void TsFindSearchesEveryLevelBelow()
        {
            Transform root = new UnityEngine.GameObject("Root").transform;
            Transform layer = new UnityEngine.GameObject("layer3").transform;
            layer.SetParent(new UnityEngine.GameObject("Canvas").transform);
            layer.parent.SetParent(root);
            // layer3 sits two levels below Root, under Canvas, so the search has to go past direct
            // children; Root's own name does not match itself.
            Assert.Same(layer, root.TsFind("layer3"));
            Assert.Null(root.TsFind("layer4"));
            Assert.Null(root.TsFind("Root"));
            UnityEngine.Object.Destroy(root.gameObject);
        }
    }
}
