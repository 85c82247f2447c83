/*
 * Declares account constants: an enum giving eight named entries fixed integer codes, and a
 * maximum count of eight that matches the enum's member count.
 */
namespace Share
{
    public class Const_Account
    {
        public enum E_SelectDraderex
        {
            POYOMON = 1121,        //포요몬
            PUNIMON = 1031,        //푸니몬
            NYOKIMON = 1091,        //뇨키몬
            PICHMON = 1181,        //피치몬
            BOTAMON = 1001,        //보타몬
            YURAMON = 1151,        //유라몬
            BUBBMON = 1061,        //부브몬
            YUKIMIBOTAMON = 1211         //유키미보타몬
        }
        public const int DRADEREX_MAX = 8;
    }
}
