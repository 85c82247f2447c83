/*
 * Defines the attendance reward row, keyed by attendance type and day together, so each day of
 * each attendance type is a separate entry.
 */
namespace Game
{
    namespace Table
    {
        public class DayBonusTableItem : ITableItem
        {
            public int Attendance_type;
            public int Attendance_day;
            public int Reward_type;
            public int Reward_index;
            public int Reward_value;
            public int Reward_str_index;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Attendance_type, Attendance_day);
            }

            /// <summary>
            /// As in Buff, the parameter named column is the reader's line and the local line is
            /// the column, starting at 1.
            /// </summary>
            public static ITableItem Parse(int column, ITableReader reader)
            {
                int line = 1;

                return new DayBonusTableItem
                {
                    Attendance_type = reader.GetInt(column, line++),
                    Attendance_day = reader.GetInt(column, line++),
                    Reward_type = reader.GetInt(column, line++),
                    Reward_index = reader.GetInt(column, line++),
                    Reward_value = reader.GetInt(column, line++),
                    Reward_str_index = reader.GetInt(column, line++),
                };
            }
        }
    }
}
