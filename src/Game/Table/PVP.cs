/*
 * Maps a PVP Index to a resource string.
 */
namespace Game.Table
{
    public class PVP : ITableItem
    {
        public int Index;
        public string Resource = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 1;
            return new PVP()
            {
                Index = reader.GetInt(line, column++),
                Resource = reader.GetString(line, column++)
            };
        }

        /// <summary>
        /// Looks the row up through Manager.Get and returns its Resource. When the lookup gives
        /// null, the caller gets an empty string instead.
        /// </summary>
        public static string GetResourcePath(int index)
        {
            var data = Manager.Get<PVP>(index);

            if (data == null) { return string.Empty; }

            return data.Resource;
        }
    }
}
