/// <summary>
/// 게임 로직(GameLogicIElement)의 상태. LogicManager 가 로직을 구분하는 키로 쓴다.
/// </summary>
public enum LogicState
{
    None = 0,

    // 타이틀, 로그인
    MainTitle,
    Notice,
    LNotice,
    EventPopup,
    LoginSelect,
    JalriviaLogin,
    Agreement,
    InputName,
    ExitCancelReason,

    // 로비
    MainLobby,
    Login = MainLobby,      // 로그인 뒤 첫 화면 (정보창이 이 이름으로 부른다)
    RollingNoticePopup,
    GameOption,
    PlayOption,
    DayBonus,
    Mail,
    MailDetail,
    MailSelectReward,
    Friend,
    Achievement,
    Market,
    EventShop,
    InstanceShopRoot,
    Artifact,
    CollectionBook,
    CollectionEvo,
    Cyberworld,
    World,
    Difficulty,
    StageStarter,
    BattleReady,
    Trail,

    // 스킬
    Skill,
    SkillInfo,
    SkillUp,
    SkillSale,

    // 디지몬
    DigiVice,
    DigiVice_Infinity,
    DigiAssign,
    DigiSale,
    DigiPowerUp,
    DigiEvol,
    DigiFavor,
    DigiDecomp,
    DigiDetailInfo,
    DigiCollect,
    DigiCollectDetail,
    DraderexDetailInformation,
    PowerUp,
    Evolution,
    Favor,
    Compose,
    CompensateSelect,

    // 던전
    DailyDungeon,
    DailyEvent,
    DailyInfinity,
    SelectSpDunMain,
    InfinityMain,
    InfinityGame,

    // PvP
    PvPMain,
    PvPBattleReady,
    PvPLeaderBoard,
    PvPOtherUserInfo,
}
