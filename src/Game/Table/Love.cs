/*
 * Stat bonuses (HP, attack, defence, speed) tied to a LovePoint value, which also serves as the
 * row's key.
 */
namespace Game.Table
{
    public class Love : ITableItem
    {
        public int LovePoint;
        public int Hp;
        public int Attack;
        public int Defence;
        public int Speed;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.LovePoint);
        }


        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Reads columns 1 to 5 in the order LovePoint, Hp, Attack, Defence, Speed.
            int column = 1;

            return new Love()
            {
                LovePoint = reader.GetInt(line, column++),
                Hp = reader.GetInt(line, column++),
                Attack = reader.GetInt(line, column++),
                Defence = reader.GetInt(line, column++),
                Speed = reader.GetInt(line, column++)
            };
        }
    }
}
