/*
 * Describes one table row keyed by Grade; Parse fills its four fields from columns 1 to 4 of the
 * reader's line.
 */
namespace Game.Table
{
    public class Mix : ITableItem
    {
        public int Grade;
        public int DraderexIndex;
        public float Rate;
        public int NeedMoney;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            // Only Grade feeds the key; the other fields play no part in it.
            return generator.Generate(this.Grade);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Column 0 is skipped; the initializers run in textual order, so reordering them
            // changes which column fills which field.
            int column = 1;

            return new Mix()
            {
                Grade = reader.GetInt(line, column++),
                DraderexIndex = reader.GetInt(line, column++),
                Rate = reader.GetFloat(line, column++),
                NeedMoney = reader.GetInt(line, column++),
            }
            ;
        }
    }
}
