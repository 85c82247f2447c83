/*
 * Groups integer text keys by the screen or feature that shows them, each as a public constant on
 * its own class, so callers can pass a key such as InformationString.STAMINA_ENTER_COUNT to
 * GameText.GetText. The classes hold no state apart from the array behind
 * DigitalWorldString.WAIT_MOVING, which returns one of its keys at random. The same number often
 * sits under different names in several classes. Features that use one key therefore show the same
 * text and share any change made to it.
 */
namespace Game.SceneUtility
{
    /// <summary>
    /// NO_SAMEDRADEREX has the same key as InventoryString.SAMEDRADEREX_NO_INGAME.
    /// </summary>
    public class CyberworldString
    {
        public const int EXCEPTLEADER_NOINGAME = 70001;
        public const int DEFICIENT_COST = 70002;
        public const int NO_SAMEDRADEREX = 70003;
    }
    /// <summary>
    /// The keys are declared in descending order, from 600026 down to 600024.
    /// NO_INFINITYTOWER_ENTER comes from a separate 900000 range.
    /// </summary>
    public class DailyDungeonString
    {
        public const int NO_CARAT_MARKET = 600026;
        public const int NO_STAMINA_MARKET = 600025;
        public const int ONLY_CARAT_START = 600024;
        public const int NO_INFINITYTOWER_ENTER = 900007;
    }
    /// <summary>
    /// REALSELL_ITEM_Q shares key 70107 with EggRoomString.ITEM_SELL_Q and
    /// InventoryString.REALSELL_ITEM_Q.
    /// </summary>
    public class DraderexDetailInformationString
    {
        public const int LEADER_EXCEPT_NO = 70006;
        /// <summary>
        /// This is the same key as OptionString.NONE.
        /// </summary>
        public const int LEADERSKILL_NO = 300000;
        public const int COST = 70050;
        public const int PLUGIN_EXCEPT_Q = 70018;
        /// <summary>
        /// This is the same key as EvolutionString.EVOLUTION_MAX.
        /// </summary>
        public const int IMPOSSIBLE_NEXTEVOLUTION = 70019;
        public const int REALSELL_ITEM_Q = 70107;

    }
    public class DigitalWorldString
    {
        public const int FAR_MAPPOINT = 71012;
        /// <summary>
        /// The array is public, static and writable, so code that replaces or edits it changes what
        /// WAIT_MOVING can return. It must stay non-empty for WAIT_MOVING to work.
        /// </summary>
        public static int[] WAIT_MOVING_ARR = new int[]{
            71008,
            71009,
            71010,
            71011,
        };
        /// <summary>
        /// Picks one of the waiting-while-moving keys at random on each call, so repeated waits can
        /// show different text.
        /// </summary>
        public static int WAIT_MOVING()
        {
            // The integer overload of Random.Range excludes its upper bound, so with four entries
            // rnd is 0 to 3 and always a valid index. On an empty array it returns 0, and the
            // index on the next line then throws.
            int rnd = UnityEngine.Random.Range(0, WAIT_MOVING_ARR.Length);
            return WAIT_MOVING_ARR[rnd];
        }
        /// <summary>
        /// Key 70035 is shared with EggRoomString.DIFICIENT_GOLD, EvolutionString.DEFICIENT_GOLD
        /// and StrengthenString.ENOUGHT_MONEY.
        /// </summary>
        public const int PORTAL_ENOUGHTMONEY = 70035;

        public const int NEEDCLEAR_POINT = 70463;
    }
    /// <summary>
    /// DIFICIENT_CARAT uses key 70037, which is the same key as MarketString.DEFICIENT_CARAT and
    /// InventoryString.NO_CARAT. NO_HAS_ITEM equals InventoryString.NO_HASITEM.
    /// </summary>
    public class EggRoomString
    {
        public const int PLEASE_SETTING_EGG = 70015;
        public const int NOW_HATCH_Q = 70017;
        public const int ITEM_SELL_Q = 70107;
        public const int IMPOSSIBLE_SETTING_ITEM = 70390;
        public const int DIFICIENT_GOLD = 70035;
        public const int DIFICIENT_CARAT = 70037;
        public const int ROOM_UPGRADE_Q = 70249;
        public const int ROOM_UPGRADE_MAX = 70391;
        public const int BOOSTER_REMOVE_Q = 70392;
        public const int REGIST_EGG = 70016;
        public const int ADD_EGGSLOT = 70415;
        public const int NO_HAS_ITEM = 70112;
    }
    /// <summary>
    /// EVOLUTION_MAX and DraderexDetailInformationString.IMPOSSIBLE_NEXTEVOLUTION both resolve to
    /// key 70019.
    /// </summary>
    public class EvolutionString
    {
        public const int DIFICIENT_LEVEL = 70004;
        public const int DIFICIENT_MATERIAL = 70005;
        public const int EVOLUTION_DRADEREX_Q = 70014;
        public const int EVOLUTION_MAX = 70019;
        public const int DEFICIENT_GOLD = 70035;
        public const int WORNG_EVOLUTION_MATERIAL = 800028;
    }
    /// <summary>
    /// The invite keys are not numbered in declaration order. For example, INVITE is 70382 while
    /// INVITE_ERROR is 70010.
    /// </summary>
    public class FriendString
    {
        public const int INVITE = 70382;
        public const int INVITE_ERROR = 70010;
        public const int INVITE_SUCCESS = 70011;
        public const int INVETE_CANCLE_ERROR = 70012;
        public const int INVITE_CANCLE_SUCCESS = 70009;
        public const int INVITE_YES = 70383;
        public const int INVITE_NO = 70380;
        public const int DELETE_FRIEND_Q = 70378;
        public const int DELETE_SEUCCESS = 70379;
        public const int ANSWER_YES = 70367;
        public const int ANSWER_NO = 70381;
    }
    public class InformationString
    {
        public const int STAMINA_ENTER_COUNT = 70215;
        public const int STAMINA_CHARGE_TIME = 70216;
    }
    /// <summary>
    /// Several keys here duplicate keys in other classes: 70003, 70112, 70107 and 70037.
    /// </summary>
    public class InventoryString
    {
        public const int SAMEDRADEREX_SELECT = 70374;
        public const int SAMEDRADEREX_NO_INGAME = 70003;
        public const int NO_HASITEM = 70112;
        public const int REALSELL_ITEM_Q = 70107;
        public const int DEFICIENT_MATERAIL = 70020;
        public const int DFFERENCE_PLUGIN = 70110;
        public const int CHANGE_PLUGIN_OPTION_Q = 70395;
        public const int TEAMDRADEREX_NO_SELL = 70404;
        public const int NO_SELECTITEM = 70409;
        public const int SORT = 70410;
        public const int SORT_GRADE = 70411;
        public const int SORT_LEVEL = 70412;
        public const int ADD_SLOT = 70414;
        public const int SELL_ITEM = 70413;
        public const int NO_CARAT = 70037;
    }
    public class MarketString
    {
        public const int DEFICIENT_CARAT = 70037;
        public const int EGG_NOWHATCH_Q = 70108;
        public const int DEFICIENT_REDUCTIONPOINT = 70393;
        public const int DEFICIENT_FRIENDPOINT = 70038;
        public const int DIGIEGG_GACHA_Q = 70394;
        public const int DEFICIENT_PVPCOIN = 70458;

    }
    /// <summary>
    /// This key comes from the 800000 range, as do EvolutionString.WORNG_EVOLUTION_MATERIAL and
    /// StrengthenString.MAX_STRENGTHEN_LEVEL.
    /// </summary>
    public class MIXString
    {
        public const int MAX_DRADEREX_CONTENTS = 800027;
    }
    /// <summary>
    /// Keys run consecutively from 300000 for NONE to 300031 for AGGRO_POINT_ADD, one per option in
    /// declaration order.
    /// </summary>
    public class OptionString
    {
        public const int NONE = 300000;
        public const int DAMAGE_ADD = 300001;
        public const int DAMAGE_MUL = 300002;
        public const int DEFENSE_ADD = 300003;
        public const int DEFENSE_MUL = 300004;
        public const int HP_ADD = 300005;
        public const int HP_MUL = 300006;
        public const int CRITICAL_ADD = 300007;
        public const int CRITICAL_DAMAGE_ADD = 300008;
        public const int TURNSPEED_ADD = 300009;
        public const int TURNSPEED_MUL = 300010;
        public const int LIFE_STEAL = 300011;
        public const int HP_TURN_RECOVERY_ADD = 300012;
        public const int HP_TURN_RECOVERY_MUL = 300013;
        public const int REDUCE_DAMAGE = 300014;
        public const int IGNORE_DEFENSE = 300015;
        public const int WAVEEND_SKILLPOINT_ADD = 300016;
        public const int WAVEEND_SKILLPOINT_MUL = 300017;
        public const int WAVEEND_HP_ADD = 300018;
        public const int WAVEEND_HP_MUL = 300019;
        public const int WAVEEND_SKILL_BONUS = 300020;
        public const int KILL_BONUS_ATTACK = 300021;
        public const int KILL_HP_ADD = 300022;
        public const int KILL_HP_MUL = 300023;
        public const int HIT_HP_ADD = 300024;
        public const int HIT_HP_MUL = 300025;
        public const int REGISTANCE_DEBUFF = 300026;
        public const int START_BUFF = 300027;
        public const int IGNORE_DAMAGE = 300028;
        public const int SP_RECOVERY_ADD = 300029;
        public const int SP_RECOVERY_MUL = 300030;
        public const int AGGRO_POINT_ADD = 300031;

    }
    public class PlugInEnchantString
    {
        public const int ENCHANT_POSSIBLE = 70350;
        public const int ENCHANT_IMPOSSIBLE = 70385;
    }
    public class SpellString
    {
        public const int SPELL_NO_LEARN = 70144;
        public const int SPELL_NOT_LEARN = 70268;
        public const int SPELL_REQ_LEVEL = 70269;
        public const int SPELL_CURRENT_LEVEL = 70270;
    }
    public class StageStarterString
    {
        public const int NEED_ITEM = 71540;
    }
    public class StrengthenString
    {
        public const int MIX_DRADEREX = 70335;
        public const int EXPECTED_LEVEL = 70336;
        public const int ENOUGHT_MONEY = 70035;
        public const int MAX_STRENGTHEN_LEVEL = 800026;
    }
    public class SystemString
    {
        public const int RETURN_LOBBY = 70384;
        public const int COMING_SOON = 70403;
    }
    /// <summary>
    /// Both keys come from a 58000 range that no other class here uses.
    /// </summary>
    public class VehicleString
    {
        public const int CARRY_VEHICLE = 58001;
        public const int NOTCARRY_VEHICLE = 58002;
    }
}
