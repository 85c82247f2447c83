/*
 * Describes a map world: its start point, world size, world image path and a list of area indices,
 * keyed on Index. Parse reads the fixed cells first, then a count followed by that many area
 * indices.
 */
using System;
using UnityEngine;

namespace Game.Table
{
    public class MapWorld : ITableItem
    {
        public int      Index;
        public Table    PointTable;
        public int      StartPointIndex;
        public int[]    AreaIndices;

        public Vector2  WorldSize = Vector2.zero;
        public string   WorldImagePath = string.Empty;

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
            MapWorld result = new MapWorld();

            result.Index = reader.GetInt(column, index++);

            var tableBindName = reader.GetString(column, index++);
            result.StartPointIndex = reader.GetInt(column, index++);
            result.WorldSize.x = reader.GetFloat(column, index++);
            result.WorldSize.y = reader.GetFloat(column, index++);
            result.WorldImagePath = reader.GetString(column, index++);

            // The area count is in column 7, and exactly that many indices follow from column 8.
            // Unlike the blocks in MapPoint, this list has no fixed width. A count of 0 gives an
            // empty array, and a negative count throws when the array is created.
            var areaNum = reader.GetInt(column, index++);
            result.AreaIndices = new int[ areaNum ];
            for( int i = 0; i < areaNum; i++ ) {
                result.AreaIndices[ i ] = reader.GetInt(column, index++);
            }

            return result;
        }
    }
}
