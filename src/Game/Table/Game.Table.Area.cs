/*
 * Defines the Area table row: an index, a name string index and a list of local-area map
 * positions. Each row has a count column followed by up to MAX_LocalArea position slots, and Parse
 * builds one GUILocalArea for each counted slot.
 */
using System;

namespace Game
{
    namespace Table
    {
        //정보
        public class Area : ITableItem
        {
            public const int MAX_AREA = 5;
            public const int MAX_LocalArea = 7;

            public int Index;
            public int NameStringIndex;
            public Lobby.GUILocalArea[] LocalAreaList;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                Area data = new Area();
                data.Index = reader.GetInt(line, column++);
                data.NameStringIndex = reader.GetInt(line, column++);

                // localCount sets the array length; slots past it are passed over.
                int localCount = reader.GetInt(line, column++);

                data.LocalAreaList = new Lobby.GUILocalArea[localCount];

                for (int count = 0; count < MAX_LocalArea; ++count)
                {
                    if (count < localCount)
                    {
                        // Each used slot reads two columns, X then Y.
                        data.LocalAreaList[count] = new Lobby.GUILocalArea();
                        data.LocalAreaList[count].Xpos = reader.GetInt(line, column++);
                        data.LocalAreaList[count].Ypos = reader.GetInt(line, column++);
                    }
                    else
                    {
                        column++;
                    }
                }

                return data;
            }
        }
    }
}
