/*
 * Runs the client login as three connections made one after another: account server, login server,
 * then game server. currentState records which server is being connected, and Msg_OnConnect reads
 * it to decide which request to send once the socket is up. The account response gives token and
 * uid. The login response gives the server list, from which one server is picked for Connet2Game.
 * The game server's auth sync gives playerId, which leads either to player creation or to loading
 * game data. GameEnter.LoadWithTest switches between a username/password path that goes through
 * panels and an automatic path based on the device ID.
 */
using System;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Login : Singleton<Login>
    {
        public string userName = string.Empty;
        public string passWord = string.Empty;
        /// <summary>
        /// Comes from the account server's auth response. The same value is then sent to the login
        /// server, to game auth and to reconnect.
        /// </summary>
        int token = 0;
        public ulong uid = 0;
        public ulong playerId = 0;
        /// <summary>
        /// Saved on each game connect so that, after a reconnect, the login handler can choose the
        /// same server number again.
        /// </summary>
        public int lastServerNo = 0;
        /// <summary>
        /// Must be set before _NetWork.SendConnect, because the connect-success handler uses it to
        /// pick which request to send.
        /// </summary>
        public ConnectState currentState = ConnectState.None;
        /// <summary>
        /// In test mode nothing connects until StartLogin is called from the panel. Otherwise it
        /// connects to the account server right away behind a black mask.
        /// </summary>
        public void Init()
        {
            if (GameEnter.LoadWithTest)
            {
                BaseViewModel<LoginPanel>.Instance.Show();
            }
            else
            {
                Connet2Account();
                BaseViewModel<BlackMaskPanel>.Instance.Show();
            }
            _Event.AddListener((int)NetDefines.NetMsg.NmConnSvrSucc, Msg_OnConnect);
            // Both token response kinds go to one handler, which parses either one as
            // MsgAccountAuthRes.
            _Event.AddListener((int)NetDefines.NetMsg.NmAccountAuthAToken, Msg_NmAccountTokenAuthRes);
            _Event.AddListener((int)NetDefines.NetMsg.NmAccountAuthRToken, Msg_NmAccountTokenAuthRes);
            _Event.AddListener((int)NetDefines.NetMsg.NmDeviceAuthReq, Msg_NmDeviceAuthRes);
            _Event.AddListener((int)NetDefines.NetMsg.NmLoginUserLogin, Msg_NmLoginUserLoginRes);
            _Event.AddListener((int)NetDefines.NetMsg.NmGameUserAuth, Msg_NmGameUserAuthRes);
            _Event.AddListener((int)NetDefines.NetMsg.NmGameUserAuthSyn, Msg_NmGameUserAuthSyn);
            _Event.AddListener((int)NetDefines.NetMsg.NmGameReconnect, Msg_NmGameReconnectRes);
        }

        /// <summary>
        /// Reads the login response through Msgs.GetMsg on every access. Msg_NmLoginUserLoginRes
        /// merges the response and then takes its server list from here.
        /// </summary>
        public MsgLoginClient.MsgUserLoginRes loginInfo
        {
            get
            {
                return Msgs.GetMsg<MsgLoginClient.MsgUserLoginRes>();
            }
        }

        /// <summary>
        /// Removes exactly the eight handlers that Init added. Adding a listener in Init requires
        /// removing it here too, or it stays subscribed.
        /// </summary>
        public void Destory()
        {
            _Event.RemoveListener((int)NetDefines.NetMsg.NmConnSvrSucc, Msg_OnConnect);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmAccountAuthAToken, Msg_NmAccountTokenAuthRes);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmAccountAuthRToken, Msg_NmAccountTokenAuthRes);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmDeviceAuthReq, Msg_NmDeviceAuthRes);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmLoginUserLogin, Msg_NmLoginUserLoginRes);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmGameUserAuth, Msg_NmGameUserAuthRes);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmGameUserAuthSyn, Msg_NmGameUserAuthSyn);
            _Event.RemoveListener((int)NetDefines.NetMsg.NmGameReconnect, Msg_NmGameReconnectRes);
        }
        /// <summary>
        /// 点击登录
        /// </summary>
        public void StartLogin()
        {
            Connet2Account();
        }

        /// <summary>
        /// Every login starts here. The address comes from GameEnter, and the port is the account
        /// port.
        /// </summary>
        void Connet2Account()
        {
            GameWork.AppConst.SocketAddress = GameEnter.IpAddress;
            GameWork.AppConst.SocketPort = GameEnter.account_Port;
            currentState = ConnectState.Account;
            _NetWork.SendConnect();
        }

        void Connet2Login()
        {
            currentState = ConnectState.Login;
            GameWork.AppConst.SocketAddress = GameEnter.IpAddress;
            GameWork.AppConst.SocketPort = GameEnter.login_Port;
            _NetWork.SendConnect();
        }

        /// <summary>
        /// Address and port come from the chosen server entry instead of GameEnter, and its number
        /// is kept in lastServerNo for reconnects.
        /// </summary>
        public void Connet2Game(MsgLoginClient.sMsgGameServerInfo severInfo)
        {
            UnityEngine.Debug.Log("登录游戏服务器");
            currentState = ConnectState.Game;
            GameWork.AppConst.SocketAddress = severInfo.Addr;
            GameWork.AppConst.SocketPort = severInfo.Port;
            lastServerNo = severInfo.No;
            _NetWork.SendConnect();
        }

        public void Update()
        {

        }

        #region 网络消息
        /// <summary>
        /// 连接账户服务器成功
        /// </summary>
        public void Msg_OnConnect(GameWork.NetArgs args)
        {
            // Since connect-success is the same event for all three servers, the state decides
            // what to send. None sends nothing.
            switch (currentState)
            {
                case ConnectState.Account:
                    {
                        if (GameEnter.LoadWithTest)
                        {
                            // In test mode the account server is authenticated with the typed
                            // username and password. Otherwise the device's unique identifier is
                            // sent.
                            MsgAccountClient.MsgAccountAuthReq netdata = Msgs.NewMsg<MsgAccountClient.MsgAccountAuthReq>();
                            netdata.AccountUid = userName;
                            netdata.AccountPwd = passWord;

                            _NetWork.Send((int)NetDefines.NetMsg.NmAccountAuth, netdata.ToByteArray());
                        }
                        else
                        {
                            MsgAccountClient.MsgDeviceAuthReq netdata = Msgs.NewMsg<MsgAccountClient.MsgDeviceAuthReq>();
                            netdata.StrDevice = SystemInfo.deviceUniqueIdentifier;
                            UnityEngine.Debug.Log("设备号" + netdata.StrDevice.Length + ":" + netdata.StrDevice);
                            _NetWork.Send((int)NetDefines.NetMsg.NmDeviceAuthReq, netdata.ToByteArray());
                        }
                    }
                    break;
                case ConnectState.Login:
                    {
                        MsgLoginClient.MsgUserLoginReq netdata = Msgs.GetMsg<MsgLoginClient.MsgUserLoginReq>();
                        UnityEngine.Debug.Log("用户ID:" + uid);
                        // Convert.ToInt64 throws OverflowException if uid is greater than
                        // long.MaxValue.
                        netdata.Uid = Convert.ToInt64(uid);
                        netdata.Token = token;
                        netdata.ChannelId = 0;
                        _NetWork.Send((int)NetDefines.NetMsg.NmLoginUserLogin, netdata.ToByteArray());
                    }
                    break;
                case ConnectState.Game:
                    {
                        // Reconnecting is turned on only once a game-server connection has
                        // succeeded.
                        _NetWork.isOpenReconnet = true;
                        // During a reconnect the saved playerId, token and uid restore the session
                        // instead of starting a new auth.
                        if (_NetWork.isReconnet)
                        {
                            MsgGameClient.MsgReconnectReq netdata = Msgs.NewMsg<MsgGameClient.MsgReconnectReq>();
                            netdata.PlayerId = playerId;
                            netdata.Token = token;
                            netdata.UserId = uid;
                           
                            _NetWork.Send((int)NetDefines.NetMsg.NmGameReconnect, netdata.ToByteArray());
                        }
                        else
                        {
                            MsgGameClient.MsgUserAuthReq netdata = Msgs.GetMsg<MsgGameClient.MsgUserAuthReq>();
                            netdata.UserId = uid;
                            netdata.Token = token;
                            // Starts as invalid and changes only if AppConst.Platform matches one
                            // of the two literal strings exactly. Any other value is sent as
                            // invalid.
                            netdata.Platform = (int)MsgCommonClient.enPlatform.PlatformInvalid;
                            if (GameWork.AppConst.Platform == "Andriod")
                                netdata.Platform = (int)MsgCommonClient.enPlatform.PlatformAndroid;
                            else if (GameWork.AppConst.Platform == "IOS")
                                netdata.Platform = (int)MsgCommonClient.enPlatform.PlatformIos;
                            netdata.ChannelId = 0;
                            netdata.ProductId = 0;
                            netdata.ChannelName = "";
                            _NetWork.Send((int)NetDefines.NetMsg.NmGameUserAuth, netdata.ToByteArray());
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// 账户服务器账户登录返回
        /// </summary>
        public void Msg_NmAccountTokenAuthRes(GameWork.NetArgs args)
        {
            // A non-success code does nothing, so the login stops here and no error is shown.
            if (MsgCommonClient.enErrorCode.Success == (MsgCommonClient.enErrorCode)args.errocode)
            {
                var msg = Msgs.GetMsg<MsgAccountClient.MsgAccountAuthRes>();
                msg.MergeFrom(args.data);
                token = msg.Token;
                // Both uid and token are stored before Connet2Login, because the login server
                // request sends both.
                uid = Convert.ToUInt64(msg.Uid);
                Connet2Login();
            }
        }

        /// <summary>
        /// 账户服务器设备登录返回
        /// </summary>
        public void Msg_NmDeviceAuthRes(GameWork.NetArgs args)
        {
            if (MsgCommonClient.enErrorCode.Success == (MsgCommonClient.enErrorCode)args.errocode)
            {
                var msg = Msgs.GetMsg<MsgAccountClient.MsgDeviceAuthRes>();
                msg.MergeFrom(args.data);
                token = msg.Token;
                uid = Convert.ToUInt64(msg.Uid);
                Connet2Login();
            }
        }

        /// <summary>
        /// 登陆服务器返回
        /// </summary>
        public void Msg_NmLoginUserLoginRes(GameWork.NetArgs args)
        {
            if (MsgCommonClient.enErrorCode.Success == (MsgCommonClient.enErrorCode)args.errocode)
            {
                // The response has to be merged first, because the loginInfo reads below see only
                // what was merged here.
                Msgs.NewMsg<MsgLoginClient.MsgUserLoginRes>().MergeFrom(args.data);
                if (_NetWork.isReconnet)
                {
                    // A reconnect goes back to the server whose No equals lastServerNo. If the
                    // list does not contain it, no connection is made.
                    for (int i = 0; i < loginInfo.Servers.Count; ++i)
                    {
						if (loginInfo.Servers[i].No == lastServerNo){
							Connet2Game(loginInfo.Servers[i]);
							break;
						}
                    }
                }
                else if (GameEnter.LoadWithTest)
                {
                    BaseViewModel<LoginPanel>.Instance.Hide();
                    BaseViewModel<ServerPanel>.Instance.Show();
                }
				else
				{
					for (int i = 0; i < loginInfo.Servers.Count; ++i)
					{
                        // The automatic path connects to the first server whose ServiceStatus is
                        // 1. If no server matches, it stops with no further connection.
                        if (loginInfo.Servers[i].ServiceStatus == 1)
                        {
                            Connet2Game(loginInfo.Servers[i]);
                            break;
                        }
					}
				}
            }
        }

        /// <summary>
        /// 游戏服务器UserAuth
        /// </summary>
        public void Msg_NmGameUserAuthRes(GameWork.NetArgs args)
        {
            if (MsgCommonClient.enErrorCode.Success != (MsgCommonClient.enErrorCode)args.errocode)
            {
            }
        }

        /// <summary>
        /// 游戏服务器玩家同步消息返回
        /// </summary>
        public void Msg_NmGameUserAuthSyn(GameWork.NetArgs args)
        {
            if (MsgCommonClient.enErrorCode.Success == (MsgCommonClient.enErrorCode)args.errocode)
            {
                var msg = Msgs.NewMsg<MsgGameClient.MsgUserAuthSyn>();
                msg.MergeFrom(args.data);
                playerId = msg.PlayerId;
                // A playerId of 0 leads to player creation instead of loading game data. In test
                // mode the panel asks for a name. Otherwise creation is requested with an empty
                // name.
                if (playerId == 0)
                {
                    if (GameEnter.LoadWithTest)
                    {
                        BaseViewModel<ServerPanel>.Instance.ShowCreateName();

                    }else
                    {
                        MsgGameClient.MsgPlayerCreateReq netdata = Msgs.GetMsg<MsgGameClient.MsgPlayerCreateReq>();
                        netdata.Name = "";
                        _NetWork.Send((int)NetDefines.NetMsg.NmGamePlayerCreate, netdata.ToByteArray());
                    }
                }
                else
                {
                    GameMain.Instance.GetGameData();
                }
            }
        }

        /// <summary>
        /// If the reconnect succeeds, game data is loaded. If it fails, the whole chain starts
        /// again from the account server, which picks up new token and uid values.
        /// </summary>
        public void Msg_NmGameReconnectRes(GameWork.NetArgs args)
        {
            if (MsgCommonClient.enErrorCode.Success == (MsgCommonClient.enErrorCode)args.errocode)
            {
                GameMain.Instance.GetGameData();
            }
            else
            {
				Connet2Account();
            }
        }
        #endregion
    }
}
