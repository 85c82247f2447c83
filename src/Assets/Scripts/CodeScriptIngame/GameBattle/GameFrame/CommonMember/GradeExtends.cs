/*
 * Casts E_DraderexGrade to int and back; the int-to-enum cast does no range check.
 */
namespace Game
{
	public static class GradeExtends
	{
		public static int ToInt(this E_DraderexGrade v)
		{
			return (int) v;	
		}

		public static E_DraderexGrade ToDraderexRank(this int v)
		{
			return (E_DraderexGrade) v;	
		}
	}
}
