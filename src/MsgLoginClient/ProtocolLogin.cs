/*
 * Login-service ids; the user login request and response share 8000.
 */
namespace MsgLoginClient
{
    public enum ProtocolLogin
    {
        NmLoginBegin = 0,
        NmLoginUserLoginReq = 8000,
        NmLoginUserLoginRes = 8000,
        NmLoginUserKickedSyn = 8001,
    }
}
