using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GameWork
{
    /// <summary>
    /// One socket event or message handed to the hot-fix code. data is never null.
    /// </summary>
    public class NetArgs
    {
        public int proto;
        public int errocode;
        public byte[] data = new byte[0];

        public override string ToString()
        {
            return "proto:" + proto + " errocode:" + errocode + " len:" + data.Length;
        }
    }

    /// <summary>
    /// The game's TCP client. Framing, both ways: a 4-byte big-endian length L of the rest of the
    /// frame, a 2-byte big-endian proto id, a 4-byte big-endian errocode (0 from the client), then
    /// the body (L - 6 bytes, may be empty).
    /// Every event reaches _NetWork.OnSocket on the main thread: 10001 after a connect, 10003 when
    /// a connect fails, 10002 when the peer closes; a socket this side closes raises nothing.
    /// </summary>
    public class NetworkManager : SingletonBehaviour<NetworkManager>
    {
        public const int HeaderLength = 6;
        public const int Connected = 10001;
        public const int Closed = 10002;
        public const int ConnectFailed = 10003;

        /// <summary>Points every address the code dials at this machine when set.</summary>
        public const string AddressSetting = "HOTFIX_SERVER_ADDRESS";

        private readonly ConcurrentQueue<KeyValuePair<int, NetArgs>> events = new ConcurrentQueue<KeyValuePair<int, NetArgs>>();
        private TcpClient client;
        private NetworkStream stream;
        private int generation;

        public void SendConnect()
        {
            Close();
            int current = generation;
            TcpClient socket = new TcpClient();
            client = socket;
            string address = Environment.GetEnvironmentVariable(AddressSetting);
            if (string.IsNullOrEmpty(address)) address = AppConst.SocketAddress;
            // A thread of its own connects and then reads, so a socket never holds a pool thread.
            Thread thread = new Thread(() =>
            {
                try
                {
                    socket.Connect(address, AppConst.SocketPort);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("connect " + address + ":" + AppConst.SocketPort + " failed: " + e.Message);
                    Post(current, new NetArgs { proto = ConnectFailed });
                    return;
                }
                Post(current, new NetArgs { proto = Connected });
                Receive(current, socket.GetStream());
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void SendMessage(ushort protocol, byte[] data)
        {
            if (stream == null)
            {
                Debug.LogWarning("not connected, dropped " + protocol);
                return;
            }
            byte[] frame = Frame(protocol, 0, data);
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Debug.LogWarning("send " + protocol + " failed: " + e.Message);
            }
        }

        /// <summary>Closes the socket without raising an event.</summary>
        public void Close()
        {
            generation++;
            stream = null;
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        /// <summary>One frame of proto, errocode and body (null for none).</summary>
        public static byte[] Frame(int proto, int errocode, byte[] body)
        {
            int bodyLength = body == null ? 0 : body.Length;
            byte[] frame = new byte[4 + HeaderLength + bodyLength];
            BinaryPrimitives.WriteInt32BigEndian(frame, HeaderLength + bodyLength);
            BinaryPrimitives.WriteUInt16BigEndian(frame.AsSpan(4), (ushort)proto);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(6), errocode);
            if (bodyLength > 0) Array.Copy(body, 0, frame, 4 + HeaderLength, bodyLength);
            return frame;
        }

        /// <summary>Reads one frame; null at the end of the stream.</summary>
        public static NetArgs ReadFrame(Stream input)
        {
            byte[] header = new byte[4 + HeaderLength];
            if (!ReadFully(input, header)) return null;
            byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(header) - HeaderLength];
            if (!ReadFully(input, body)) return null;
            return new NetArgs
            {
                proto = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(4)),
                errocode = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(6)),
                data = body,
            };
        }

        private void Receive(int current, Stream input)
        {
            try
            {
                NetArgs args;
                while ((args = ReadFrame(input)) != null) Post(current, args);
            }
            catch (Exception e)
            {
                if (current == generation) Debug.LogWarning("receive ended: " + e.Message);
            }
            Post(current, new NetArgs { proto = Closed });
        }

        private static bool ReadFully(Stream input, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = input.Read(buffer, read, buffer.Length - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>Queues an event with the socket generation it belongs to.</summary>
        private void Post(int current, NetArgs args)
        {
            events.Enqueue(new KeyValuePair<int, NetArgs>(current, args));
        }

        /// <summary>Hands the queued events on, dropping those of a socket closed since.</summary>
        void Update()
        {
            KeyValuePair<int, NetArgs> item;
            while (events.TryDequeue(out item))
            {
                if (item.Key != generation) continue;
                if (item.Value.proto == Connected) stream = client.GetStream();
                else if (item.Value.proto == Closed || item.Value.proto == ConnectFailed) stream = null;
                HotFix_Project._NetWork.OnSocket(item.Value);
            }
        }
    }
}
