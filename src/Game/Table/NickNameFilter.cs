/*
 * One nickname filter entry: the text to match and whether it is matched as part of a name or as
 * the whole name, keyed on Index.
 */
using System;

namespace Game.Table
{
    public class NickNameFilter : ITableItem
    {
        public enum E_Type
        {
            PARTIAL = 0,  //<< 部分一致
            ALWAYS = 1,  //<< 完全一致
        }
        public int Index;
        public string Data = string.Empty;
        /// <summary>
        /// The default 0 is PARTIAL, so an entry not filled by Parse matches partially.
        /// </summary>
        public E_Type Type = 0;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Columns 1 to 3: Index, the filter text, then the match type, which is read through
            // GetEnum.
            int column = 1;

            return new NickNameFilter()
            {
                Index = reader.GetInt(line, column++),
                Data = reader.GetString(line, column++),
                Type = reader.GetEnum<E_Type>(line, column++)
            };
        }
    }
}
