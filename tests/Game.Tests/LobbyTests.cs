/*
 * Checks how the lobby reply fills the home screen, the club info and the recommended players, and
 * the cool-downs on repeated calls. Each test sets the location and the replies before SignIn,
 * because sign-in sends the lobby request and the requests that follow from it. Later calls are
 * driven by NetworkManager commands.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lobby reply on the home screen, the club info and the recommended players.</summary>
    public class LobbyTests : GameTest
    {
        static void RecommendReply(params string[] users)
        {
            // Users are given as single-quote JSON and become an array of JSON strings.
            Reply("friend_recommendation", "{\"result\":0,\"UserListData\":" + List(users) + "}");
        }

        [Fact]
        public void LobbyReplyFillsTheHomeScreenAndASecondCallWithinTheCoolDownSendsNothing()
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            RecommendReply("{'user_uid':2002,'nickname':'Joon','game_exp':1000}");
            Reply("club_info", "{\"result\":0,\"clubname\":\"Stars\",\"medal\":77}");
            // The fragment follows the lobby's own fields, so it opens with a comma; club_id 5
            // leads to club_info, and the location leads to friend_recommendation.
            SignIn(",\"club_id\":5,\"cash_exp\":120,\"friend_list\":\"11,12\",\"heart\":3,\"dailyheart\":2,\"notesymbols\":2,"
                + "\"notesymbols_utc\":1765600300,\"dailyheart_recharge_utc\":1765603600,\"song_voucher_utc\":1765700000");

            string screen = Run("dump");
            Assert.Contains("HOME/lblNickname: Mina", screen);
            Assert.Contains("HOME/lblLevel: 3", screen);            // exp 350 on the level table
            Assert.Contains("HOME/lblClubName: Stars", screen);
            Assert.Contains("HOME/lblClubMedal: 77", screen);
            Assert.Contains("HOME/lblUserNickname_0: Joon", screen);
            Assert.Contains("HOME/lblUserLevel_0: 5", screen);      // game_exp 1000
            Assert.Contains("StatusBar/lblHeart: 5", screen);       // bought and daily hearts together
            Assert.Equal(3, GAME_DATA.cash_level);                  // cash_exp 120 on the cash level table
            Assert.Equal(new long[] { 11, 12 }, GAME_DATA.friend_uid);
            // notesymbols_utc is 300 s after utc_date, so the next note is due about 300 s from
            // now; the lower bound of 298 allows for time passing during the test.
            Assert.InRange(GAME_DATA.nextNoteIncreaseTime - UtilManager.instance.GetClientTimeUTC(), 298, 300);
            Assert.Equal(1765603600L, UtilManager.instance.nextDailyHeartChargeTime);
            Assert.Equal(1765700000L, UtilManager.instance.songVoucherExpireTime);

            // Within the cool-downs, neither the lobby call nor the recommendation call sends a
            // request.
            int sent = Requests.Count;
            Run("NetworkManager GetLobbyInfo");
            Run("NetworkManager GetRecommendedUsers");
            Assert.Equal(sent, Requests.Count);

            // After the lobby timer is reset, only lobby_info is asked again.
            Run("NetworkManager ResetLobbyInfoCallTime");
            Run("NetworkManager GetLobbyInfo");
            Assert.Equal(2, Commands.Count(c => c == "lobby_info"));
        }

        [Fact]
        public void WithoutLocationOrClubNeitherIsAskedForAndTheClubLabelsStayEmpty()
        {
            // Zero coordinates and no club_id in the lobby reply; the old club name must be
            // cleared from the label.
            GAME_DATA.latitude = 0;
            GAME_DATA.longitude = 0;
            GAME_DATA.clubname = "Old club";
            SignIn();

            Assert.DoesNotContain("friend_recommendation", Commands);
            Assert.DoesNotContain("club_info", Commands);
            Assert.Equal(string.Empty, Find<UILabel>("lblClubName").text);
        }

        [Fact]
        public void AnEmptyRecommendationKeepsTheListShown()
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            RecommendReply("{'user_uid':2002,'nickname':'Joon'}", "{'user_uid':2003,'nickname':'Ara'}");
            SignIn();
            // The request carries the latitude from GAME_LOCATION.
            Assert.Equal(37.5, Body("friend_recommendation")["latitude"].Value<double>());
            Assert.Equal("Ara", Find<UILabel>("lblUserNickname_1").text);

            // After the timer reset an empty reply still sends the request, yet both names stay
            // shown.
            RecommendReply();
            Run("NetworkManager ResetRecommendedCallTime");
            Run("NetworkManager GetRecommendedUsers");
            Assert.Equal(2, Commands.Count(c => c == "friend_recommendation"));
            Assert.Equal("Joon", Find<UILabel>("lblUserNickname_0").text);
            Assert.Equal("Ara", Find<UILabel>("lblUserNickname_1").text);
        }
    }
}
