/*
 * Gives, for each user rank, the experience needed for the next rank and the maximum stamina.
 * Parse reads Rank, NeedExp and Stamina from columns 0–2.
 */
namespace Game.Table
{
    /// <summary>
    /// 사용자 랭크마다 : 다음 랭크까지의 경험치, 최대 스태미나.
    /// </summary>
    public class UserGrowth : ITableItem
    {
        public int Rank;
        public int NeedExp;
        public int Stamina;

        public override long GetKey(IKeyGenerator generator)
        {
            // The key comes from Rank, so each rank is looked up directly by its number.
            return generator.Generate(this.Rank);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new UserGrowth()
            {
                Rank = reader.GetInt(line, column++),
                NeedExp = reader.GetInt(line, column++),
                Stamina = reader.GetInt(line, column++)
            };
        }
    }
}
