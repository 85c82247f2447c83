/*
 * Defines the route strings that client requests use and gives numeric IDs to many of them.
 * UrlCollection holds only constants, mostly of the form /Segment/Action, grouped by a first
 * segment such as /Inven, /Friend or /PvP. Url_ErrID keeps a static dictionary from those same
 * strings to IDs, filled by Init; it stays empty until Init runs, and Init can run only once
 * because each pair goes in through Dictionary.Add. IDs mostly come in blocks of hundreds per
 * feature, with a few small numbers outside that pattern.
 */
using System.Collections.Generic;

namespace Share.Packet
{
	/// <summary>
	/// All members are const, so each string is copied into referencing code at compile time; code
	/// in another assembly keeps the old value until it is rebuilt.
	/// </summary>
	public class UrlCollection
	{
		#region Url

		/// <summary>
		/// Base is the only empty route and Login the only single-segment one; Init gives Login an
		/// ID but adds nothing for Base.
		/// </summary>
		public const string Base = "";
		public const string Login = "/Login";
		public const string LogOut = "/Login/Out";

		public const string PreAuth = "/PreLogin/PreAuth";
		public const string AnotherLogin = "/PreLogin/AnotherLogin";

		public const string JalriviaLogin = "/PreLogin/JalriviaLogin";
		public const string JalriviaJoin = "/PreLogin/JalriviaJoin";
		
		public const string AddNickName = "/AddNickName/AddNickName";
		
		/// <summary>
		/// UserInfo and UserBattleStatus take IDs 200 and 201, but the other /User routes below
		/// take IDs from their feature's block in Init: artifact info 1004, batch info 1101,
		/// achievement info 1300, collection info 1501 and emblem info 1213.
		/// </summary>
		public const string UserInfo = "/User/Info";

		public const string UserBattleStatus = "/User/BattleStatus";

		public const string InfoArtifact = "/User/ArtifactInfo";

		public const string InfoBatch = "/User/BatchInfo";

		public const string AchievementInfo = "/User/AchievementInfo";
		
		public const string CollectionInfo = "/User/CollectionInfo";

		public const string EmblemInfo = "/User/EmblemInfo";
		
		/// <summary>
		/// Init gives the Inven routes from here through InvenItemLock IDs in the 300s.
		/// </summary>
		public const string InvenGetItems = "/Inven/GetItems";
		
		public const string InvenDraderexSell = "/Inven/DraderexSell";
		
		public const string InvenMaterialSell = "/Inven/MaterialSell";
		
		public const string InvenEggSell = "/Inven/EggSell";
		
		public const string InvenPlugInSell = "/Inven/PlugInSell";

		public const string InvenAddDraderexSlot = "/Inven/AddDraderexSlot";
		
		public const string InvenAddItemSlot = "/Inven/AddItemSlot";
		
		public const string InvenAddArtifactSlot = "/Inven/AddArtifactSlot";
		
		public const string InvenDraderexLock = "/Inven/DraderexLock";

		public const string InvenEggLock = "/Inven/EggLock";

		public const string InvenItemLock = "/Inven/ItemLock";



		public const string TeamSettingDraderex = "/Team/SettingDraderex";
		
		public const string TeamUseSelect = "/Team/UseSelect";
		
		public const string TeamChangeHelper = "/Team/ChangeHelper";







		public const string TeamInformation = "/Team/Information";






		public const string StageStart = "/Stage/Start";
		
		
		
		public const string StageEnd = "/Stage/End";

		public const string StageHelper = "/Stage/Helper";



		
		public const string EvolutionDraderexUpgrade = "/Evolution/DraderexUpgrade";

		
		
		public const string MailList = "/Mail/MailList";
		
		public const string MailReceive = "/Mail/MailReceive";





		public const string FriendGetList = "/Friend/GetList";
		
		public const string FriendInvite = "/Friend/Invite";
		
		public const string FriendCancelInvite = "/Friend/CancelInvite";
		



		public const string PlugInEquip = "/PlugIn/Equip";
		
		public const string PlugInEnchant = "/PlugIn/Enchant";
		
		public const string StrengthenAddExp = "/Strengthen/AddExp";
		
		public const string TutorialSelectCharacter = "/Tutorial/SelectCharacter";
		
		public const string TutorialSetStep = "/Tutorial/SetStep";
		
		public const string TutorialGacha = "/Tutorial/Gacha";



		public const string XigncodeCheck = "/Xigncode/Check";
		
		public const string MixDraderex = "/Mix/Draderex";
		
		public const string MasterNotify = "/Master/Notify";

		public const string EquipArtifact = "/Artifact/ArtifactEquip";

		public const string UnEquipArtifact = "/Artifact/ArtifactUnEquip";
		
		public const string SellArtifact = "/Artifact/ArtifactSell";

		public const string CombineArtifact = "/Artifact/ArtifactCombine";
		
		public const string UpgradeBatch = "/Batch/BatchUpgrade";
		

		public const string PurchaseCashShop = "/Shop/PurchaseCashShop";

		public const string RequestPayload =  "/Shop/RequestPayload";
		
		public const string PurchaseCheckOut = "/Shop/PurchaseCheckOut";


		public const string DraderexInfo = "/Draderex/DraderexInfo";

		public const string LovePointUp = "/Draderex/LovePointUp";

		public const string DraderexLevelUp = "/Draderex/DraderexLevelUp";
		
		public const string PurchaseNormalShop = "/Shop/PurchaseNormalShop";

		public const string PurchaseGetDailyReward = "/Shop/PurchaseGetDailyReward";

		/// <summary>
		/// PurchaseGacha and ChangeEventReward sit under /Market, yet Init numbers them 1205 and
		/// 1210 inside the shop's 1200 block.
		/// </summary>
		public const string PurchaseGacha = "/Market/PurchaseGacha";

		public const string FriendSearch = "/Friend/Search";

		public const string FriendGetInviteList = "/Friend/GetInviteList";

		public const string FriendGetInvitedList = "/Friend/GetInvitedList";

		public const string FriendRejectInvite = "/Friend/RejectInvite";

		public const string FriendAcceptInvite = "/Friend/AcceptInvite";

		public const string FriendDelete = "/Friend/Delete";

		public const string FriendGetRandomList = "/Friend/GetRandomList";

		public const string FriendSendPresent = "/Friend/SendPresent";

		public const string AchievementComplete = "/Achievement/Complete";

		public const string AccountChange = "/Option/AccountChange";

		public const string AccountExit = "/Option/AccountExit";

		public const string AccountExitCancel = "/Option/AccountExitCancel";

		public const string CollectionAdd = "/Collection/Add";

		public const string AddCouponItem = "/Coupon/AddItem";

		public const string PushAdd = "/Push/Add";

		public const string PushRemove = "/Push/Remove";

		/// <summary>
		/// DebugLog gets ID 2000 in Init, alone in its block.
		/// </summary>
		public const string DebugLog = "/Debug/Log";

		public const string PayloadList = "/Shop/PayloadList";

		public const string PurchaseCancel = "/Shop/PurchaseCancel";

		public const string PurchaseHold = "/Shop/PurchaseHold";

		public const string PurchasedLimitedProductList = "/Shop/PurchasedLimitedProductList";

		public const string ChangeEventReward = "/Market/ChangeEventReward";

		public const string DraderexDisassemble = "/Draderex/Disassemble";

		public const string DraderexPowerUp = "/Draderex/PowerUp";

		public const string DraderexSkillUp = "/Draderex/SkillUp";

		public const string DraderexSkillReset = "/Draderex/SkillReset";

		public const string EmblemExchange = "/Emblem/Exchange";

		public const string PvPInfo = "/PvP/Info";

		public const string PvPStart = "/PvP/Start";

		public const string PvPEnd = "/PvP/End";

		public const string PvPReward = "/PvP/Reward";

		public const string PvPTopRanking = "/PvP/TopRanking";

		public const string PvPMyRanking = "/PvP/MyRanking";

		public const string PvPBatchInfo = "/PvP/BatchInfo";

		/// <summary>
		/// The /Info routes map to 3501 through 3503, so this block starts at 3501 rather than
		/// 3500.
		/// </summary>
		public const string ServerEvent = "/Info/ServerEventInfo";

		public const string ServerNotice = "/Info/ServerNoticeInfo";

		public const string ServerNoticeIndex = "/Info/ServerNoticeIndexInfo";

		/// <summary>
		/// InfinityTower routes take 4001 upward in Init, starting one past the hundred like the
		/// /Info block.
		/// </summary>
		public const string InfinityTowerInfo    = "/InfinityTower/Info";

		public const string InfinityTowerStart    = "/InfinityTower/Start";

		public const string InfinityTowerEnd = "/InfinityTower/End";

		public const string InfinityTowerSetDraderex = "/InfinityTower/SetDraderex";

		public const string InfinityTowerReset = "/InfinityTower/Reset";

		#endregion //Url
	}

	/// <summary>
	/// Only static members do work here; the empty public constructor creates an instance with no
	/// state of its own.
	/// </summary>
	public class Url_ErrID
	{
		public Url_ErrID ()
		{

		}

		/// <summary>
		/// Shared by all callers for the life of the process. Keys use the default case-sensitive
		/// ordinal string comparison, so a route must match a UrlCollection constant exactly.
		/// Reading a key that Init did not add throws KeyNotFoundException through the indexer,
		/// while TryGetValue returns false.
		/// </summary>
		public static Dictionary<string, int> mUrlID = new Dictionary<string, int>();

		/// <summary>
		/// Must run exactly once before any lookup. Each Add throws ArgumentException on a key
		/// already present, so a second call fails at the first Add and leaves the table as it was.
		/// The same throw happens if two UrlCollection constants ever get the same string. The
		/// order of the Add calls has no effect on lookups.
		/// </summary>
		public static void Init()
		{
			// Sign-in routes use the 100s: Login takes 100 and LogOut 101 here, and PreAuth,
			// AnotherLogin, JalriviaLogin, JalriviaJoin and AddNickName are added later as 103
			// through 107.
			mUrlID.Add(UrlCollection.Login, 100);
			mUrlID.Add(UrlCollection.LogOut, 101);
			mUrlID.Add(UrlCollection.UserInfo, 200);
			mUrlID.Add(UrlCollection.UserBattleStatus, 201);
			
			mUrlID.Add(UrlCollection.InvenGetItems, 300);
			mUrlID.Add(UrlCollection.InvenDraderexSell, 301);
			mUrlID.Add(UrlCollection.InvenMaterialSell, 302);
			mUrlID.Add(UrlCollection.InvenEggSell, 303);
			mUrlID.Add(UrlCollection.InvenPlugInSell, 304);
			mUrlID.Add(UrlCollection.InvenAddDraderexSlot, 304);
			
			mUrlID.Add(UrlCollection.InvenAddItemSlot, 305);
			mUrlID.Add(UrlCollection.InvenAddArtifactSlot, 306);
			mUrlID.Add(UrlCollection.InvenDraderexLock, 307);
			mUrlID.Add(UrlCollection.InvenEggLock, 308);
			mUrlID.Add(UrlCollection.InvenItemLock, 309);

			// Team routes take 400 through 403 and stage routes 500 through 502; the evolution
			// route is alone at 600.
			mUrlID.Add(UrlCollection.TeamSettingDraderex, 400);
			mUrlID.Add(UrlCollection.TeamUseSelect, 401);
			mUrlID.Add(UrlCollection.TeamChangeHelper, 402);
			mUrlID.Add(UrlCollection.TeamInformation, 403);
			mUrlID.Add(UrlCollection.StageStart, 500);
			mUrlID.Add(UrlCollection.StageEnd, 501);
			mUrlID.Add(UrlCollection.StageHelper, 502);
			mUrlID.Add(UrlCollection.EvolutionDraderexUpgrade, 600);
			// Mail takes 700 and 701, and friend routes begin at 800; the remaining friend routes
			// continue from 803 to 810 further down.
			mUrlID.Add(UrlCollection.MailList, 700);
			mUrlID.Add(UrlCollection.MailReceive, 701);
			mUrlID.Add(UrlCollection.FriendGetList, 800);
			mUrlID.Add(UrlCollection.FriendInvite, 801);
			mUrlID.Add(UrlCollection.FriendCancelInvite, 802);
			// These use small IDs outside the blocks of hundreds: plug-in, strengthen, Xigncode,
			// mix and master routes take 12 through 17, and the first Draderex routes later take
			// 30 through 32, so a new ID should be checked against these as well as the blocks.
			mUrlID.Add(UrlCollection.PlugInEquip, 12);
			mUrlID.Add(UrlCollection.PlugInEnchant, 13);
			mUrlID.Add(UrlCollection.StrengthenAddExp, 14);
			mUrlID.Add(UrlCollection.TutorialSelectCharacter, 900);
			mUrlID.Add(UrlCollection.TutorialSetStep, 901);
			mUrlID.Add(UrlCollection.TutorialGacha, 902);
			mUrlID.Add(UrlCollection.XigncodeCheck, 15);
			mUrlID.Add(UrlCollection.MixDraderex, 16);
			mUrlID.Add(UrlCollection.MasterNotify, 17);
			// Artifact routes take 1000 through 1004, counting the /User artifact info route, and
			// batch routes take 1100 and 1101 the same way.
			mUrlID.Add(UrlCollection.EquipArtifact, 1000);
			mUrlID.Add(UrlCollection.UnEquipArtifact, 1001);
			mUrlID.Add(UrlCollection.SellArtifact, 1002);
			mUrlID.Add(UrlCollection.CombineArtifact, 1003);
			mUrlID.Add(UrlCollection.InfoArtifact, 1004);
			mUrlID.Add(UrlCollection.UpgradeBatch, 1100);
			mUrlID.Add(UrlCollection.InfoBatch, 1101);
			mUrlID.Add(UrlCollection.PreAuth, 103);
			mUrlID.Add(UrlCollection.AnotherLogin, 104);
			mUrlID.Add(UrlCollection.JalriviaLogin, 105);
			mUrlID.Add(UrlCollection.JalriviaJoin, 106);
			mUrlID.Add(UrlCollection.AddNickName, 107);
			// The 1200 block starts with cash-shop purchase, payload request and checkout at 1200
			// through 1202 and grows further down to 1213 with shop, market, disassemble and
			// emblem routes.
			mUrlID.Add(UrlCollection.PurchaseCashShop, 1200);
			mUrlID.Add(UrlCollection.RequestPayload, 1201);
			mUrlID.Add(UrlCollection.PurchaseCheckOut, 1202);
			mUrlID.Add(UrlCollection.DraderexInfo, 30);
			mUrlID.Add(UrlCollection.LovePointUp, 31);
			mUrlID.Add(UrlCollection.DraderexLevelUp, 32);
			mUrlID.Add(UrlCollection.PurchaseNormalShop, 1203);
			mUrlID.Add(UrlCollection.PurchaseGetDailyReward, 1204);
			mUrlID.Add(UrlCollection.PurchaseGacha, 1205);
			mUrlID.Add(UrlCollection.FriendSearch, 803);
			mUrlID.Add(UrlCollection.FriendGetInviteList, 804);
			mUrlID.Add(UrlCollection.FriendGetInvitedList, 805);
			mUrlID.Add(UrlCollection.FriendRejectInvite, 806);
			mUrlID.Add(UrlCollection.FriendAcceptInvite, 807);
			mUrlID.Add(UrlCollection.FriendDelete, 808);
			mUrlID.Add(UrlCollection.FriendGetRandomList, 809);
			mUrlID.Add(UrlCollection.FriendSendPresent, 810);
			// Achievement routes take 1300 and 1302, followed by option routes at 1400 through
			// 1402, collection at 1500 and 1501, coupon at 1600 and push at 1700 and 1701.
			mUrlID.Add(UrlCollection.AchievementInfo, 1300);
			mUrlID.Add(UrlCollection.AchievementComplete, 1302);
			mUrlID.Add(UrlCollection.AccountChange, 1400);
			mUrlID.Add(UrlCollection.AccountExit, 1401);
			mUrlID.Add(UrlCollection.AccountExitCancel, 1402);
			mUrlID.Add(UrlCollection.CollectionAdd, 1500);
			mUrlID.Add(UrlCollection.CollectionInfo, 1501);
			mUrlID.Add(UrlCollection.AddCouponItem, 1600);
			mUrlID.Add(UrlCollection.PushAdd, 1700);
			mUrlID.Add(UrlCollection.PushRemove, 1701);
			mUrlID.Add(UrlCollection.DebugLog, 2000);
			mUrlID.Add(UrlCollection.PayloadList, 1206);
			mUrlID.Add(UrlCollection.PurchaseCancel, 1207);
			mUrlID.Add(UrlCollection.PurchaseHold, 1208);
			mUrlID.Add(UrlCollection.PurchasedLimitedProductList, 1209);
			mUrlID.Add(UrlCollection.ChangeEventReward, 1210);
			mUrlID.Add(UrlCollection.DraderexDisassemble, 1211);
			mUrlID.Add(UrlCollection.EmblemExchange, 1212);
			mUrlID.Add(UrlCollection.EmblemInfo,1213);
			// PvP routes take 3000 through 3006, one for each PvP constant in UrlCollection.
			mUrlID.Add(UrlCollection.PvPInfo, 3000);
			mUrlID.Add(UrlCollection.PvPStart, 3001);
			mUrlID.Add(UrlCollection.PvPEnd, 3002);
			mUrlID.Add(UrlCollection.PvPReward, 3003);
			mUrlID.Add(UrlCollection.PvPTopRanking, 3004);
			mUrlID.Add(UrlCollection.PvPMyRanking, 3005);
			mUrlID.Add(UrlCollection.PvPBatchInfo, 3006);
			mUrlID.Add(UrlCollection.ServerEvent, 3501);
			mUrlID.Add(UrlCollection.ServerNotice, 3502);
			mUrlID.Add(UrlCollection.ServerNoticeIndex, 3503);
			mUrlID.Add(UrlCollection.InfinityTowerInfo, 4001);
			mUrlID.Add(UrlCollection.InfinityTowerStart, 4002);
			mUrlID.Add(UrlCollection.InfinityTowerEnd, 4003);
			mUrlID.Add(UrlCollection.InfinityTowerSetDraderex, 4004);
		}
	}
}
