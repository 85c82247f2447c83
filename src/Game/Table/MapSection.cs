/*
 * One section of the world map: a world offset and an image path, keyed on Index.
 */
using System;
using UnityEngine;

namespace Game.Table
{
    public class MapSection : ITableItem
    {
        public int      Index;
        public Vector2  WorldOffset = Vector2.zero;

        public string   ImagePath = string.Empty;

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
            MapSection result = new MapSection();

            result.Index = reader.GetInt(column, index++);
            // Offset x and y come from columns 2 and 3 and the image path from column 4. The
            // Vector2 field is set one component at a time, as in MapPointPosition.
            result.WorldOffset.x = reader.GetFloat(column, index++);
            result.WorldOffset.y = reader.GetFloat(column, index++);
            result.ImagePath = reader.GetString(column, index++);

            return result;
        }
    }
}
