/*
 * Gives the world position of a map point, keyed on the point's Index.
 */
using System;
using UnityEngine;

namespace Game.Table
{
    public class MapPointPosition : ITableItem
    {
        public int      Index;
        public Vector2  WorldPosition = Vector2.zero;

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
            MapPointPosition result = new MapPointPosition();

            result.Index = reader.GetInt(column, index++);
            // x and y come from columns 2 and 3. They are written into the components of the
            // Vector2 field, and since the field is a struct held in the class, the stored value
            // changes in place.
            result.WorldPosition.x = reader.GetFloat(column, index++);
            result.WorldPosition.y = reader.GetFloat(column, index++);

            return result;
        }
    }
}
