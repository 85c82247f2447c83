/*
 * Parses one world map section row: Index, the image path, then three float pairs, with an int
 * string index between the second and third pair. GetKey keys the row by Index.
 */
using UnityEngine;

namespace Game.Table
{
    /// <summary>
    /// 월드 지도의 한 섹션 : 그림, 지도 위치, 버튼 위치, 이름과 그 위치.
    /// </summary>
    public class WorldSection : ITableItem
    {
        public int Index;
        public string ImagePath = string.Empty;
        public Vector2 WorldOffset;
        public Vector2 ButtonOffset;
        public int StrIndex;
        public Vector2 StrPosition;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new WorldSection();
            result.Index = reader.GetInt(line, column++);
            result.ImagePath = reader.GetString(line, column++);
            // C# evaluates arguments left to right, so x comes from the earlier column. With
            // column at 2, this reads columns 2 and 3 and leaves column at 4.
            result.WorldOffset = new Vector2(reader.GetFloat(line, column++), reader.GetFloat(line, column++));
            result.ButtonOffset = new Vector2(reader.GetFloat(line, column++), reader.GetFloat(line, column++));
            result.StrIndex = reader.GetInt(line, column++);
            result.StrPosition = new Vector2(reader.GetFloat(line, column++), reader.GetFloat(line, column++));
            return result;
        }
    }
}
