/*
 * Pairs a portal Index with the string index shown for it. Parse reads columns 1 and 2, and GetKey
 * uses Index.
 */
using System;
using UnityEngine;

namespace Game.Table
{
    public class MapPortal : ITableItem
    {
        public int      Index;
        public int      StringIndex;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(
                this.Index
            );
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            int index = 1;
            var result = new MapPortal();

            result.Index = reader.GetInt(column, index++);
            result.StringIndex = reader.GetInt(column, index++);

            return result;
        }
    }
}
