/*
 * Defines a tutorial resource row holding an index and an X/Y position, parsed from column 1 and
 * keyed by Index.
 */
using System;

namespace Game
{
    namespace Table
    {
        public class ContentsTutorialResource : ITableItem
        {
            public int Index;
            /// <summary>
            /// Read with GetFloat, so the table can hold fractional positions.
            /// </summary>
            public float PositionX;
            public float PositionY;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new ContentsTutorialResource
                {
                    Index = reader.GetInt(line, column++),
                    PositionX = reader.GetFloat(line, column++),
                    PositionY = reader.GetFloat(line, column++),
                };
            }


        }
    }
}
