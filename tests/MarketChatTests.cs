// The exchange market as a player reaches it: from the infinity tower's exchange button, against the GameServer process.
using System.IO;
using Xunit;

namespace Tests
{
    public class MarketChatTests
    {
        [Fact]
        public void TheTowersExchangeMarketShowsItsGoodsAndSendsTheExchange()
        {
            // The exchange is answered with ErrorCode 1, so the test follows the game's error path
            // rather than a finished purchase.
            var answers = Newtonsoft.Json.Linq.JObject.Parse(GameServerProcess.Answers);
            answers["/Shop/PurchaseNormalShop"] = Newtonsoft.Json.Linq.JObject.Parse("{ \"ErrorCode\": 1, \"Version\": \"\" }");
            using var server = new GameServerProcess(answers.ToString());
            var player = new PlayerProcess.Session(server);
            // The market is reached through the battle start and infinity tower buttons, and each
            // Run returns the screen as it stands after its taps.
            string screen = player.Run("tap BattleStartBtn", "tap InfinityBtn", "tap ExchangeMarketBtn");
            Assert.Contains("GUIExchangeMarket", screen);
            Assert.Contains("EXT_TabText0 \"Infinity points\"", screen);
            Assert.Contains("EXT_ProductText \"300\"", screen);
            Assert.DoesNotContain("Money egg", screen);   // an exchange shop lists no gacha
            screen = player.Run("tap EXT_ProductGrid0/EXT_ExchangeMarketItemPrefab", "tap EXT_OKButton");
            Assert.Contains("EXT_Text \"An error occurred.\"", screen);   // the server's answer to the exchange came back
            // Confirming the error message and closing the market must bring back the infinity
            // tower's main screen.
            Assert.Contains("GUIInfinityMain", player.Run("tap EXT_ConfirmButton", "tap Close"));
        }

        [Fact]
        public void APurchasesUserInfoWithMoreExperienceUpdatesTheLobbysInformation()
        {
            var answers = Newtonsoft.Json.Linq.JObject.Parse(GameServerProcess.Answers);
            var after = (Newtonsoft.Json.Linq.JObject)answers["/User/Info"].DeepClone();
            after["Exp"] = 55;
            after["Money"] = 11700;
            // /User/Info becomes a list of two answers: the one from answers.json, then a deep
            // copy with Exp 55 and Money 11700, so a later request can get different values than
            // the lobby's first one.
            answers["/User/Info"] = new Newtonsoft.Json.Linq.JArray(answers["/User/Info"], after);
            using var server = new GameServerProcess(answers.ToString());
            string screen = new PlayerProcess.Session(server).Run("tap BattleStartBtn", "tap InfinityBtn", "tap ExchangeMarketBtn",
                "tap EXT_ProductGrid0/EXT_ExchangeMarketItemPrefab", "tap EXT_OKButton");
            // The money 11700 appears only in the second answer.
            Assert.Contains("EXT_Money \"11700\"", screen);   // the purchase's /User/Info, its Exp changed too
        }
    }
}
