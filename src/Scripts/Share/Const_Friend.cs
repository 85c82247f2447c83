/*
 * Holds friend count limits and a wait time as mutable static fields rather than constants.
 */
namespace Share
{
    public class Const_Friend
    {
        //친구 기준내용
        public static int RECOMMENTFRIEND_MAX = 10; 
        public static int FRIEND_MAX = 50; 
        public static double FRIEND_USE_WAIT_TIME = 86400;
    }
}
