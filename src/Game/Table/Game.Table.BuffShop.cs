/*
 * Defines the BuffShop table row: a price, four stat bonuses, a string index and an icon path,
 * parsed from column 1 in declaration order and keyed by index.
 */
using System.Text;

namespace Game
{
    namespace Table
    {
        public class BuffShop : ITableItem
        {
            public int index;
            public int price;

            //Option
            public int atk;
            public int def;
            public int hp;
            public int spd;

            public int StringIndex;
            public string icoPath;

            /// <summary>
            /// The key comes from the lowercase index field alone.
            /// </summary>
            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new BuffShop
                {
                    index = reader.GetInt(line, column++),
                    price = reader.GetInt(line, column++),
                    atk = reader.GetInt(line, column++),
                    def = reader.GetInt(line, column++),
                    hp = reader.GetInt(line, column++),
                    spd = reader.GetInt(line, column++),
                    StringIndex = reader.GetInt(line, column++),
                    icoPath = reader.GetString(line, column++),
                };
            }
        }
    }
}
