/*
 * An item row holding name and description string indices, an icon name, a type, a sell price and
 * two generic values, keyed on Index.
 */
using System;

namespace Game.Table
{
    public class Item : ITableItem
    {
        public int Index;
        public int NameStringIndex;
        public int DescStringIndex;
        public string IconName;

        public int Type;
        public int SellMoney;

        public int Value_1;
        public int Value_2;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Fields are read left to right from column 1: Index 1, name and description 2 to 3,
            // IconName 4, Type 5, SellMoney 6, Value_1 7 and Value_2 8. Inserting a field here
            // shifts every later column.
            int column = 1;

            return new Item()
            {
                Index = reader.GetInt(line, column++),
                NameStringIndex = reader.GetInt(line, column++),
                DescStringIndex = reader.GetInt(line, column++),
                IconName = reader.GetString(line, column++),

                Type = reader.GetInt(line, column++),
                SellMoney = reader.GetInt(line, column++),

                Value_1 = reader.GetInt(line, column++),
                Value_2 = reader.GetInt(line, column++),
            }
            ;
        }
    }
}
