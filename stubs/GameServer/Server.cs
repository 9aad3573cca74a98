// Stands in for the game's servers (account, login and game): not a rebuilt game server.
// This file holds the connections (framed as the client's NetworkManager frames), the listeners and the timer loop, and the
// console entry point. State lives in memory only; nothing is saved across runs.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using GameWork;
using Google.Protobuf;

namespace GameServer
{
    public enum ServerRole { Account, Login, Game }

    /// <summary>
    /// One client socket. A reader thread hands each frame to the server in order; a writer thread
    /// sends queued frames, so sending never blocks the caller.
    /// </summary>
    public sealed class Connection
    {
        public readonly ServerRole Role;
        /// <summary>Set by a successful 20 or 3 on the game port (and 22 for the player).</summary>
        public Account Account;
        public Player Player;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly BlockingCollection<byte[]> outgoing = new BlockingCollection<byte[]>();
        private int closed;

        internal Connection(ServerRole role, TcpClient client)
        {
            Role = role;
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public bool IsClosed { get { return closed != 0; } }

        public void Send(int proto, int errocode, IMessage body)
        {
            if (IsClosed) return;
            try { outgoing.Add(NetworkManager.Frame(proto, errocode, body == null ? null : body.ToByteArray())); }
            catch (InvalidOperationException) { }
        }

        internal void Run(Action<Connection, int, byte[]> onFrame, Action<Connection> onClosed, Action<string> log)
        {
            Thread writer = new Thread(WriteLoop) { IsBackground = true, Name = "write " + Role };
            writer.Start();
            try
            {
                NetArgs frame;
                while ((frame = NetworkManager.ReadFrame(stream)) != null) onFrame(this, frame.proto, frame.data);
            }
            catch (Exception e)
            {
                if (!IsClosed) log(Role + " connection dropped: " + e.Message);
            }
            Close();
            onClosed(this);
        }

        private void WriteLoop()
        {
            try
            {
                foreach (byte[] frame in outgoing.GetConsumingEnumerable()) stream.Write(frame, 0, frame.Length);
            }
            catch (Exception) { }
            Close();
        }

        /// <summary>Closes the socket after the frames already queued have been written.</summary>
        public void Close()
        {
            if (Interlocked.Exchange(ref closed, 1) != 0) return;
            outgoing.CompleteAdding();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // Give the writer a moment to flush what is queued, then drop the socket.
                for (int i = 0; i < 20 && outgoing.Count > 0; i++) Thread.Sleep(10);
                try { client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                client.Close();
            });
        }
    }

    public sealed class ServerOptions
    {
        public int AccountPort = HotFix_Project.GameEnter.account_Port;
        public int LoginPort = HotFix_Project.GameEnter.login_Port;
        /// <summary>The game port the login server's list gives. 0 picks a free port (also for the other two).</summary>
        public int GamePort = 14031;
        /// <summary>The Assets folder holding GameWork/Res/_Main/TextsCfg; null: see ConfigTables.FindAssets.</summary>
        public string AssetsPath;
        /// <summary>How often due upgrades and transports are checked.</summary>
        public int TickMilliseconds = 500;
        /// <summary>Where problems are written (null: Console.Error).</summary>
        public Action<string> Log;
    }

    /// <summary>
    /// The three servers in one process: account (9000/9003), login (8000) and game (everything
    /// else), each on its own loopback port. Requests of one connection are handled in order; all
    /// shared state is touched under one lock.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        public readonly ConfigTables Config;
        public readonly GameState State = new GameState();
        public int AccountPort { get; private set; }
        public int LoginPort { get; private set; }
        public int GamePort { get; private set; }
        /// <summary>Seconds added to the wall clock (tests can move time forward, then call Tick).</summary>
        public int ClockOffset;

        private readonly ServerOptions options;
        private readonly object gate = new object();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<Connection> connections = new List<Connection>();
        private readonly Random random = new Random();
        private Timer timer;
        private bool running;

        public Server(ServerOptions options = null)
        {
            this.options = options ?? new ServerOptions();
            Config = ConfigTables.Load(this.options.AssetsPath);
        }

        /// <summary>Unix seconds (UTC) as the server sees them; every time sent to the client uses this.</summary>
        public int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockOffset;
        }

        /// <summary>Reads the state under the server lock (for tests and tools).</summary>
        public T Inspect<T>(Func<GameState, T> read)
        {
            lock (gate) return read(State);
        }

        /// <summary>Changes the state under the server lock (for tests: set up resources, items, ...).</summary>
        public void Change(Action<GameState> change)
        {
            lock (gate) change(State);
        }

        public void Start()
        {
            if (running) return;
            running = true;
            AccountPort = Listen(ServerRole.Account, options.AccountPort);
            LoginPort = Listen(ServerRole.Login, options.LoginPort);
            GamePort = Listen(ServerRole.Game, options.GamePort);
            timer = new Timer(_ => Tick(), null, options.TickMilliseconds, options.TickMilliseconds);
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            if (timer != null) timer.Dispose();
            foreach (TcpListener l in listeners) l.Stop();
            listeners.Clear();
            List<Connection> open;
            lock (connections) open = new List<Connection>(connections);
            foreach (Connection c in open) c.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Closes every open connection of the game port (tests use it to make the client reconnect).</summary>
        public void DropGameConnections()
        {
            List<Connection> open;
            lock (connections) open = connections.FindAll(c => c.Role == ServerRole.Game);
            foreach (Connection c in open) c.Close();
        }

        private int Listen(ServerRole role, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            new Thread(() => AcceptLoop(role, listener)) { IsBackground = true, Name = "accept " + role }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private void AcceptLoop(ServerRole role, TcpListener listener)
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Connection c = new Connection(role, client);
                lock (connections) connections.Add(c);
                new Thread(() => c.Run(OnFrame, OnClosed, Log)) { IsBackground = true, Name = "read " + role }.Start();
            }
        }

        private void OnClosed(Connection c)
        {
            lock (connections) connections.Remove(c);
            lock (gate)
            {
                if (c.Player != null && c.Player.Connection == c) c.Player.Connection = null;
            }
        }

        private void OnFrame(Connection c, int proto, byte[] body)
        {
            lock (gate)
            {
                try
                {
                    if (c.Role == ServerRole.Account) HandleAccount(c, proto, body);
                    else if (c.Role == ServerRole.Login) HandleLogin(c, proto, body);
                    else HandleGame(c, proto, body);
                }
                catch (Exception e)
                {
                    // The wire package's InvalidProtocolBufferException is not visible here (it sits
                    // behind an extern alias), so a bad body is told apart by the type name.
                    bool badBody = e.GetType().Name == "InvalidProtocolBufferException";
                    Log("proto " + proto + (badBody ? ": bad body: " + e.Message : ": " + e));
                    c.Send(proto, (int)(badBody ? MsgGameClient.ErrorCode.ParseMsgFaild : MsgGameClient.ErrorCode.Failed), null);
                }
            }
        }

        /// <summary>Finishes the upgrades and transports that are due and pushes burnt-out fuel. The timer calls it every tick.</summary>
        public void Tick()
        {
            lock (gate)
            {
                try { FinishDueWork(Now()); }
                catch (Exception e) { Log("tick: " + e); }
            }
        }

        private void Log(string text)
        {
            if (options.Log != null) options.Log(text);
            else Console.Error.WriteLine(text);
        }

        private static T Parse<T>(byte[] body) where T : IMessage, new()
        {
            T msg = new T();
            msg.MergeFrom(body ?? new byte[0]);
            return msg;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Starts the three servers and runs until Ctrl-C, SIGTERM or the end of stdin (a stdin that
        /// is /dev/null, as for a background job, does not stop it). Ports: --account-port=N,
        /// --login-port=N, --game-port=N; the config folder: HOTFIX_DATA_PATH (the Assets folder).
        /// </summary>
        public static int Main(string[] args)
        {
            ServerOptions options = new ServerOptions();
            foreach (string arg in args)
            {
                string[] kv = arg.Split('=');
                int port;
                if (kv.Length != 2 || !int.TryParse(kv[1], out port)) continue;
                if (kv[0] == "--account-port") options.AccountPort = port;
                else if (kv[0] == "--login-port") options.LoginPort = port;
                else if (kv[0] == "--game-port") options.GamePort = port;
            }

            Server server = new Server(options);
            server.Start();
            Console.WriteLine("account server listening on 127.0.0.1:" + server.AccountPort);
            Console.WriteLine("login server listening on 127.0.0.1:" + server.LoginPort);
            Console.WriteLine("game server listening on 127.0.0.1:" + server.GamePort);
            Console.WriteLine("config tables from " + server.Config.Folder);

            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; done.Set(); }))
            {
                if (!StdinIsDevNull())
                {
                    new Thread(() =>
                    {
                        try { while (Console.In.ReadLine() != null) { } } catch (Exception) { }
                        done.Set();
                    }) { IsBackground = true }.Start();
                }
                done.Wait();
            }
            server.Stop();
            return 0;
        }

        private static bool StdinIsDevNull()
        {
            try
            {
                FileSystemInfo link = new FileInfo("/proc/self/fd/0").ResolveLinkTarget(false);
                return link != null && link.FullName == "/dev/null";
            }
            catch (Exception) { return false; }
        }
    }
}
