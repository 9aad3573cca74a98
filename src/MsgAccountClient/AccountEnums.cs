/*
 * Account-service error codes and message ids, where account auth uses separate request and
 * response ids (9000, 9001) but token and device auth each share one value (9002, 9003).
 */
namespace MsgAccountClient
{
    public enum ErrorCode
    {
        Success = 0,
        Fail = 1,
        AccountAuthFail = 1000,
        AccountAuthFail1 = 1001,
        AccountAuthFail2 = 1002,
        AccountAuthFail3 = 1003,
        AccountAuthFail4 = 1004,
        AccountAuthFail5 = 1005,
    }

    public enum ProtocolAccount
    {
        NmAccountBegin = 0,
        NmAccountAccountAuthReq = 9000,
        NmAccountAccountAuthRes = 9001,
        NmAccountTokenAuthReq = 9002,
        NmAccountTokenAuthRes = 9002,
        NmDeviceAuthReq = 9003,
        NmDeviceAuthRes = 9003,
    }
}
