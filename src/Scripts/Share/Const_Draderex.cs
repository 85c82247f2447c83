/*
 * Maps an integer grade to equipment slot counts. One method splits the slots into attack, defense
 * and other counts through ref parameters. The other returns the total per grade, which equals
 * that split's sum for grades 0 through 6.
 */
using System;

namespace Share
{
	public static class Const_Draderex
	{
        //디지몬 배치 가능 장비 갯수
        public static bool GETPLUGINSLOTINFO(Int32 grade, ref Int32 _AttackCount, ref Int32 _DefenseCount, ref Int32 _EtcCount)
        {
            // Grades 0 to 2 get no slots. Grade 3 gets one attack and one defense slot, and each
            // higher grade adds other slots, up to two. Grades 5 and 6 give the same split.
            switch ( grade )
            {
                case 0 :
                case 1 :
                case 2 :
                    {
                        _AttackCount    = 0;
                        _DefenseCount   = 0;
                        _EtcCount       = 0;
                    } break;
                case 3 :
                    {
                        _AttackCount    = 1;
                        _DefenseCount   = 1;
                        _EtcCount       = 0;
                    } break;
                case 4 :
                    {
                        _AttackCount    = 1;
                        _DefenseCount   = 1;
                        _EtcCount       = 1;
                    } break;
                case 5 :
                    {
                        _AttackCount    = 1;
                        _DefenseCount   = 1;
                        _EtcCount       = 2;
                    } break;
                case 6:
                    {
                        _AttackCount = 1;
                        _DefenseCount = 1;
                        _EtcCount = 2;
                    } break;
                // For an unknown grade, such as 7 or -1, this returns false without writing the
                // ref outputs, so callers keep whatever values they passed in.
                default :
                    {
                        return false;
                    }
            }

            return true;
        }

        //구간별 최대 장비 장착 갯수(로직에서 구간별 최대 장착 갯수를 체크 하는곳)
        public static int GETPLUGINSLOCOUNT(Int32 grade)
        {
            // The totals match the split above: grade 3 is 1+1+0=2, grade 4 is 3, and grades 5 and
            // 6 are 4.
            switch (grade)
            {
                case 0:
                case 1:
                case 2:
                    {
                        return 0;
                    }
                case 3:
                    {
                        return 2;
                    }
                case 4:
                    {
                        return 3;
                    }
                case 5:
                    {
                        return 4;
                    }
                case 6:
                    {
                        return 4;
                    }
                // Unknown grades give 0 here, while the split method reports failure, so a caller
                // cannot tell an unknown grade from grades 0 to 2 by this result alone.
                default:
                    {
                        return 0;
                    }
            }

        }
	}
}
