/*
 * Enums for build modes, connection stages, task and UI states, plus the login-chain message ids
 * and a socket callback signature. Each enum holds only named integer constants, so code that
 * stores or passes them as ints must cast back and forth.
 */
namespace HotFix_Project
{
    public enum BuildState
    {
        None = 0,
        BuildRoad = 1,
        RemoveRoad = 2,
        BuildBuilding = 3,
        MoveBuilding = 4,
    }

    public enum ConnectState
    {
        None = 0,
        Account = 1,
        Login = 2,
        Game = 3,
    }

    /// <summary>
    /// Only AllFinish is named, so any other int cast to this enum is still legal but has no name,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    public enum EMTaskChapterStatus
    {
        AllFinish = 3,
    }

    public enum GameState
    {
        None = 0,
        PlayStroy = 1,
        PlayYinLeiEffect = 2,
    }

    public enum LerpMode
    {
        Decelerate = 0,
        Linear = 1,
    }

    public enum LightType
    {
        None = 0,
        RoadLightX = 1,
        RoadLightY = 2,
    }

    public enum MsgErros
    {
        Ok = 0,
    }

    /// <summary>
    /// Ids of the login chain: the local connect event 10001 that _NetWork broadcasts, then the
    /// account, login and game server messages.
    /// </summary>
    public static class NetDefines
    {
        /// <summary>
        /// Several values equal members of the other enums: 9000 to 9003 match ProtocolAccount,
        /// 8000 matches ProtocolLogin.NmLoginUserLoginReq, and 3, 20, 21 and 22 match Protocol, so
        /// int ids compare equal across them only while both sides keep the same numbers.
        /// </summary>
        public enum NetMsg
        {
            NmGameReconnect = 3,
            NmGameUserAuth = 20,
            NmGameUserAuthSyn = 21,
            NmGamePlayerCreate = 22,
            NmLoginUserLogin = 8000,
            NmAccountAuth = 9000,
            NmAccountAuthAToken = 9001,
            NmAccountAuthRToken = 9002,
            NmDeviceAuthReq = 9003,
            NmConnSvrSucc = 10001,
        }
    }

    public delegate void SocketEvent(int proto, int errorCode, byte[] data);

    public enum TaskConType
    {
        GeneralConstruct = 1,
        BuildLvUp = 2,
        BuildingUnlocked = 3,
    }

    public enum TaskStatus
    {
        UnFinish = 1,
        Finish = 2,
        NoGet = 3,
    }

    public enum eAbilityItemType
    {
        None = 0,
        Num = 1,
        Baifengsu = 2,
        desc = 3,
        itemCfgId = 4,
        /// <summary>
        /// Max is one past the last real member, so it can size an array indexed by this enum: 5
        /// slots for 0 to 4.
        /// </summary>
        Max = 5,
    }

    public enum eActionJiasuType
    {
        None = 0,
        Build = 1,
    }

    public enum eButtomProcssType
    {
        None = 0,
        ProductSoldier = 1,
        ProductTool = 2,
        Technology = 3,
        LevelUp = 4,
        Cure = 5,
        Transport = 6,
        YinLeiTa = 7,
    }

    /// <summary>
    /// No member is 0, so default(eLanguageType) is an unnamed value rather than Chinese.
    /// </summary>
    public enum eLanguageType
    {
        Chinese = 1,
        English = 2,
    }

    public enum eMoveDir
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Buttom = 4,
    }

    public enum eSetingKeys
    {
        None = 0,
        ShowResExpedite = 1,
        Max = 2,
    }

    public enum eTopBubbleType
    {
        None = 0,
        NeedRoad = 1,
        NeedBuild = 2,
        Shop = 3,
        News = 4,
        Hero = 5,
        YinLei = 6,
    }
}
