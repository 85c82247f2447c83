/*
 * Lobby GUI enums for tabs, button states, sorting, gauges, mail and team setup. Several members
 * share a value, so one number answers to two names, and some trailing members act as counts.
 */
namespace Game.Lobby
{
	public enum DirTypeX
	{
		none,
		left,
		right
	}
	public enum DirTypeY
	{
		none,
		top,
		bottom
	}
	public enum E_AchMain_Tab
	{
		None = -1,
		ACHMAIN_ACH,
		ACHMAIN_TERM,
		ACHMAIN_STEP,
		/// <summary>
		/// ACHMAIN_SOCIAL and ACHMAIN_MOTION both equal ACHMAIN_ACH (0), so the three cannot be
		/// separate cases in one switch, and ToString on 0 may return any of those names.
		/// </summary>
		ACHMAIN_SOCIAL = ACHMAIN_ACH,
		ACHMAIN_MOTION = ACHMAIN_ACH
	}
	public enum E_AchSub_Tab
	{
		None = -1,
		SCHSUB_ADV,
		SCHSUB_DRADEREX,
		SCHSUB_SOCIAL,
		SCHSUB_ADVENTURE = SCHSUB_ADV
	}
	public enum E_AchTermSub_Tab
	{
		None = -1,
		TERMSCHSUB_DAY,
		TERMSCHSUB_WEEK,
		ACHTERM_DAY = TERMSCHSUB_DAY,
		ACHTERM_WEEK = TERMSCHSUB_WEEK
	}
	public enum E_Btn_ComposeState
	{
		/// <summary>
		/// Numbering starts at 1 here and in E_Btn_State, so a default value of 0 matches no named
		/// member.
		/// </summary>
		COMPOSEBTN_STATE_DRADEREX = 1,
		COMPOSEBTN_STATE_DATA,
		COMPOSEBTN_STATE_DIGICORE
	}
	public enum E_Btn_State
	{
		BTN_STATE_DRADEREX = 1,
		BTN_STATE_DATA,
		BTN_STATE_DIGICORE
	}
	public enum E_ContentsType
	{
		DRADEREXDETAILINFOMATION,
		EVOLUTION,
		STRENGTHEN,
		COMPOSE,
		EGGROOM,
		DECOMP,
		DIGISELL,
		DIGICHANGEPOS
	}
	public enum E_FriendSortType
	{
		FS_NICK,
		FS_USERRANK,
		FS_DRADEREX_LV,
		FS_LOGINTIME,
		FS_NONE
	}
	public enum E_GUIDetailInfoVisibleState
	{
		Normal,
		TeamSetting,
		Favor,
		Evolution,
		ExceedLimit,
		Compose
	}
	public enum E_GaugeMode
	{
		GAUGE_ONLYGREEN,
		GAUGE_ALLVIEW
	}
	public enum E_GaugeType
	{
		GAUGE_PURPLE,
		GAUGE_RED,
		GAUGE_GREEN
	}
	public enum E_HatchReturnType
	{
		GACHA_SHOP,
		MAIL
	}
	public enum E_HatchType
	{
		ONE_GACHA,
		TEN_GACHA
	}
	public enum E_InfoFrameType
	{
		INFO_CURT_ATK,
		INFO_NEXT_ATK,
		INFO_CUR_DEF,
		INFO_NEXT_DEF,
		INFO_CUR_SPD,
		INFO_NEXT_SPD,
		INFO_CUR_HP,
		INFO_NEXT_HP
	}
	public enum E_InformationType
	{
		Rank = 0,
		Exp = 1,
		Money = 2,
		Carat = 3,
		StageStamina = 4,
		FriendPoint = 5,
		ReductionPoint = 6,
		/// <summary>
		/// Honor continues from 6, so Honor is 7, and Max is 11, which equals the number of members
		/// before it.
		/// </summary>
		Honor,
		NickName,
		EventPoint,
		InfinityPoint,
		Max
	}
	public enum E_LockBtnState
	{
		E_LOCKSTATE_UNLOCK,
		E_LOCKSTATE_LOCK
	}
	public enum E_MailIconType
	{
		MAILICONTYPE_GAMEMONEY,
		MAILICONTYPE_CASH,
		MAILICONTYPE_FRIENDSHIP_POINT,
		MAILICONTYPE_EVENT_POINT,
		MAILICONTYPE_INFINITY_POINT,
		/// <summary>
		/// Values jump by tens. 0 to 4 are money and point kinds, 11 to 13 are gachas, 21 to 24 are
		/// items, 31 and 32 are stamina, and 41 is item selection.
		/// </summary>
		MAILICONTYPE_DRADEREX_GACHA = 11,
		MAILICONTYPE_ARTIFACT_GACHA,
		MAILICONTYPE_RANDOM_GACHA,
		MAILICONTYPE_DRADEREX = 21,
		MAILICONTYPE_ARTIFACT,
		MAILICONTYPE_FAVOR_ITEM,
		MAILICONTYPE_EMBLEM,
		MAILICONTYPE_STAMINA_PER = 31,
		MAILICONTYPE_STAMINA_ADD,
		MAILICONTYPE_ITEM_SELECT = 41
	}
	public enum E_MailType
	{
		MAILTYPE_FRIENDSHIP_POINT,
		MAILTYPE_CASH,
		MAILTYPE_STAMINA,
		MAILTYPE_GACHA,
		MAILTYPE_ITEM,
		MAILTYPE_MAX,

		// 메일 하나의 종류 (서버의 Share.Const_Mail 번호) : LogicMail.GetMailTabType 이 탭으로 나눈다
		MONEY = 0,
		/// <summary>
		/// These numbers restart at 0, so MONEY, CASH, FRIENDSHIP_POINT and INFINITY_POINT equal
		/// MAILTYPE_FRIENDSHIP_POINT, MAILTYPE_CASH, MAILTYPE_STAMINA and MAILTYPE_ITEM by value,
		/// and a cast integer cannot tell the two sets apart.
		/// </summary>
		CASH = 1,
		FRIENDSHIP_POINT = 2,
		INFINITY_POINT = 4,
		DIGITAMA_CASH_ITEM = 11,
		ARTIFACT_CASH_ITEM = 12,
		Emblem_CASH = 13,
		DIGITAMA_TAIMER_POINT_ITEM = 14,
		DIGITAMA_ITEM = 21,
		ARTIFACT_ITEM = 22,
		MATERIAL_ITEM = 23,
		Emblem_Item = 24,
		SUBSCRIPTION_GIFT_ITEM_REWARD = 25,
		STAGE_STAMINA = 31,
		PVP_STAMINA = 32,
	}
	public enum E_Main_Tab
	{
		MAINTAB_MANAGE,
		MAINTAB_CONNECT
	}
	
	public enum E_PriceType
	{
		WON,
		CARAT,
		MONEY,
		FriendPoint,
		REDUCTIONPOINT
	}
	
	public enum E_Sub_Tab
	{
		SUBTAB_RANDOM,
		SUBTAB_INVITE,
		SUBTAB_INVITED,
		/// <summary>
		/// SUBTAB_RECOMMEND is another name for SUBTAB_RANDOM (0).
		/// </summary>
		SUBTAB_RECOMMEND = SUBTAB_RANDOM
	}
	public enum E_TeamSettingState
	{
		NONE,
		LEADER,
		POSITION,
		POSITIONSWAP,
		REMOVE,
		FORMATION
	}
	public enum MULTIPLE_EVENT
	{
		NONE,
		DECREASE_STAMINA,
		DECREASE_RUBY,
		USER_EXP,
		DRADEREX_EXP,
		MONEY
	}
	public enum MoveType
	{
		target,
		position
	}
	public enum eTeamUseType
	{
		TS_COMMON,
		TS_INFINITY,
		TS_MAX,
		/// <summary>
		/// ETUT_Max, COUNT and TS_TEST all equal TS_MAX (2), so a loop from 0 up to below it visits
		/// TS_COMMON and TS_INFINITY.
		/// </summary>
		ETUT_Max = TS_MAX,
		COUNT = TS_MAX,
		TS_TEST = TS_MAX,			// 사용처를 도는 반복의 끝
		/// <summary>
		/// TS_NORMAL is another name for TS_COMMON (0).
		/// </summary>
		TS_NORMAL = TS_COMMON
	}
	public enum e_DraderexSortType
	{
		IS_DEFAUL,
		IS_VAC,
		IS_DAT,
		IS_VIR,
		IS_NOATR,
		DRADEREX_BASIC,
		DRADEREX_TOP
	}
	public enum e_InvenPropertyType
	{
		IPS_HIGH,
		IPS_LOW,
		IP_FIRE,
		IP_ICE,
		IP_THUNDER,
		IP_MOMENTUM,
		IP_DARK,
		IP_NONE
	}
	public enum e_InvenSortType
	{
		IS_TIME,
		IS_ATK,
		IS_DEF,
		IS_HP,
		IS_CRI,
		IS_LV,
		IS_ENCHANT,
		IS_GRADE
	}
}
