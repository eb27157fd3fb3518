/*
 * Tests a club's home screen. ClubHomeReply queues a club_home answer for club 77 "Stars" with
 * intro "hello", 12 members, 1000 medals, club rank 5, own rank 3 and one member, the master
 * "Boss". The caller picks the player's club id, the master uid and the gm club type. Home finds
 * the ClubHome screen, and Number reads its i-th ClubMainNumber label. The numbers count up over
 * frames, so most tests wait after entering before reading them. OpenOwnClub is the start for the
 * master's tests: the medal, introduction edit and donation flows.
 */
using System.Linq;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    public class ClubHomeTests : GameTest
    {
        // Club 77's home; the master and the player's club are given.
        static void ClubHomeReply(long userClub, long master, int gmType = 0)
        {
            // userClub equal to 77 means the player's own club and 0 means none. Each UserListData
            // entry is itself a JSON string, hence the doubly escaped quotes.
            Reply("club_home", "{\"result\":0,\"user_club_id\":" + userClub + ",\"club_id\":77,\"gm_club_type\":" + gmType
                + ",\"clubname\":\"Stars\",\"introduction\":\"hello\",\"member_count\":12,\"medal\":1000,\"club_rank\":5,\"myclub_rank\":3"
                + ",\"master_user_uid\":" + master + ",\"UserListData\":[\"{\\\"user_uid\\\":" + master + ",\\\"nickname\\\":\\\"Boss\\\",\\\"gender\\\":1}\"]}");
        }

        static ClubHome Home
        {
            get { return Find<ClubHome>("ClubHome"); }
        }

        static string Number(int i)
        {
            return Home.ClubMainNumber[i].text;
        }

        // Signs in with the given medals and opens the player's own club 77, of which the player is master.
        static void OpenOwnClub(int medal)
        {
            // The comma-led fragment adds a medal field, so the player starts with the given
            // number of medals.
            SignIn(",\"medal\":" + medal);
            ClubHomeReply(77, 1001);
            Run("SideMenu EnterClub 77");
            // Two seconds gives the count-up time to settle on the final numbers.
            Run("wait 2");
        }

        [Fact]
        public void EnteringAClubShowsItsHomeWithTheFinalNumbers()
        {
            OpenOwnClub(10);

            Assert.Equal(SceneManager.SceneID.CLUB, SceneManager.instance.GetCurSceneID());
            Assert.Equal(77, Body("club_home")["club_id"]);
            Assert.Equal(77, FLAG.club_home_id);
            Assert.False(FLAG.club_now_view_official);
            string screen = Run("dump");
            Assert.Contains("ClubMainNumber_0: Stars", screen);
            Assert.Contains("ClubMainNumber_1: hello", screen);
            Assert.Contains("ClubMainNumber_2: 12 名", screen);
            // Labels 3, 4 and 5 show club rank, medals and own rank: 5, 1000 and 3 from the reply.
            Assert.Equal(new[] { "5", "1000", "3" }, new[] { Number(3), Number(4), Number(5) });
            // The master's name carries a colour tag in brackets before the text.
            Assert.Contains("BottomDisplayLab_0: [25a5ff]Boss", screen);
            Assert.DoesNotContain("BottomDisplayLab_1", screen);    // the empty slots hide their labels
            // As master of the club the player sees the master menu and the donate button, but no
            // join button.
            Assert.True(Home.ClubMasterMenu.activeSelf);
            Assert.True(Home.Button_ClubMedalDonate.activeSelf);
            Assert.False(Home.Button_ClubJoin.activeSelf);
        }

        [Fact]
        public void NumbersCountUpOverSixtyThreeFrames()
        {
            SignIn();
            ClubHomeReply(77, 1001);
            Run("SideMenu EnterClub 77");

            // A few frames in, the medals are part way; the count ends on the exact value.
            int shown = int.Parse(Number(4));
            Assert.InRange(shown, 1, 999);
            // Waiting 1.1 seconds is enough here for the medal count to stop on 1000.
            Run("wait 1.1");
            Assert.Equal("1000", Number(4));
        }

        [Fact]
        public void AnotherOfficialClubHidesTheMasterMenuAndDonationAndOffersJoin()
        {
            SignIn();
            // A clubless player (club 0) views club 77, which has gm type 1 and master uid 2,
            // opened directly through GetClubHome rather than through the side menu.
            ClubHomeReply(0, 2, 1);
            Run("NetworkManager GetClubHome 77");
            Run("wait 2");

            Assert.True(FLAG.club_now_view_official);
            // Viewing someone else's club leaves the player's own club id at 0.
            Assert.Equal(0, GAME_DATA.club_id);
            Assert.False(Home.ClubMasterMenu.activeSelf);
            Assert.False(Home.Button_ClubMedalDonate.activeSelf);
            Assert.True(Home.Button_ClubJoin.activeSelf);
            Assert.False(Home.ClubMemberLimit.activeSelf);
            // The rank in club is kept only for one's own club.
            Assert.Equal("0", Number(5));
        }

        [Fact]
        public void EditedIntroductionIsSentAndShownFiltered()
        {
            OpenOwnClub(10);

            // A non-zero result refuses the first edit.
            Reply("club_introduction_edit", "{\"result\":7777}");
            Run("ClubHome Button_ClubIntroEdit");
            Run("CLUB_INTRO/UIInput_IntroEdit set_value no shit here");
            Run("CLUB_INTRO Button_ClubIntroEdit_OK");
            // A refused edit gives the text back, and OK sends it again.
            Assert.Equal("no shit here", Find<UIInput>("CLUB_INTRO/UIInput_IntroEdit").value);
            Run("PopupManager ClickOK");
            Reply("club_introduction_edit", "{\"result\":0}");
            Run("CLUB_INTRO Button_ClubIntroEdit_OK");

            // Each OK press sends its own request: one refused, one accepted.
            Assert.Equal(2, Commands.Count(c => c == "club_introduction_edit"));

            // The server gets the raw text, while the label and the stored club detail both hold
            // the filtered version with the word starred out.
            Assert.Equal("no shit here", (string)Body("club_introduction_edit")["introduction"]);
            Assert.Equal("no **** here", Number(1));
            Assert.Equal("no **** here", GAME_DATA.dicClubDetailList[77].introduction);
            Assert.Equal(GAME_DATA.dicIngameMessage[52], Popup);
            // After the success message the intro edit popup menu is closed.
            Assert.False(PopupMenuScript.instance.IsOpen);
        }

        [Fact]
        public void DonatingThreeMedalsRaisesTheClubMedalsByThree()
        {
            OpenOwnClub(10);
            // The reply's medal 7 is the player's remaining count: 10 minus the 3 donated.
            Reply("club_medal_send", "{\"result\":0,\"medal\":7}");

            Run("show ClubPop_MedalDonate");
            // Three presses of plus make a donation of 3, which confirm sends as medal 3.
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonateConfirm");
            Run("wait 1.1");

            Assert.Equal(3, Body("club_medal_send")["medal"]);
            // Club medals rise from 1000 to 1003, and the player's medals take the 7 from the
            // reply.
            Assert.Equal(1003, GAME_DATA.dicClubDetailList[77].medal);
            Assert.Equal("1003", Number(4));
            Assert.Equal(7, GAME_DATA.medal);
            Assert.Equal(GAME_DATA.dicIngameMessage[54], Popup);
        }

        [Fact]
        public void DonationAboveThePlayersMedalsIsRefused()
        {
            // With only 2 medals, the donation of 3 is refused on the client with message 67. No
            // club_medal_send is sent and the club still shows 1000.
            OpenOwnClub(2);

            Run("show ClubPop_MedalDonate");
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonatePlus");
            Run("ClubPop_MedalDonate MedalDonateConfirm");

            Assert.Equal(GAME_DATA.dicIngameMessage[67], Popup);
            Assert.DoesNotContain("club_medal_send", Commands);
            Assert.Equal("1000", Number(4));
        }
    }
}
