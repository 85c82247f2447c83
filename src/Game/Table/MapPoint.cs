/*
 * Describes one point on the map: its type, whether it can be entered, display strings and
 * textures, two required points, up to CONTENTS_MAX content entries and up to NEXT_MAX linked
 * points. Parse walks a row with a running column counter. The two variable-length parts each sit
 * in a fixed-width block, so the counter steps over unused slots and the cells after each block
 * stay at the same column whatever the counts are.
 */
using System;
using UnityEngine;

namespace Game.Table
{
    public class MapPoint : ITableItem
    {
        public const int CONTENTS_MAX = 10;		// 一つの場所に行ける最大のコンテンツの数
        public const int NEXT_MAX = 5;			// 一つの場所から行ける場所最大の数

        public struct Contents
        {
            public int      Index;
            public int      Value;
            public string   BackgroundName;
            public string   TitleImageName;
        }

        public int          Index;
        public E_StagePointType PointType = E_StagePointType.STAGE;

        public bool         IsEnter;
        public int          PointStringIndex;
        public string       PointTextureName = string.Empty;
        public string       PointDecoTextureName = string.Empty;
        public int          PassContentsIndex;
        public int          ReqPointIndex01;
        public int          ReqPointIndex02;

        public Contents[]   ContentsData;
        public int[]        NextIndices;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            // The parameter named column is what goes to the reader as its first argument. index
            // counts cells along that row starting at 1.
            int index = 1;
            MapPoint result = new MapPoint();

            result.Index = reader.GetInt(column, index++);
            result.PointType = (E_StagePointType)reader.GetInt(column, index++);
            result.IsEnter = reader.GetBool(column, index++);
            result.PointStringIndex = reader.GetInt(column, index++);
            result.PassContentsIndex = reader.GetInt(column, index++);
            result.ReqPointIndex01 = reader.GetInt(column, index++);
            result.ReqPointIndex02 = reader.GetInt(column, index++);
            result.PointTextureName = reader.GetString(column, index++);
            result.PointDecoTextureName = reader.GetString(column, index++);

            // Content block: a count cell in column 10, followed by CONTENTS_MAX slots of four
            // cells each (Index, Value, background, title image), so the slots span columns 11 to
            // 50.
            var contentsNum = reader.GetInt(column, index++);
            // The array is sized by the count. A count above CONTENTS_MAX fills only the first ten
            // entries and leaves the rest at their defaults. A negative count throws when the
            // array is created.
            result.ContentsData = new Contents[ contentsNum ];
            for( int i = 0; i < CONTENTS_MAX; i++ ) {
                if( i < contentsNum ) {
                    result.ContentsData[ i ].Index = reader.GetInt(column, index++);
                    result.ContentsData[ i ].Value = reader.GetInt(column, index++);
                    result.ContentsData[ i ].BackgroundName = reader.GetString(column, index++);
                    result.ContentsData[ i ].TitleImageName = reader.GetString(column, index++);
                }
                else {
                    // An unused slot moves the counter past its four cells so the next block still
                    // starts at the same column. With a count of 3, for example, slots 0 to 2 are
                    // read and slots 3 to 9 skip 28 cells.
                    index += 4;
                }
            }

            // Next-point block: a count cell that always sits at column 51, then NEXT_MAX
            // single-cell slots in columns 52 to 56, read the same way as the content block.
            var nextNums = reader.GetInt(column, index++);
            result.NextIndices = new int[ nextNums ];
            for( int i = 0; i < NEXT_MAX; i++ ) {
                if( i < nextNums ) {
                    result.NextIndices[ i ] = reader.GetInt(column, index++);
                }
                else {
                    // Skips one empty slot, so the counter ends past all five slots.
                    index++;
                }
            }
            return result;
        }
    }
}
