/*
 * Describes one vehicle: its name string number and the path of its UI image. Parse reads Index,
 * StringIndex and UIImagePath from columns 0–2, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 탈것.
    /// </summary>
    public class Vehicle : ITableItem
    {
        public int Index;
        public int StringIndex;
        public string UIImagePath = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new Vehicle()
            {
                Index = reader.GetInt(line, column++),
                StringIndex = reader.GetInt(line, column++),
                UIImagePath = reader.GetString(line, column++)
            };
        }
    }
}
