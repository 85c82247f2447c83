// Friends beyond the list, and the egg hatch to its end (issue 5, jobs 2 and 3), as a player sees them: the player's
// process against the GameServer process, from the title to the main lobby and on.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class FriendTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        /// <summary>The answers file, with /Friend/SendPresent refused when asked, and every friend already given a point when asked.</summary>
        static string Answers(bool refusePresent = false, bool allGiven = false)
        {
            var all = JObject.Parse(File.ReadAllText(Path.Combine(Root, "stubs/GameServer/answers.json")));
            if (refusePresent) all["/Friend/SendPresent"]["ErrorCode"] = 1;
            if (allGiven) foreach (JToken f in all["/Friend/GetList"]["ListFriend"]) f["IsSendPresent"] = true;
            return all.ToString();
        }

        static string SendAll(string answers)
        {
            using var server = new GameServerProcess(answers);
            return new PlayerProcess.Session(server).Run("tap FriendBtn", "tap EXT_AllSendPresent");
        }

        [Fact]
        public void SendingPointsToAllKeepsTheFriendList()
        {
            string screen = SendAll(Answers());
            Assert.Contains("EXT_UserName \"Sora\"", screen);
            Assert.DoesNotContain("EXT_Text", screen);
        }

        [Fact]
        public void APointGoesToAFriendNotYetGivenAndItsRefusalShows()
        {
            Assert.Contains("EXT_Text \"An error occurred.\"", SendAll(Answers(refusePresent: true)));
        }

        [Fact]
        public void NoPointGoesToFriendsAlreadyGiven()
        {
            string screen = SendAll(Answers(refusePresent: true, allGiven: true));
            Assert.DoesNotContain("EXT_Text", screen);
            Assert.Contains("EXT_UserName \"Sora\"", screen);
        }

        [Fact]
        public void AHatchEndsWithATapAndTheMarketComesBack()
        {
            using var server = new GameServerProcess(Answers());
            string screen = new PlayerProcess.Session(server).Run("tap ShopBtn", "tap EXT_ProductGrid0/EXT_BaseProductPrefab", "tap EXT_OKButton", "tap EXT_UIEggHatchAnimation");
            Assert.DoesNotContain("EXT_Name \"Agumon\"", screen);
            Assert.Contains("\nGUIMarket\n", screen);
        }
    }
}
