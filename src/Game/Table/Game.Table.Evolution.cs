/*
 * Defines two table rows. Evolution is the cost of one evolution step, keyed by Index together
 * with Evol_Index. EvolutionMaterial is the material and money needed for a grade, keyed by Grade.
 */
using System;

namespace Game
{
    namespace Table
    {
        public class Evolution : ITableItem
        {
            public const int MAX_MaterialCount = 5;

            public int Index;
            public int Evol_Index;
            public int Money;
            public int[] MaterialType;
            public int[] MaterialValue;

            public static int MATERIAL_TYPE_UNIT_NONE = 0;
            public static int MATERIAL_TYPE_UNIT_ID = 1;
            public static int MATERIAL_TYPE_UNIT_RANK = 2;

            public int ReqEmblemType;
            public int ReqEmblemAmount;

            /// <summary>
            /// A static field, not a const, so its value at parse time decides how many columns are
            /// read.
            /// </summary>
            public static int MATERIAL_MAX = 5;
            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index, Evol_Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Reading starts at column 0, and the emblem requirement comes right after Money,
                // before the material pairs.
                int column = 0;

                Evolution data = new Evolution();

                data.Index = reader.GetInt(line, column++);
                data.Evol_Index = reader.GetInt(line, column++);
                data.Money = reader.GetInt(line, column++);
                data.ReqEmblemType = reader.GetInt(line, column++);
                data.ReqEmblemAmount = reader.GetInt(line, column++);

                data.MaterialType = new int[MATERIAL_MAX];
                data.MaterialValue = new int[MATERIAL_MAX];

                // Reads type/value pairs interleaved. With MATERIAL_MAX 5, columns 5 to 14
                // alternate type and value, so the row spans 15 columns.
                for (int count = 0; count < MATERIAL_MAX; count++)
                {
                    data.MaterialType[count] = reader.GetInt(line, column++);
                    data.MaterialValue[count] = reader.GetInt(line, column++);

                }
                return data;
            }
        }

        /// <summary>
        /// Per-grade material row read from column 1.
        /// </summary>
        public class EvolutionMaterial : ITableItem
        {
            public int Grade;
            public int MaterialIndex;
            public int NeedMoney;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Grade);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new EvolutionMaterial
                {
                    Grade = reader.GetInt(line, column++),
                    MaterialIndex = reader.GetInt(line, column++),
                    NeedMoney = reader.GetInt(line, column++),
                };
            }
        }
    }
}
