/*
 * One line of a scene dialogue: the unit texture and its position, a wait time, name and text
 * string indices, and a NextDialog number, keyed on Index.
 */
using System.Text;

namespace Game.Table
{
    public class SceneDialogue : ITableItem
    {
        public struct DialogueData
        {
            public string UnitTexture;
            public int TexturePosition;
            public float WaitTime;
            public int NameStringIndex;
            public int StringIndex;
        }
        public const int MAX_COUNT = 5;

        public int Index;
        /// <summary>
        /// Despite its name, this is a single struct, not a list. Parse fills its fields in place,
        /// which works because it is a field of the class rather than a property.
        /// </summary>
        public DialogueData DialogueList;
        public int NextDialog;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Columns 1 to 7: Index, the five dialogue cells, then NextDialog.
            int column = 1;

            var result = new SceneDialogue();
            result.Index = reader.GetInt(line, column++);
            result.DialogueList.UnitTexture = reader.GetString(line, column++);
            result.DialogueList.TexturePosition = reader.GetInt(line, column++);
            result.DialogueList.WaitTime = reader.GetFloat(line, column++);
            result.DialogueList.NameStringIndex = reader.GetInt(line, column++);
            result.DialogueList.StringIndex = reader.GetInt(line, column++);
            result.NextDialog = reader.GetInt(line, column++);

            return result;
        }
    }
}
