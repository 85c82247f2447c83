/*
 * Declares integer limits for room slots, booster slots and upgrade count, plus the carat prices
 * for adding a slot or a booster.
 */
namespace Share
{
    public class Const_EggRoom
    {
        public const int EGGROOMSLOT_MAX = 3;
        public const int BOOSTERSLOT_MAX = 4;
        public const int UPGRADECOUNT_MAX = 10;

        //보석비
        public const int ADDSLOT_CARAT = 5;
        public const int ADDBOOSTER_CARAT = 1;
    }
}
