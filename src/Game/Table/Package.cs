/*
 * One item inside a package. Rows that share a GroupId make up one package, GiveType numbers the
 * item within it, and ProductsType, ProductsId and Value say what is given and how much. The key
 * is Index, so many rows can share a GroupId.
 */
using System;

namespace Game.Table
{
    /// <summary>
    /// マスターデータ上ではセルを結合することで複数個の物品を扱うことが出きるようにします
    /// </summary>
    public class Package : ITableItem
    {
        public int Index;
        public int GroupId;     //< パッケージ(同時に申請されてくる)のIndex
        public int GiveType;    //< 何個目の商品かを表します
        public int ProductsType;// Share.E_Part
        public int ProductsId;
        public int Value;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            var result = new Package();
            // Columns 1 to 6, in declaration order.
            int column = 1;
            result.Index = reader.GetInt(line, column++);
            result.GroupId = reader.GetInt(line, column++);
            result.GiveType = reader.GetInt(line, column++);
            result.ProductsType = reader.GetInt(line, column++);
            result.ProductsId = reader.GetInt(line, column++);
            result.Value = reader.GetInt(line, column++);
            return result;
        }
    }
}
