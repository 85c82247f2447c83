/*
 * Describes one image that is shown in place of text, named by its atlas and sprite. Parse reads
 * Index, the atlas name and the sprite name from columns 0–2.
 */
namespace Game.Table
{
    /// <summary>
    /// 글자 대신 쓰는 그림 (아틀라스와 스프라이트 이름).
    /// </summary>
    public class UIImageString : ITableItem
    {
        public int Index;
        /// <summary>
        /// Both names are stored exactly as the table cell gives them.
        /// </summary>
        public string AtalsName = string.Empty;
        public string SprName = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new UIImageString()
            {
                Index = reader.GetInt(line, column++),
                AtalsName = reader.GetString(line, column++),
                SprName = reader.GetString(line, column++)
            };
        }
    }
}
