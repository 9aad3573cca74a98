namespace MsgCommonClient
{
    /// <summary>
    /// Error code shared by the account and login servers. Success must stay 0, because the
    /// network layer treats errocode 0 as success.
    /// </summary>
    public enum enErrorCode
    {
        Success = 0,
        Fail = 1,
    }

    /// <summary>
    /// Client platform, sent as (int) in MsgGameClient.MsgUserAuthReq.Platform.
    /// </summary>
    public enum enPlatform
    {
        PlatformInvalid = 0,
        PlatformAndroid = 1,
        PlatformIos = 2,
    }
}
