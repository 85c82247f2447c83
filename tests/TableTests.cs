/*
 * Tests the table manager against the game's data: rows found by one or two keys, a row parsed
 * from loose cells, and text looked up by id.
 */
using Game;
using Game.Table;
using Xunit;

namespace Tests
{
    // The table layer as the game loads it: Initializer.InitTable gives the manager each table's path under
    // Resources, its Parse and its key generator; the manager reads Resources/Data/Table/<name>.csv on first use.
    public class TableTests
    {
        static Manager Tables()
        {
            // Every test that reads tables calls this. It sets static text loading and registers
            // the same three tables, each with its Parse method and key generator.
            Manager manager = IManager<Manager>.Instance;
            manager.LoadType = E_LoadType.StaticText;
            manager.SetPath_T(typeof(Unit), "Data/Table/Unit", Unit.Parse, new OneKey());
            // TwoKey lets UnitLevel rows be found by two ints, where OneKey uses one.
            manager.SetPath_T(typeof(UnitLevel), "Data/Table/Unit_Level_Table", UnitLevel.Parse, new TwoKey());
            manager.SetPath_T(typeof(Game.Table.Strings.NationString), "Data/Table/String", Game.Table.Strings.NationString.Parse, new OneKey());
            return manager;
        }

        [Fact]
        public void UnitTableParsesItsRowsAndFindsThemByIndex()
        {
            Tables();

            Unit agumon = Manager.Get<Unit>(1001);
            Assert.NotNull(agumon);
            Assert.Equal(1000001, agumon.NameStringIndex);
            Assert.Equal(E_UnitProperty.VACCINE, agumon.UnitProperty);
            Assert.Equal(new[] { 101, 0 }, agumon.SkillIndex);
            Assert.True(agumon.TeamsetAble);
            Assert.Equal("Data/Unit/Agumon", agumon.UnitPath);
            Assert.Equal(500, agumon.HP(1));
            Assert.Equal(550, agumon.HP(3));

            Assert.Equal(6, Manager.Count<Unit>());
            Assert.True(Manager.ContainsKey<Unit>(1002));
            // An absent index yields null rather than an exception.
            Assert.Null(Manager.Get<Unit>(9999));
        }

        [Fact]
        public void TwoKeyTableFindsARowByBothKeys()
        {
            Tables();

            Assert.Equal(100, Manager.Get<UnitLevel>(1, 1).NextEXP);
            Assert.Equal(150, Manager.Get<UnitLevel>(1, 2).NextEXP);
            // A row is found only when both keys match: (2, 1) and (1, 99) give null.
            Assert.Null(Manager.Get<UnitLevel>(2, 1));
            Assert.Null(Manager.Get<UnitLevel>(1, 99));
        }

        [Fact]
        public void AMixRowKeepsItsFractionalRate()
        {
            var reader = new TextReader();
            // Runs Parse on hand-built cells with no table loaded. The fourth cell shows that the
            // rate is read as a float, not rounded to an int.
            reader.Begin(new[] { "Child", "1", "0", "0.5", "3000" });
            Mix mix = (Mix)Mix.Parse(1, reader);
            Assert.Equal(0.5f, mix.Rate);
            Assert.Equal(3000, mix.NeedMoney);
        }

        [Fact]
        public void GameTextReadsTheStringTableAndGivesEmptyForAnUnknownId()
        {
            Tables();

            Assert.Equal("OK", GameText.GetText(70030));
            // The extra argument is formatted into the text. Ids absent from the table, 0
            // included, give an empty string.
            Assert.Equal("Event points 7", GameText.GetText(900220, 7));
            Assert.Equal(string.Empty, GameText.GetText(424242));
            Assert.Equal(string.Empty, GameText.GetText(0));
        }
    }
}
