/*
 * Tracks the game socket's connection on a throttled update hook. While Login is in the Game
 * state, it sends a heartbeat about every 3.3 s and treats 10 s without any incoming message as a
 * disconnect. When isOpenReconnet is set, it retries connecting. OnSocket receives each network
 * event: it resets the silence timer, logs, shows error tips, and routes the event to _Event
 * listeners or the connect and disconnect handlers.
 */
using GameWork;
using UnityEngine;

namespace HotFix_Project
{
    class _NetWork : Base
    {
        public static void Init()
        {
            GameEnter.AddUpdateLow(Update);
        }

        private static bool isConnect = false;
        private static float waitPingTime = 0;
        private static float waitHertTime = 0;
        private static float waitReconnetTime = 0;
        public static bool isOpenReconnet = false;
        public static bool isReconnet = false;//正在重连

        /// <summary>
        /// Being a throttled handler, deltaTime here is the time since this group's last call
        /// (about five frames), so all timers advance in those steps.
        /// </summary>
        private static void Update(float deltaTime)
        {
            if (Singleton<Login>.Instance.currentState == ConnectState.Game)
            {
                if (isConnect)
                {
                    waitPingTime += deltaTime;
                    waitHertTime += deltaTime;
                    if (waitPingTime > 3.3f)
                    {
                        SendHert();
                        waitPingTime = 0;
                    }
                }
                // The reply counter resets on each message received (OnHert), so 10 s without
                // one, heartbeat replies included, counts as a dead connection.
                if (isConnect && waitHertTime > 10)
                {
                    OnDisConnet();
                }

                // SendConnect sets the timer to 4. The check comes before the decrement, so a
                // retry starts on the first call after the timer has gone below zero, roughly 4 s
                // after the last attempt.
                if (!isConnect && isOpenReconnet)
                {
                    if (waitReconnetTime < 0)
                    {
                        Reconnect();
                    }
                    waitReconnetTime -= deltaTime;
                }
            }
        }

        public static void Unload()
        {
            // The handler was added to a throttled list, so it is removed from there.
            GameEnter.RemoveUpdateLow(Update);
        }

        public static void OnSocket(NetArgs args)
        {
            // Every incoming event counts as proof of life, including errors and connect events.
            OnHert();
            if(args.errocode != 0)
                Debug.LogError("recive error msg->>" + args);
            else
                Debug.LogWarning("recive msg->>" + args);

            // PlayerData5 errors are logged but show no red tip.
            if (args.errocode != 0 && args.proto != (int)MsgGameClient.Protocol.NmGamePlayerData5Res)
                OnErrorCode(args.errocode);

            // A connect marks connected, a close or a failed connect disconnected; disconnect
            // events are not broadcast to listeners.
            if (args.proto == NetworkManager.Connected)
            {
                OnConnect();
                _Event.Brocast(args.proto, args);
            }
            else if (args.proto == NetworkManager.Closed || args.proto == NetworkManager.ConnectFailed)
            {
                OnDisConnet();
            }
            else
            {
                _Event.Brocast(args.proto, args);
            }
        }
        private static void OnConnect()
        {
            isConnect = true;
        }
        private static void OnHert()
        {
            waitHertTime = 0;
        }

        private static void SendHert()
        {
            // The heartbeat has no body.
            Base.NetworkMgr.SendMessage((ushort)MsgGameClient.Protocol.NmGameHeartbeatReq, null);
        }

        private static void OnDisConnet()
        {
            isConnect = false;
            // With reconnecting enabled, a reconnect starts at once. A ConnectFailed during a
            // reconnect comes here too, so it retries immediately.
            if (isOpenReconnet) Reconnect();
            UnityEngine.Debug.LogError("Network.OnDisconnect------->>>>");
        }

        public static void Send(int proto, byte[] data)
        {
            // The protocol id is cast to ushort for the network manager.
            Debug.Log("send msg:->>" + proto);
            Base.NetworkMgr.SendMessage((ushort)proto, data);
        }

        public static void SendConnect()
        {
            // Setting the 4 s window before connecting gives the attempt time before Update
            // retries.
            waitReconnetTime = 4;
            Base.NetworkMgr.SendConnect();
        }

        private static void Reconnect()
        {
            UnityEngine.Debug.Log("Reconnect");
            BaseViewModel<TipsPanel>.Instance.ShowWaitTip("正在重连...", Color.white);
            waitReconnetTime = 0;
            isReconnet = true;
            SendConnect();
        }
        /// <summary>
        /// Clearing isOpenReconnet means a later Closed event or timeout does not start a
        /// reconnect.
        /// </summary>
        public static void DisConnect()
        {
            isConnect = false;
            isOpenReconnet = false;
            Base.NetworkMgr.Close();
        }
        /// <summary>
        /// Uses the error config's English text when the language is English and its Ch text
        /// otherwise. Codes with no config show a generic message with the number.
        /// </summary>
        public static void OnErrorCode(int errorCode) 
        {
            MsgErrorCodeCfg cfg = Base.CfgMgr.GetData<MsgErrorCodeCfg>(errorCode);
            if (cfg != null) {
                string msg = Base.LocalizeMgr.type == eLanguageType.English ? cfg.Eng : cfg.Ch;
                BaseViewModel<TipsPanel>.Instance.ShowRedTip(msg, 1);
            }
            else
            {
                BaseViewModel<TipsPanel>.Instance.ShowRedTip("Unknow Error! Code:" + errorCode, 1);
            }
        }
    }
}
