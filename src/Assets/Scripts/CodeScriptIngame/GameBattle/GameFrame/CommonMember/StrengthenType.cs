/*
 * Returns the level cap for a grade. It rises by 5 per grade, from 5 at CHILD to 30 at FINALITY.
 */
using Game.Table;

namespace Game
{
    public class StrengthenType
    {
       public static int GetLimitLevelByGrade(E_DraderexGrade grade)
       {
            switch (grade)
            {
                case E_DraderexGrade.CHILD:
                    return 5;
                case E_DraderexGrade.CHILDHOOD:
                    return 10;
                case E_DraderexGrade.GROWTH:
                    return 15;
                case E_DraderexGrade.MATURE:
                    return 20;
                case E_DraderexGrade.PERFECT:
                    return 25;
                case E_DraderexGrade.FINALITY:
                    return 30;
            }
            // Any grade not matched above, including values cast from out-of-range ints, gets a
            // cap of 0.
            return 0;
        }
    }
}
