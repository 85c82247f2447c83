/*
 * Holds the message text for one server error code. Parse reads column 0 as the integer code and
 * column 1 as the text, and GetKey passes that code to the key generator for lookup.
 */
namespace Game.Table
{
    /// <summary>
    /// 서버 오류 코드의 문구.
    /// </summary>
    public class ErrorString : ITableItem
    {
        public int Index;
        public string Text = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new ErrorString()
            {
                Index = reader.GetInt(line, column++),
                Text = reader.GetString(line, column++)
            };
        }
    }
}
