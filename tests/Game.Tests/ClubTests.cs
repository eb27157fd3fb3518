/*
 * Checks the club screens for a player without a club: creating a club after a name check, a taken
 * name, the club lists and search on the join page, joining and leaving. OpenClubList clears the
 * club state, writes the two list replies and signs in, so the CLUB scene opens on the join page.
 * Each test then adds the replies for the steps it drives and checks the requests sent, GAME_DATA
 * and the shown page.
 */
using Raldavik;
using Xunit;

namespace Game.Tests
{
    public class ClubTests : GameTest
    {
        // Signs in without a club and opens the CLUB scene, which lands on the club list.
        static void OpenClubList()
        {
            // A home id of 0 and empty club caches make the scene start as for a player without a
            // club, so it shows the join page.
            FLAG.club_home_id = 0;
            GAME_DATA.dicClubDetailList.Clear();
            GAME_DATA.listClubDetailRef.Clear();
            // Club 6 has no member_count or medal, and the join page shows both as 0, as the dump
            // check expects.
            Reply("club_list", "{\"result\":0,\"totalcount\":2,\"ClubListData\":["
                + "\"{\\\"club_id\\\":5,\\\"clubname\\\":\\\"Five\\\",\\\"club_join_type\\\":1,\\\"member_count\\\":3,\\\"medal\\\":40}\","
                + "\"{\\\"club_id\\\":6,\\\"clubname\\\":\\\"Six\\\",\\\"club_join_type\\\":0}\"]}");
            Reply("club_gm_club_list", "{\"result\":0,\"ClubListData\":[\"{\\\"club_id\\\":9,\\\"clubname\\\":\\\"Official\\\"}\"]}");
            SignIn();
            Run("SceneManager LoadScene CLUB");
        }

        static void ClubHomeReply(long club, string name)
        {
            // The signed-in user 1001 is named as master and is the only member listed.
            Reply("club_home", "{\"result\":0,\"user_club_id\":" + club + ",\"club_id\":" + club + ",\"clubname\":\"" + name
                + "\",\"master_user_uid\":1001,\"UserListData\":[\"{\\\"user_uid\\\":1001,\\\"nickname\\\":\\\"Mina\\\"}\"]}");
        }

        [Fact]
        public void NameCheckThenCreateMakesTheNewClubThePlayers()
        {
            OpenClubList();
            Reply("club_name_check", "{\"result\":0}");
            Reply("club_create", "{\"result\":0,\"club_id\":88}");
            ClubHomeReply(88, "Nova");

            Run("Club LoadPage CREATE");
            Run("ClubCreat/UIInput_ClubName set_value Nova");
            Run("ClubCreat/UIInput_ClubIntro set_value we sing");
            // The check has to pass, showing objNameOK, before ClickCreate sends club_create.
            Run("ClubCreat ClickNameCheck");
            Assert.True(Find<CreatController>("ClubCreat").objNameOK.activeSelf);
            Run("ClubCreat ClickCreate");

            Assert.Equal("Nova", (string)Body("club_name_check")["clubname"]);
            Assert.Equal("we sing", (string)Body("club_create")["introduction"]);
            // The id from club_create becomes both the player's club and the home to open, and the
            // home is fetched for 88 right away.
            Assert.Equal(88, GAME_DATA.club_id);
            Assert.Equal(88, FLAG.club_home_id);
            Assert.Equal(88, Body("club_home")["club_id"]);
            Assert.Equal(ClubUIManager.PageID.HOME, ClubUIManager.instance.GetCurPageID());
            Assert.Contains("ClubMainNumber_0: Nova", Run("dump"));
        }

        [Fact]
        public void TakenNameShowsItsMessageAndCreatesNothing()
        {
            OpenClubList();
            // The popup shows the text that the message table holds for result 2500.
            Reply("club_name_check", "{\"result\":2500}");

            Run("Club LoadPage CREATE");
            Run("ClubCreat/UIInput_ClubName set_value Taken");
            Run("ClubCreat ClickNameCheck");
            Assert.Equal("该俱乐部名称已被使用。", Popup);  // network_message 2500
            Run("PopupManager ClickOK");
            // After a failed check, Create sends nothing and the OK mark stays hidden.
            Run("ClubCreat ClickCreate");

            Assert.False(Find<CreatController>("ClubCreat").objNameOK.activeSelf);
            Assert.DoesNotContain("club_create", Commands);
        }

        [Fact]
        public void ClubListsAndSearchFillTheJoinPage()
        {
            OpenClubList();
            Reply("club_search", "{\"result\":0,\"club_id\":5,\"clubname\":\"Five\",\"club_join_type\":1,\"member_count\":3,\"medal\":40}");

            Assert.Equal(ClubUIManager.PageID.JOIN, ClubUIManager.instance.GetCurPageID());
            // Both lists keep the reply's order.
            Assert.Equal(new long[] { 5, 6 }, GAME_DATA.listClubList.ConvertAll(c => c.club_id));
            Assert.Equal(9, GAME_DATA.listGmClubList[0].club_id);
            Run("NetworkManager GetClubSearch Five");

            string screen = Run("dump");
            // Carriage returns are dropped so the multi-line label compares the same whatever line
            // ending it uses; each club reads id, name, member count, then medal.
            Assert.Contains("lblClubList: 5 Five 3 名 40\n6 Six 0 名 0", screen.Replace("\r", ""));
            Assert.Contains("lblGmClubList: 9 Official 0 名 0", screen);
            Assert.Contains("lblSearchResult: 5 Five 3 名 40", screen);
        }

        [Fact]
        public void JoiningAClubWhoseJoinTypeIsNotZeroOpensItsHomeAsThePlayers()
        {
            OpenClubList();
            // The join request has to name club 5, and then the home for 5 is fetched.
            ClubHomeReply(5, "Five");

            Run("ClubJoin ClickJoin 5");

            Assert.Equal(5, Body("club_join")["club_id"]);
            Assert.Equal(5, Body("club_home")["club_id"]);
            Assert.Equal(5, GAME_DATA.club_id);
            Assert.Equal(ClubUIManager.PageID.HOME, ClubUIManager.instance.GetCurPageID());
            Assert.True(Find<ClubHome>("ClubHome").Button_ClubMedalDonate.activeSelf);
        }

        [Fact]
        public void LeavingClearsTheClubAndStoresTheRejoinTime()
        {
            OpenClubList();
            // Both a current club and a pending join are set, so the test can see that leaving
            // clears both.
            GAME_DATA.club_id = 5;
            GAME_DATA.joining_club_id = 6;
            // The rejoin time is 86400 s after utc_date and is stored as given.
            Reply("club_withdrawal", "{\"result\":0,\"utc_date\":1765600000,\"club_rejoin_utc\":1765686400}");

            Run("NetworkManager GetClubWithdrawal");

            Assert.Equal(5, Body("club_withdrawal")["club_id"]);
            Assert.Equal(0, GAME_DATA.club_id);
            Assert.Equal(0, GAME_DATA.joining_club_id);
            Assert.Equal(1765686400, GAME_DATA.club_rejoin_utc);
        }
    }
}
