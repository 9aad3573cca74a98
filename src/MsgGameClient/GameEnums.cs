/*
 * Game-server error codes, message ids and the game's type enums. Errors are grouped in numbered
 * bands, each a base code followed by numbered variants. Most message ids are shared by a request
 * and its response, so the id alone does not tell the two apart. Because C# lets several members
 * carry one value, turning such a number back into a name is ambiguous: Enum.ToString on 20 may
 * give either NmGameUserAuthReq or NmGameUserAuthRes.
 */
namespace MsgGameClient
{
    /// <summary>
    /// Codes fall in bands: 0 to 3 general, 1000s account auth, 10000 up user auth, then one band
    /// per action (player create 10010, building create 10030, move 10050, road create 10060, road
    /// remove 10080, upgrade 10090, transport 10110, expedite 10120 and 10130, accelerate 10150,
    /// item use 10170, item buy 10190). Each numbered variant is its base plus its digit, e.g.
    /// BuildingCreateFail3 = 10030 + 3 = 10033.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Success is 0, the default value, so an unset ErrorCode field reads as Success.
        /// </summary>
        Success = 0,
        Failed = 1,
        ParseMsgFaild = 2,
        Repeat = 3,
        AccountAuthFail = 1000,
        AccountAuthRepeat = 1001,
        AccountAuthTimeout = 1002,
        AccountAuthFiveTimesError = 1003,
        AccountAuthUidOrPwdError = 1004,
        AccountAuthAccountTypaError = 1005,
        AccountAuthFail6 = 1006,
        AccountAuthFail7 = 1007,
        UserAuthFail = 10000,
        UserAuthRepeat = 10001,
        UserAuthTimeout = 10002,
        UserAuthValidCodeInvalid = 10003,
        PlayerCreateFail = 10010,
        PlayerCreateFail1 = 10011,
        PlayerCreateFail2 = 10012,
        PlayerCreateFail3 = 10013,
        PlayerCreateFail4 = 10014,
        PlayerCreateFail5 = 10015,
        PlayerCreateFail6 = 10016,
        PlayerCreateFail7 = 10017,
        PlayerCreateFail8 = 10018,
        BuildingCreateFail = 10030,
        BuildingCreateFail1 = 10031,
        BuildingCreateFail2 = 10032,
        BuildingCreateFail3 = 10033,
        BuildingCreateFail4 = 10034,
        BuildingCreateFail5 = 10035,
        BuildingCreateFail6 = 10036,
        BuildingMoveFail = 10050,
        BuildingMoveFail1 = 10051,
        BuildingMoveFail2 = 10052,
        RoadCreateFail = 10060,
        RoadCreateFail1 = 10061,
        RoadCreateFail2 = 10062,
        RoadRemoveFail = 10080,
        RoadRemoveFail1 = 10081,
        BuildingUpgradeFail = 10090,
        BuildingUpgradeFail1 = 10091,
        BuildingUpgradeFail2 = 10092,
        BuildingUpgradeFail3 = 10093,
        BuildingUpgradeFail4 = 10094,
        BuildingUpgradeFail5 = 10095,
        BuildingUpgradeFail6 = 10096,
        BuildingUpgradeFail7 = 10097,
        BuildingUpgradeFail8 = 10098,
        BuildingUpgradeFail9 = 10099,
        /// <summary>
        /// BuildingUpgradeFail10 = 10090 + 10 = 10100, so a range test for the upgrade band must
        /// include 10100.
        /// </summary>
        BuildingUpgradeFail10 = 10100,
        MaterialTransportFail = 10110,
        MaterialTransportFail1 = 10111,
        MaterialTransportFail2 = 10112,
        MaterialTransportFail3 = 10113,
        MaterialTransportFail4 = 10114,
        ExpediteFail = 10120,
        ExpediteFail1 = 10121,
        ExpediteFail2 = 10122,
        ExpediteFail3 = 10123,
        ExpediteFail4 = 10124,
        ExpediteDurableAddFail = 10130,
        ExpediteDurableAddFail1 = 10131,
        ExpediteDurableAddFail2 = 10132,
        ExpediteDurableAddFail3 = 10133,
        ExpediteDurableAddFail4 = 10134,
        AccelerateFail = 10150,
        AccelerateFail1 = 10151,
        AccelerateFail2 = 10152,
        AccelerateFail3 = 10153,
        AccelerateFail4 = 10154,
        AccelerateFail5 = 10155,
        AccelerateFail6 = 10156,
        AccelerateFail7 = 10157,
        ItemUseFail = 10170,
        ItemUseFail1 = 10171,
        ItemUseFail2 = 10172,
        ItemUseFail3 = 10173,
        ItemUseFail4 = 10174,
        ItemUseFail5 = 10175,
        ItemBuyFail = 10190,
        ItemBuyFail1 = 10191,
        ItemBuyFail2 = 10192,
        ItemBuyFail3 = 10193,
        ItemBuyFail4 = 10194,
    }

    /// <summary>
    /// Ids group by number: 1 to 5 connection upkeep, 20 to 23 auth and server info, 50 to 54
    /// player data, 100 to 112 building, road, worker and reward actions, 120 to 124 soldiers, 180
    /// and 181 items, 200 to 207 Syn pushes, and 250 to 254 tasks. A Req and its Res share one
    /// value, while each Syn has a value of its own.
    /// </summary>
    public enum Protocol
    {
        /// <summary>
        /// NmGameNone is 0, so an unset Protocol field names no message.
        /// </summary>
        NmGameNone = 0,
        NmGameHeartbeatReq = 1,
        NmGameHeartbeatRes = 1,
        NmGameNetworkDelayReq = 2,
        NmGameNetworkDelayRes = 2,
        NmGameReconnectReq = 3,
        NmGameReconnectRes = 3,
        NmGameDisconnectSyn = 4,
        NmGameSrvCloseSyn = 5,
        NmGameUserAuthReq = 20,
        NmGameUserAuthRes = 20,
        NmGameUserAuthSyn = 21,
        NmGamePlayerCreateReq = 22,
        NmGamePlayerCreateRes = 22,
        NmGameSrvInfoReq = 23,
        NmGameSrvInfoRes = 23,
        NmGamePlayerData1Req = 50,
        NmGamePlayerData1Res = 50,
        NmGamePlayerData2Req = 51,
        NmGamePlayerData2Res = 51,
        NmGamePlayerData3Req = 52,
        NmGamePlayerData3Res = 52,
        NmGameWorkerListReq = 53,
        NmGameWorkerListRes = 53,
        NmGamePlayerData5Req = 54,
        NmGamePlayerData5Res = 54,
        NmGameBigNodeUnlockReq = 100,
        NmGameBigNodeUnlockRes = 100,
        NmGameBuildingCreateReq = 101,
        NmGameBuildingCreateRes = 101,
        NmGameBuildingMoveReq = 102,
        NmGameBuildingMoveRes = 102,
        NmGameRoadCreateReq = 104,
        NmGameRoadCreateRes = 104,
        NmGameRoadRemoveReq = 105,
        NmGameRoadRemoveRes = 105,
        NmGameWorkerDispatchReq = 106,
        NmGameWorkerDispatchRes = 106,
        NmGameAccelerateReq = 107,
        NmGameAccelerateRes = 107,
        NmGameCompleteNowReq = 108,
        NmGameCompleteNowRes = 108,
        NmGameSotryIdxReq = 109,
        NmGameStoryIdxRes = 109,
        NmGameResourceExpediteReq = 110,
        NmGameResourceExpediteRes = 110,
        NmGameExpediteDurableAddReq = 111,
        NmGameExpediteDurableAddRes = 111,
        NmGameReceiveRewardReq = 112,
        NmGameReceiveRewardRes = 112,
        NmGameSoldierTrainReq = 120,
        NmGameSoldierTrainRes = 120,
        NmGameSoldierTrainConfirmReq = 121,
        NmGameSoldierTrainConfirmRes = 121,
        NmGameSoldierRecoveryReq = 122,
        NmGameSoldierRecoveryRes = 122,
        NmGameSoldierUpgradeReq = 123,
        NmGameSoldierUpgradeRes = 123,
        NmGameSoldierUpgradeConfirmReq = 124,
        NmGameSoldierUpgradeConfirmRes = 124,
        NmGameItemUseReq = 180,
        NmGameItemUseRes = 180,
        NmGameItemBuyReq = 181,
        NmGameItemBuyRes = 181,
        /// <summary>
        /// From here to 207 each value has a single name, so casting one of these ids back to
        /// Protocol gives one member; 201 has no member and casts to an unnamed value.
        /// </summary>
        NmGameBuildingSyn = 200,
        NmGameResourceSyn = 202,
        NmGameWorkerSyn = 203,
        NmGameItemSyn = 204,
        NmGameBuildMaterialSyn = 205,
        NmGameSoldierSyn = 206,
        NmGameExpediteSyn = 207,
        /// <summary>
        /// The task ids 250 to 254 line up by name with the message classes in MsgTask.cs, such as
        /// MsgTaskSyn beside NmGameTaskSyn (252).
        /// </summary>
        NmGameTaskChapterReq = 250,
        NmGameTaskChapterRes = 250,
        NmGameTaskChapterSyn = 251,
        NmGameTaskSyn = 252,
        NmGameTaskRewardReq = 253,
        NmGameTaskRewardRes = 253,
        NmGameTaskChapterRewardReq = 254,
        NmGameTaskChapterRewardRes = 254,
    }

    /// <summary>
    /// Members 0 to 4 line up with eCompleteNowType one for one (Worker 1, SoldierTrain 2,
    /// SoldierRecovery 3, SoldierUpgrade 4), so an int kind keeps its meaning when cast from one
    /// enum to the other.
    /// </summary>
    public enum eAccelereteType
    {
        AccelereteTypeNone = 0,
        AccelereteTypeWorker = 1,
        AccelereteTypeSoldierTrain = 2,
        AccelereteTypeSoldierRecovery = 3,
        AccelereteTypeSoldierUpgrade = 4,
    }

    /// <summary>
    /// BuildingAbility1 to 47 run without gaps, and BuildingAbilityMax, 48, is one past the last,
    /// so a table indexed by ability needs 48 slots including None.
    /// </summary>
    public enum eBuildingAbility
    {
        BuildingAbilityNone = 0,
        BuildingAbility1 = 1,
        BuildingAbility2 = 2,
        BuildingAbility3 = 3,
        BuildingAbility4 = 4,
        BuildingAbility5 = 5,
        BuildingAbility6 = 6,
        BuildingAbility7 = 7,
        BuildingAbility8 = 8,
        BuildingAbility9 = 9,
        BuildingAbility10 = 10,
        BuildingAbility11 = 11,
        BuildingAbility12 = 12,
        BuildingAbility13 = 13,
        BuildingAbility14 = 14,
        BuildingAbility15 = 15,
        BuildingAbility16 = 16,
        BuildingAbility17 = 17,
        BuildingAbility18 = 18,
        BuildingAbility19 = 19,
        BuildingAbility20 = 20,
        BuildingAbility21 = 21,
        BuildingAbility22 = 22,
        BuildingAbility23 = 23,
        BuildingAbility24 = 24,
        BuildingAbility25 = 25,
        BuildingAbility26 = 26,
        BuildingAbility27 = 27,
        BuildingAbility28 = 28,
        BuildingAbility29 = 29,
        BuildingAbility30 = 30,
        BuildingAbility31 = 31,
        BuildingAbility32 = 32,
        BuildingAbility33 = 33,
        BuildingAbility34 = 34,
        BuildingAbility35 = 35,
        BuildingAbility36 = 36,
        BuildingAbility37 = 37,
        BuildingAbility38 = 38,
        BuildingAbility39 = 39,
        BuildingAbility40 = 40,
        BuildingAbility41 = 41,
        BuildingAbility42 = 42,
        BuildingAbility43 = 43,
        BuildingAbility44 = 44,
        BuildingAbility45 = 45,
        BuildingAbility46 = 46,
        BuildingAbility47 = 47,
        BuildingAbilityMax = 48,
    }

    /// <summary>
    /// Values leave gaps (12 to 14, 21 to 29, 36 to 39, 46 to 49, 75 to 999), so an int in a gap
    /// casts without error but matches no member. Workers run 30 to 35, then 40 to 45; depots run
    /// 50 to 67 in three sets of six (suffixes 11 to 16, 21 to 26, 31 to 36); resources run 68 to
    /// 74.
    /// </summary>
    public enum eBuildingType
    {
        BuildingTypeNone = 0,
        BuildingTypeBase = 1,
        BuildingTypeTrainingCamp1 = 2,
        BuildingTypeTrainingCamp2 = 3,
        BuildingTypeTrainingCamp3 = 4,
        BuildingTypeBarracks = 5,
        BuildingTypeGarage1 = 6,
        BuildingTypeGarage2 = 7,
        BuildingTypeGarage3 = 8,
        BuildingTypeGarage4 = 9,
        BuildingTypeGarage5 = 10,
        BuildingTypeGarage6 = 11,
        BuildingTypeHouse = 15,
        BuildingTypeCanteen = 16,
        BuildingTypeYlt = 17,
        BuildingTypeClinic = 18,
        BuildingType19 = 19,
        BuildingType20 = 20,
        BuildingTypeWorker1 = 30,
        BuildingTypeWorker2 = 31,
        BuildingTypeWorker3 = 32,
        BuildingTypeWorker4 = 33,
        BuildingTypeWorker5 = 34,
        BuildingTypeWorker6 = 35,
        BuildingTypeWorker7 = 40,
        BuildingTypeWorker8 = 41,
        BuildingTypeWorker9 = 42,
        BuildingTypeWorker10 = 43,
        BuildingTypeWorker11 = 44,
        BuildingTypeWorker12 = 45,
        BuildingTypeDepotType11 = 50,
        BuildingTypeDepotType12 = 51,
        BuildingTypeDepotType13 = 52,
        BuildingTypeDepotType14 = 53,
        BuildingTypeDepotType15 = 54,
        BuildingTypeDepotType16 = 55,
        BuildingTypeDepotType21 = 56,
        BuildingTypeDepotType22 = 57,
        BuildingTypeDepotType23 = 58,
        BuildingTypeDepotType24 = 59,
        BuildingTypeDepotType25 = 60,
        BuildingTypeDepotType26 = 61,
        BuildingTypeDepotType31 = 62,
        BuildingTypeDepotType32 = 63,
        BuildingTypeDepotType33 = 64,
        BuildingTypeDepotType34 = 65,
        BuildingTypeDepotType35 = 66,
        BuildingTypeDepotType36 = 67,
        BuildingTypeResourceType11 = 68,
        BuildingTypeResourceType12 = 69,
        BuildingTypeResourceType13 = 70,
        BuildingTypeResourceType14 = 71,
        BuildingTypeResourceType15 = 72,
        BuildingTypeResourceType16 = 73,
        BuildingTypeResourceType17 = 74,
        /// <summary>
        /// Streetlights start at 1000, apart from every other type, so value &gt;= 1000 separates
        /// them from the rest.
        /// </summary>
        BuildingTypeStreetlight1 = 1000,
        BuildingTypeStreetlight2 = 1001,
        BuildingTypeStreetlight3 = 1002,
        BuildingTypeStreetlight4 = 1003,
    }

    public enum eCompleteNowType
    {
        CompleteNowTypeNone = 0,
        CompleteNowTypeWorker = 1,
        CompleteNowTypeSoldierTrain = 2,
        CompleteNowTypeSoldierRecovery = 3,
        CompleteNowTypeSoldierUpgrade = 4,
    }

    public enum eEntityType
    {
        EntityTypeNone = 0,
        EntityTypeCommander = 1,
        EntityTypeHeadquarter = 2,
        EntityTypeResource = 3,
        EntityTypeMonster = 4,
        EntityTypeMotorcade = 5,
    }

    /// <summary>
    /// GameConfigType1 to 28 have no Max entry, unlike eBuildingAbility, so a loop over them must
    /// stop at 28 inclusive rather than before a sentinel.
    /// </summary>
    public enum eGameConfigType
    {
        GameConfigTypeNone = 0,
        GameConfigType1 = 1,
        GameConfigType2 = 2,
        GameConfigType3 = 3,
        GameConfigType4 = 4,
        GameConfigType5 = 5,
        GameConfigType6 = 6,
        GameConfigType7 = 7,
        GameConfigType8 = 8,
        GameConfigType9 = 9,
        GameConfigType10 = 10,
        GameConfigType11 = 11,
        GameConfigType12 = 12,
        GameConfigType13 = 13,
        GameConfigType14 = 14,
        GameConfigType15 = 15,
        GameConfigType16 = 16,
        GameConfigType17 = 17,
        GameConfigType18 = 18,
        GameConfigType19 = 19,
        GameConfigType20 = 20,
        GameConfigType21 = 21,
        GameConfigType22 = 22,
        GameConfigType23 = 23,
        GameConfigType24 = 24,
        GameConfigType25 = 25,
        GameConfigType26 = 26,
        GameConfigType27 = 27,
        GameConfigType28 = 28,
    }

    /// <summary>
    /// Qualities rise 1 to 5 in declaration order, so comparing the ints orders items White &lt;
    /// Green &lt; Blue &lt; Purple &lt; Orange.
    /// </summary>
    public enum eItemQuality
    {
        ItemQualityNone = 0,
        ItemQualityWhite = 1,
        ItemQualityGreen = 2,
        ItemQualityBlue = 3,
        ItemQualityPurple = 4,
        ItemQualityOrange = 5,
    }

    /// <summary>
    /// Resource subtypes take 0 to 7, the same numbers as ResourceType0 to ResourceType7. Time
    /// subtypes start at 10, so value &lt; 10 separates the two groups among named members.
    /// </summary>
    public enum eItemSubType
    {
        ItemSubTypeNone = 0,
        /// <summary>
        /// This member shares 0 with ItemSubTypeNone, so a zero subtype cannot tell an unset value
        /// from Resource0, and ToString on 0 may print either name.
        /// </summary>
        ItemSubTypeResource0 = 0,
        ItemSubTypeResource1 = 1,
        ItemSubTypeResource2 = 2,
        ItemSubTypeResource3 = 3,
        ItemSubTypeResource4 = 4,
        ItemSubTypeResource5 = 5,
        ItemSubTypeResource6 = 6,
        ItemSubTypeResource7 = 7,
        ItemSubTypeTime0 = 10,
        ItemSubTypeTime1 = 11,
        ItemSubTypeTime2 = 12,
        ItemSubTypeTime3 = 13,
        ItemSubTypeTime4 = 14,
    }

    public enum eItemType
    {
        ItemTypeNone = 0,
        ItemTypeResource = 1,
        ItemTypeTime = 2,
    }

    /// <summary>
    /// KickedReasonNone is 0, the default, so only a nonzero value carries a cause.
    /// </summary>
    public enum eKickedReason
    {
        KickedReasonNone = 0,
        KickedReasonLoginAgain = 1,
        KickedReasonParseMsgFailed = 2,
        KickedReasonPacketHlen = 3,
        KickedReasonPackedLen = 4,
        KickedReasonSeq = 5,
        KickedReasonTimeToLive = 6,
        KickedReasonBufferOverflow = 7,
        KickedReasonTosUnkown = 8,
    }

    /// <summary>
    /// ResourceTypeMax, 8, counts the types 0 to 7 and can size one slot per resource. Here 0 is a
    /// real resource, not None.
    /// </summary>
    public enum eResourceType
    {
        ResourceType0 = 0,
        ResourceType1 = 1,
        ResourceType2 = 2,
        ResourceType3 = 3,
        ResourceType4 = 4,
        ResourceType5 = 5,
        ResourceType6 = 6,
        ResourceType7 = 7,
        ResourceTypeMax = 8,
    }

    /// <summary>
    /// TaskType0 is a real member at 0, so an unset task type reads as TaskType0.
    /// </summary>
    public enum eTaskType
    {
        TaskType0 = 0,
        TaskType1 = 1,
        TaskType2 = 2,
        TaskType3 = 3,
        TaskType4 = 4,
        TaskType5 = 5,
        TaskType6 = 6,
        TaskType7 = 7,
    }

    /// <summary>
    /// UserStatusNormal is 0, so an unset status field reads as normal.
    /// </summary>
    public enum eUserStatus
    {
        UserStatusNormal = 0,
        UserStatusWhiteList = 1,
        UserStatusProhibit = 2,
    }

    public enum eWorkerAction
    {
        WorkerActionNone = 0,
        WorkerActionBuildingUpgrade = 1,
        WorkerActionTransport = 2,
        WorkerActionExplore = 3,
    }
}
