// Stands in for the game's servers (account, login and game): not a rebuilt game server.
// This file answers the sign-in chain: the account server (9003 device auth, 9000 user-name auth
// answered on 9001), the login server (8000 server list) and the game server's user auth (20, then
// the push 21), character creation (22) and session resume (3).
using System;
using MsgAccountClient;
using MsgCommonClient;
using MsgGameClient;
using MsgLoginClient;

namespace GameServer
{
    public sealed partial class Server
    {
        private Account NewAccount()
        {
            Account a = new Account { Uid = State.NextUid++, Token = random.Next(1, int.MaxValue) };
            State.ByUid.Add(a.Uid, a);
            return a;
        }

        private void HandleAccount(Connection c, int proto, byte[] body)
        {
            if (proto == (int)ProtocolAccount.NmDeviceAuthReq)
            {
                // One account per device id (any string, also the empty one).
                MsgDeviceAuthReq req = Parse<MsgDeviceAuthReq>(body);
                Account a;
                if (!State.ByDevice.TryGetValue(req.StrDevice, out a)) State.ByDevice.Add(req.StrDevice, a = NewAccount());
                c.Send(proto, 0, new MsgDeviceAuthRes { Uid = a.Uid, Token = a.Token });
            }
            else if (proto == (int)ProtocolAccount.NmAccountAccountAuthReq)
            {
                // Test mode: one account per user name, any password; the reply goes out on 9001.
                MsgAccountAuthReq req = Parse<MsgAccountAuthReq>(body);
                string user = req.AccountUid.Trim();
                if (user.Length == 0)
                {
                    c.Send((int)ProtocolAccount.NmAccountAccountAuthRes, (int)MsgAccountClient.ErrorCode.AccountAuthFail4, null);
                    return;
                }
                Account a;
                if (!State.ByUserName.TryGetValue(user, out a)) State.ByUserName.Add(user, a = NewAccount());
                c.Send((int)ProtocolAccount.NmAccountAccountAuthRes, 0, new MsgAccountAuthRes { Uid = a.Uid, Token = a.Token });
            }
            else
            {
                c.Send(proto, (int)MsgAccountClient.ErrorCode.Fail, null);
            }
        }

        private void HandleLogin(Connection c, int proto, byte[] body)
        {
            if (proto != (int)ProtocolLogin.NmLoginUserLoginReq)
            {
                c.Send(proto, (int)enErrorCode.Fail, null);
                return;
            }
            MsgUserLoginReq req = Parse<MsgUserLoginReq>(body);
            Account a;
            if (!State.ByUid.TryGetValue(req.Uid, out a) || a.Token != req.Token)
            {
                c.Send(proto, (int)enErrorCode.Fail, null);
                return;
            }
            MsgUserLoginRes res = new MsgUserLoginRes { ServerTime = Now() };
            res.Servers.Add(new sMsgGameServerInfo
            {
                No = 1, Name = "local", Addr = "127.0.0.1", Port = GamePort,
                ServiceStatus = 1, ServerStatus = 0, IsRecommend = true, ShowTime = 0, OpenTime = 0,
            });
            if (a.Player != null) res.Infos.Add(new sMsgHeadquarterInfo { GameSrvNo = 1 });
            c.Send(proto, 0, res);
        }

        /// <summary>Ties a game connection to an account and, when it has one, its player.</summary>
        private void Bind(Connection c, Account a)
        {
            c.Account = a;
            c.Player = a.Player;
            if (a.Player != null) a.Player.Connection = c;
        }

        /// <summary>20: token check, reply 20 (empty), then push 21 with the player id (0 = no character yet).</summary>
        private void UserAuth(Connection c, byte[] body)
        {
            MsgUserAuthReq req = Parse<MsgUserAuthReq>(body);
            Account a;
            if (!State.ByUid.TryGetValue((long)req.UserId, out a) || a.Token != req.Token)
            {
                c.Send((int)Protocol.NmGameUserAuthRes, (int)MsgGameClient.ErrorCode.UserAuthFail, null);
                return;
            }
            Bind(c, a);
            c.Send((int)Protocol.NmGameUserAuthRes, 0, null);
            c.Send((int)Protocol.NmGameUserAuthSyn, 0, new MsgUserAuthSyn { PlayerId = a.Player == null ? 0 : a.Player.Id });
        }

        /// <summary>22: creates the character of the signed-in account; an empty name becomes "Player" + id.</summary>
        private void PlayerCreate(Connection c, byte[] body)
        {
            MsgPlayerCreateReq req = Parse<MsgPlayerCreateReq>(body);
            if (c.Account == null)
            {
                c.Send((int)Protocol.NmGamePlayerCreateRes, (int)MsgGameClient.ErrorCode.PlayerCreateFail, null);
                return;
            }
            if (c.Account.Player != null)
            {
                c.Send((int)Protocol.NmGamePlayerCreateRes, (int)MsgGameClient.ErrorCode.PlayerCreateFail1, null);
                return;
            }
            ulong id = State.NextPlayerId++;
            string name = req.Name.Trim();
            Player p = Player.Create(Config, id, c.Account.Uid, name.Length > 0 ? name : "Player" + id, Now());
            State.Players.Add(id, p);
            c.Account.Player = p;
            Bind(c, c.Account);
            c.Send((int)Protocol.NmGamePlayerCreateRes, 0, new MsgPlayerCreateRes { PlayerId = id });
        }

        /// <summary>3: resumes when the token and the player match; otherwise non-zero, and the client redoes the chain.</summary>
        private void Reconnect(Connection c, byte[] body)
        {
            MsgReconnectReq req = Parse<MsgReconnectReq>(body);
            Account a;
            if (!State.ByUid.TryGetValue((long)req.UserId, out a) || a.Token != req.Token || a.Player == null || a.Player.Id != req.PlayerId)
            {
                c.Send((int)Protocol.NmGameReconnectRes, (int)MsgGameClient.ErrorCode.UserAuthFail, null);
                return;
            }
            Bind(c, a);
            c.Send((int)Protocol.NmGameReconnectRes, 0, null);
        }
    }
}
