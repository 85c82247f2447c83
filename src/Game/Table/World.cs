/*
 * Builds one world row from a table reader. Parse reads four columns from left to right, and
 * GetKey passes Index to the key generator. The fourth column holds section numbers separated by
 * ';'.
 */
using System.Collections.Generic;

namespace Game.Table
{
    /// <summary>
    /// 월드. 섹션 번호들을 ';' 로 나눈 한 칸에 담는다.
    /// </summary>
    public class World : ITableItem
    {
        public int Index;
        public int NameStringIndex;
        public string WorldPath = string.Empty;
        public int[] WorldSectionIndexList = new int[0];

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new World();
            result.Index = reader.GetInt(line, column++);
            result.NameStringIndex = reader.GetInt(line, column++);
            result.WorldPath = reader.GetString(line, column++);

            var sections = new List<int>();
            // Each piece is trimmed and kept only if it parses as an int. For example, "1; 2;;x"
            // gives {1, 2}, and an empty cell gives an empty array.
            foreach (string text in reader.GetString(line, column++).Split(';'))
            {
                int section;
                if (int.TryParse(text.Trim(), out section))
                {
                    sections.Add(section);
                }
            }
            result.WorldSectionIndexList = sections.ToArray();
            return result;
        }
    }
}
