// The login flow's rules: the nickname filter that a new player's name goes through (TORROVEL.NickNameFilter fed with the
// String/NickNameFilter table's words, as GUIInputNameEvents does at its Start).
using System;
using Game;
using Game.Table;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        /// <summary>The filter as GUIInputNameEvents builds it: every row of the NickNameFilter table (Resources/Data/Table).</summary>
        static TORROVEL.NickNameFilter TableFilter()
        {
            // The manager is one shared instance; each call registers the table again before
            // reading it.
            Manager manager = IManager<Manager>.Instance;
            manager.LoadType = E_LoadType.StaticText;
            manager.SetPath_T(typeof(NickNameFilter), "Data/Table/NickNameFilter", NickNameFilter.Parse, new OneKey());

            var filter = new TORROVEL.NickNameFilter();
            // Each row's Data and Type go to Parser, so the row's type decides whether the word is
            // refused as a part or only as the whole name.
            Action<NickNameFilter> work = (NickNameFilter nickname) => filter.Parser(nickname.Data, nickname.Type);
            Manager.Foreach<NickNameFilter>(work);
            return filter;
        }

        [Fact]
        public void NickNameFilterRefusesTheTablesForbiddenWordsAndLetsAGoodNamePass()
        {
            TORROVEL.NickNameFilter filter = TableFilter();

            // "admin" is PARTIAL: refused anywhere in a name, in any case.
            Assert.True(filter.IsFiltering("admin"));
            Assert.True(filter.IsFiltering("superadmin7"));
            Assert.True(filter.IsFiltering("SuperAdmin".ToLower()));
            // "GM" is ALWAYS: refused only as the whole name.
            Assert.True(filter.IsFiltering("gm"));
            // "gm" is refused only as the whole name, so a name merely starting with it passes.
            Assert.False(filter.IsFiltering("gmaster"));
            // A good name passes.
            Assert.False(filter.IsFiltering("tamer01"));
        }
    }
}
