/*
 * Describes one rank of a battle spell: type, rank and level, the link to the next rank, name and
 * description strings, cost, turn count, the buff it applies and its effect asset. Parse reads the
 * 13 columns in order, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 전투 주문 (종류마다 랭크가 이어진다 : NextRank 가 0 이면 마지막).
    /// </summary>
    public class Spell : ITableItem
    {
        public int Index;
        public E_SpellType SpellType;
        public int Rank;
        public int SpellLevel;
        /// <summary>
        /// Presumably the Index of the next rank's row, which chains ranks through GetKey lookups.
        /// </summary>
        public int NextRank;
        public int NameStringIndex;
        public int DescStringIndex;
        public int SpellCost;
        public int TurnCount;
        public int BuffIndex;
        public int BuffLevel;
        public string EffectPath = string.Empty;
        public string EffectName = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            // C# evaluates object initializers in written order, so each column++ advances exactly
            // once per member. Reordering these members would shift every later column.
            return new Spell()
            {
                Index = reader.GetInt(line, column++),
                SpellType = (E_SpellType)reader.GetInt(line, column++),
                Rank = reader.GetInt(line, column++),
                SpellLevel = reader.GetInt(line, column++),
                NextRank = reader.GetInt(line, column++),
                NameStringIndex = reader.GetInt(line, column++),
                DescStringIndex = reader.GetInt(line, column++),
                SpellCost = reader.GetInt(line, column++),
                TurnCount = reader.GetInt(line, column++),
                BuffIndex = reader.GetInt(line, column++),
                BuffLevel = reader.GetInt(line, column++),
                EffectPath = reader.GetString(line, column++),
                EffectName = reader.GetString(line, column++)
            };
        }
    }
}
