// Friends beyond the list, the egg hatch to its end and a coupon, as a player sees them: the player's
// process against the GameServer process, from the title to the main lobby and on.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs a server process on edited answers and the player's process through the
    /// friend, shop or coupon windows, then checks the dump for the expected names and for the
    /// message box text.
    /// </summary>
    public class FriendTests
    {
        /// <summary>The answers file, with /Friend/SendPresent refused when asked, and every friend already given a point when asked.</summary>
        static string Answers(bool refusePresent = false, bool allGiven = false)
        {
            var all = JObject.Parse(GameServerProcess.Answers);
            // ErrorCode 1 makes the server refuse the present, which the player shows as its
            // general error message.
            if (refusePresent) all["/Friend/SendPresent"]["ErrorCode"] = 1;
            // Every friend in the list answer is marked as already given a point.
            if (allGiven) foreach (JToken f in all["/Friend/GetList"]["ListFriend"]) f["IsSendPresent"] = true;
            return all.ToString();
        }

        static string SendAll(string answers)
        {
            // The server process lives only for this one run and is stopped once the screen dump
            // comes back.
            using var server = new GameServerProcess(answers);
            return new PlayerProcess.Session(server).Run("tap FriendBtn", "tap EXT_AllSendPresent");
        }

        [Fact]
        public void SendingPointsToAllKeepsTheFriendList()
        {
            string screen = SendAll(Answers());
            Assert.Contains("EXT_UserName \"Sora\"", screen);
            // No EXT_Text means no message box opened, while the friend list stays on screen.
            Assert.DoesNotContain("EXT_Text", screen);
        }

        [Fact]
        public void APointGoesToAFriendNotYetGivenAndItsRefusalShows()
        {
            // The refusal's message shows, so a present request went to the server for a friend
            // not yet given a point.
            Assert.Contains("EXT_Text \"An error occurred.\"", SendAll(Answers(refusePresent: true)));
        }

        [Fact]
        public void NoPointGoesToFriendsAlreadyGiven()
        {
            // The server would refuse, yet no message appears, so no request was sent at all when
            // every friend was already given one.
            string screen = SendAll(Answers(refusePresent: true, allGiven: true));
            Assert.DoesNotContain("EXT_Text", screen);
            Assert.Contains("EXT_UserName \"Sora\"", screen);
        }

        [Fact]
        public void AHatchEndsWithATapAndTheMarketComesBack()
        {
            using var server = new GameServerProcess(Answers());
            // Buys the market's first product, confirms it, then taps the hatch animation to end
            // it.
            string screen = new PlayerProcess.Session(server).Run("tap Shop_Btn", "tap EXT_ProductGrid0/GUIBaseProduct", "tap EXT_OKButton", "tap EXT_UIEggHatchAnimation");
            Assert.DoesNotContain("EXT_Name \"Agumon\"", screen);
            // The newlines make the match only the market window's own dump line.
            Assert.Contains("\nGUIMarket\n", screen);
        }

        /// <summary>The answers file with one URL's answer refused with that code.</summary>
        static string Refused(string url, int code)
        {
            // Built on the default answers, so only this one URL's answer changes.
            var all = JObject.Parse(Answers());
            all[url]["ErrorCode"] = code;
            return all.ToString();
        }

        /// <summary>
        /// Search types a name into the search field; Accept taps OK on the first request item of
        /// the recommend grid.
        /// </summary>
        const string Search = "type EXT_SearchFriendInput Mimi", Accept = "tap EXT_recommendGrid/EXT_RequestGridItem/EXT_OkBtn";

        [Fact]
        public void APlayerFoundBySearchIsInvited()
        {
            using var server = new GameServerProcess(Answers());
            var player = new PlayerProcess.Session(server);
            Assert.Contains("EXT_FindName \"Mimi\"", player.Run("tap FriendBtn", "tap ConnectTab", Search, "tap SearchBtn"));
            string screen = player.Run("tap InviteBtn");
            Assert.DoesNotContain("EXT_FindResult", screen);
            Assert.DoesNotContain("EXT_Text", screen);
        }

        [Theory]
        [InlineData("/Friend/Invite", 401, "You have already sent this player a request.", "tap ConnectTab", Search, "tap SearchBtn", "tap InviteBtn")]
        [InlineData("/Friend/Search", 400, "No player has that name.", "tap ConnectTab", Search, "tap SearchBtn")]
        [InlineData("/Friend/AcceptInvite", 1, "An error occurred.", "tap ConnectTab", Accept)]
        [InlineData("/Friend/Delete", 402, "You can't delete any more friends today.", "tap EXT_FriendListGrid/EXT_FriendGridItem/DeleteBtn")]
        public void ARefusedFriendRequestShowsItsMessage(string url, int code, string message, params string[] taps)
        {
            using var server = new GameServerProcess(Refused(url, code));
            // Every case opens the friend window first, then follows its own taps.
            string screen = new PlayerProcess.Session(server).Run(new[] { "tap FriendBtn" }.Concat(taps).ToArray());
            Assert.Contains("EXT_Text \"" + message + "\"", screen);
        }

        [Fact]
        public void AnAcceptedInviteAndADeleteBringTheListBack()
        {
            using var server = new GameServerProcess(Answers());
            string screen = new PlayerProcess.Session(server).Run("tap FriendBtn", "tap ConnectTab", Accept, "tap ManageTab", "tap EXT_FriendListGrid/EXT_FriendGridItem/DeleteBtn");
            Assert.DoesNotContain("EXT_Text", screen);
            Assert.Contains("EXT_UserName \"Sora\"", screen);
        }

        [Fact]
        public void AWrongCouponIsRefusedWithItsMessageAndARightOneClosesTheWindowWithItsOwn()
        {
            // Opens the coupon window from the options, types a code and confirms it.
            string[] coupon = { "tap OptionBtn", "tap CouponBtn", "type EXT_CouponInput WRONG", "tap 10501_coupon/OKButton" };
            using var server = new GameServerProcess(Answers());
            string screen = new PlayerProcess.Session(server).Run(coupon);
            Assert.Contains("EXT_Text \"An error occurred.\"", screen);
            var right = JObject.Parse(Answers());
            // The first run's error shows the default answers refuse /Coupon/AddItem; ErrorCode 0
            // here makes the server accept it.
            right["/Coupon/AddItem"]["ErrorCode"] = 0;
            using var rightServer = new GameServerProcess(right.ToString());
            screen = new PlayerProcess.Session(rightServer).Run(coupon);
            Assert.Contains("EXT_Text \"The coupon was used.\"", screen);
            // The coupon window has closed, so none of it is left in the dump.
            Assert.DoesNotContain("10501_coupon", screen);
        }
    }
}
