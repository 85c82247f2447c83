/*
 * Declares two shared integer constants, a zero value and a carat cost of 50.
 */
namespace Share
{
    public class Const_DailyDungeon
    {
        public const int NOT_PLAY_DAILY = 0;
        public const int AGAINPLAY_NEEDCARAT = 50;
    }
}
