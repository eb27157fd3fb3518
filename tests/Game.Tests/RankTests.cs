/*
 * Checks the ranking scene: the order of the friend list, the own rank in the top bar, the nearby
 * list sorted by distance, and adding a friend from a row. It also checks number formatting under
 * a decimal-comma culture and which rankings are fetched again. EnterRank fixes the player's
 * location through GAME_LOCATION, signs in and loads the scene with three friends queued under
 * friend_ranking. The other tests queue further lists before switching tabs, then read the rows by
 * their scroll view paths from the dump text.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Game.Tests
{
    public class RankTests : GameTest
    {
        const string Rows = "RankUIManager/RANKING/RankList/objScrollView/";

        /// <summary>
        /// Builds one user entry as a JSON string, since the lists carry such strings as array
        /// items. The score fills both top_game_score and gamescore. Only latitude varies and
        /// longitude stays 127.0, so every distance runs north to south.
        /// </summary>
        static string User(long uid, string nick, long score, string lat = "37.5")
        {
            return JsonConvert.SerializeObject(new { user_uid = uid, nickname = nick, top_game_score = score, gamescore = score, game_weekno = 7,
                popularity_weekno = 7, constellation = 1, birth = 20000101, latitude = lat, longitude = "127.0" });
        }

        static void ReplyList(string cmd, params string[] users)
        {
            Reply(cmd, JsonConvert.SerializeObject(new { result = 0, this_weekno = 7, UserListData = users }));
        }

        static void EnterRank()
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            SignIn();
            // The friends are given unsorted (Kai 500, Mina 800, Jun 500), so the scene has to
            // order them itself.
            ReplyList("friend_ranking", User(2003, "Kai", 500), User(1001, "Mina", 800), User(2002, "Jun", 500));
            Run("SceneManager LoadScene RANK");
        }

        [Fact]
        public void FriendsAreRankedByScoreAndTheOwnRankReachesTheTopBar()
        {
            EnterRank();

            string screen = Run("dump");
            Assert.Contains(Rows + "0/Label_Rank: 01", screen);
            Assert.Contains(Rows + "0/Label_UserName: Mina", screen);
            Assert.Contains(Rows + "1/Label_UserName: Jun", screen);   // equal scores: lower uid first
            Assert.Contains(Rows + "2/Label_UserName: Kai", screen);
            Assert.Contains("RankHome_Absolute/lblTopRank: 1", screen);
            // The top bar shows rank 1 and 800, the same values as Mina's row.
            Assert.Contains("RankHome_Absolute/lblTopValue_0: 800", screen);
        }

        [Fact]
        public void NearbyPlayersAreOrderedByDistanceAndAnAddedFriendTurnsTheRowButton()
        {
            EnterRank();
            ReplyList("friend_nearby_other_gender", User(2002, "Far", 0, "38.5"), User(2003, "Near", 0, "37.6"));
            Reply("friend_add", "{\"result\":0,\"friend_list\":\"2003\"}");

            Run("RankSubMenuTap Click_ClubTap_NearUser");   // a boy's nearby tab lists the girls

            string screen = Run("dump");
            Assert.Equal("friend_nearby_other_gender", Commands.Last());
            // From 37.5, one degree of latitude is about 111.2 km. Near at 37.6 is therefore 11.1
            // km away and Far at 38.5 is 111.2 km away, so Near comes first although it was listed
            // second.
            Assert.Contains(Rows + "0/T3_Label_UserInfo: 25  Aries 11.1Km", screen);   // Near
            Assert.Contains(Rows + "1/T3_Label_UserInfo: 25  Aries 111.2Km", screen);
            Assert.Equal("shop_sub_on", Find<RankSubMenuTap>("RankSubMenuTap").UIButton_TapButton[1].normalSprite);

            Run(Rows + "0 Button_AddFriend");
            Assert.Equal("Add Near as a friend?", Popup);
            Run("PopupManager ClickOK");
            Assert.Equal(2003, (long)Body("friend_add")["friend_uid"]);
            // The friend_add reply lists 2003, and the row then shows its delete button.
            Assert.True(Find<RankCellList>(Rows + "0").T3_Button_FriendDelete.activeSelf);
        }

        [Fact]
        public void NearbyDotCoordinatesAreReadTheSameOnADeviceWithADecimalComma()
        {
            CultureInfo device = CultureInfo.CurrentCulture;
            // In this culture the dot is the group separator, so a culture-based parse would read
            // "37.6" as 376. The expected 11,1 and 111,2 come out only if the coordinates are read
            // culture-independently and then shown in the current culture.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                EnterRank();
                ReplyList("friend_nearby_other_gender", User(2002, "Far", 0, "38.5"), User(2003, "Near", 0, "37.6"));
                Run("RankSubMenuTap Click_ClubTap_NearUser");

                string screen = Run("dump");
                Assert.Contains(Rows + "0/T3_Label_UserInfo: 25  Aries 11,1Km", screen);
                Assert.Contains(Rows + "1/T3_Label_UserInfo: 25  Aries 111,2Km", screen);
            }
            finally
            {
                // Restored in finally because CurrentCulture belongs to the thread and would
                // otherwise carry into later tests.
                CultureInfo.CurrentCulture = device;
            }
        }

        [Fact]
        public void ARankingIsAskedOnceInFiveMinutesButCashEveryTime()
        {
            EnterRank();
            Reply("all_game_score_ranking", JsonConvert.SerializeObject(new { result = 0, UserListData = new[] { User(2002, "Jun", 900) },
                myRankDataInfo = new[] { JsonConvert.SerializeObject(new { rank = 42, mygamescore = 777, game_exp = 350 }) } }));
            ReplyList("cash_ranking");

            Run("RankSubMenuTap Click_ClubTap_TotalRank");
            string screen = Run("dump");
            Assert.Contains("RankHome_Absolute/lblTopRank: 42", screen);
            Assert.Contains("RankHome_Absolute/lblTopValue_0: 777", screen);

            Run("RankSubMenuTap Click_ClubTap_FriendRank");
            // friend_ranking was answered once in EnterRank. Returning to the friend tab shows Kai
            // again without a second request, while each of the two cash tab changes sends its own
            // request.
            Assert.Contains(Rows + "2/Label_UserName: Kai", Run("dump"));   // from the cache
            Run("RankHome_Absolute TabChange_CASH");
            Run("RankHome_Absolute TabChange_CASH");

            Assert.Single(Commands, c => c == "friend_ranking");
            Assert.Equal(2, Commands.Count(c => c == "cash_ranking"));
        }
    }
}
