/*
 * Checks the club member list: paging through a 50-member roster, what one member row shows, the
 * nickname search and the official-club variant. Each test opens club 77 through OpenClub, writes
 * the member-list reply the game will fetch, then drives the UI by command lines. It then reads
 * back the rows under the scroll view and the bodies of the requests sent. Member and
 * MemberListReply build the replies, while Rows, Row and Kinds read the screen, where a row is
 * found by its child name.
 */
using System;
using System.Linq;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ClubMemberTests : GameTest
    {
        // Member i: uid 5000+i, "M<i>", age 25, Shanghai, blood A, Gemini, 88.2 km east of the player.
        static string Member(int i, int gender = 2, string lat = "37.5", string lon = "128.0")
        {
            return "\"{\\\"user_uid\\\":" + (5000 + i) + ",\\\"nickname\\\":\\\"M" + i + "\\\",\\\"gender\\\":" + gender
                + ",\\\"game_exp\\\":350,\\\"cash_exp\\\":60,\\\"birth\\\":20000101,\\\"areano\\\":2,\\\"constellation\\\":3"
                + ",\\\"blood_type\\\":\\\"A\\\",\\\"latitude\\\":\\\"" + lat + "\\\",\\\"longitude\\\":\\\"" + lon + "\\\"}\"";
        }

        /// <summary>
        /// The totalcount stays 50 whatever n is, so the page contents come from the counts the
        /// tests pass; uids from+5000 to from+n-1+5000 are listed, e.g. from 21 and n 19 give 5021
        /// to 5039.
        /// </summary>
        static void MemberListReply(string command, int from, int n)
        {
            Reply(command, "{\"result\":0,\"totalcount\":50,\"UserListData\":["
                + string.Join(",", Enumerable.Range(from, n).Select(i => Member(i))) + "]}");
        }

        // Signs in at 37.5,127.0 and opens the home of the player's club 77.
        static void OpenClub()
        {
            // The location is set before SignIn so that distances are measured from 37.5,127.0;
            // Member rows sit one degree of longitude east of it.
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            SignIn();
            // The home reply carries no members, so the rows come only from the list replies
            // written later.
            Reply("club_home", "{\"result\":0,\"user_club_id\":77,\"club_id\":77,\"clubname\":\"Stars\",\"master_user_uid\":1001,\"UserListData\":[]}");
            Run("NetworkManager GetClubHome 77");
        }

        static Transform Rows
        {
            get { return GameObject.Find("UserList/objScrollView").transform; }
        }

        static ClubMemberListCell Row(int i)
        {
            // Looks the row up by its child name rather than by its sibling index.
            return Rows.Find(i.ToString()).GetComponent<ClubMemberListCell>();
        }

        // "male", "female" or "page" for the shown rows, each kind once, in the order first shown.
        static string Kinds()
        {
            // Type[2] is tested first, so a paging row counts as page whatever else is active;
            // Distinct keeps first appearances, so "female,page" means members come before the
            // paging row and "page,female" means a paging row leads.
            return string.Join(",", Enumerable.Range(0, Rows.childCount).Select(i =>
                Row(i).Type[2].activeSelf ? "page" : Row(i).Type[1].activeSelf ? "female" : "male").Distinct());
        }

        [Fact]
        public void FiftyMembersPageTwentyThenNineteenThenTheRest()
        {
            OpenClub();
            // Page one: 20 members plus a trailing next-page row make 21 children, with no leading
            // previous-page row.
            MemberListReply("club_member_list", 1, 20);
            Run("SubMenu_ClubTap Click_ClubTap_Member");

            Assert.Equal(1, Body("club_member_list")["page"]);
            Assert.Equal(21, Rows.childCount);
            Assert.Equal("female,page", Kinds());

            // Page two holds 19 members between a previous-page row at 0 and a next-page row at
            // 20, again 21 children; the next click goes to the CML child of row 20.
            MemberListReply("club_member_list", 21, 19);
            Run("UserList/objScrollView/20/CML MemberListNextClick");

            Assert.Equal(2, Body("club_member_list")["page"]);
            Assert.Equal(21, Rows.childCount);
            Assert.Equal("page,female", Kinds());
            Assert.True(Row(0).Type[2].activeSelf);
            Assert.False(Row(0).boxCollider.enabled);
            Assert.Equal("UserIndex:5021", Row(1).label.text);
            Assert.Equal("UserIndex:5039", Row(19).label.text);
            Assert.True(Row(20).Type[2].activeSelf);

            // Page three lists uids 5040 to 5050, so 20 + 19 + 11 = 50 matches totalcount; a
            // leading page row plus 11 members gives 12 children and no next-page row.
            MemberListReply("club_member_list", 40, 11);
            Run("UserList/objScrollView/20/CML MemberListNextClick");

            Assert.Equal(3, Body("club_member_list")["page"]);
            Assert.Equal(12, Rows.childCount);
            Assert.Equal("page,female", Kinds());
            Assert.True(Row(11).Type[1].activeSelf);

            // No new reply is written, so the stored one is served again; what is checked is the
            // requested page number, going back from 3 to 2.
            Run("UserList/objScrollView/0/CML MemberListPrevClick");
            Assert.Equal(2, Body("club_member_list")["page"]);
        }

        [Fact]
        public void MemberRowShowsTheCellsRulesAndOpensTheProfile()
        {
            OpenClub();
            // Member 2 sits at -37.5,-53.0, the point opposite the player on the globe, about
            // 20015 km away.
            Reply("club_member_list", "{\"result\":0,\"totalcount\":2,\"UserListData\":["
                + Member(1, 1) + "," + Member(2, 2, "-37.5", "-53.0") + "]}");
            Run("Club LoadPage MEMBER");
            // false selects the ordinary member list; the official-club test passes true.
            Run("UserList FirstCall false");

            Assert.Equal(2, Rows.childCount);
            Assert.Equal("male,female", Kinds());
            Assert.Equal("[25a5ff]M1", Row(0).Label_UserName.text);
            Assert.Equal("UserCoverBig", Row(0).Sprite_SexCover.spriteName);
            // Level 3 comes from game_exp 350 and VIP2 from cash_exp 60, the same values in every
            // Member.
            Assert.Equal("3", Row(0).Label_UserLevel.text);
            Assert.Equal("VIP2", Row(0).vip.lblVip.text);
            // 88.2 km is one degree of longitude at latitude 37.5: about 111.19 km times cos 37.5°
            // (0.793).
            Assert.Equal("[000000]25 Shanghai\nA Gemini [01980c]88.2Km[-]", Row(0).Label_UserInfo.text);
            // The far side of the earth is capped at 9999 km and shown whole.
            Assert.Equal("[ff3480]M2", Row(1).Label_UserName.text);
            Assert.EndsWith("[01980c]9999Km[-]", Row(1).Label_UserInfo.text);

            Reply("profile_info", "{\"result\":0}");
            // Tapping row 1, the second member, asks for uid 5002's profile and keeps that uid as
            // the open profile.
            Run("UserList/objScrollView/1/CML MemberListButtonClick");
            Assert.Equal(5002, Body("profile_info")["player_uid"]);
            Assert.Equal(5002, ClubUIManager.instance.profileUID);
        }

        [Fact]
        public void SearchShowsTheOneMemberFound()
        {
            OpenClub();
            MemberListReply("club_member_list", 1, 20);
            Reply("club_member_search", "{\"result\":0,\"UserListData\":[" + Member(7) + "]}");
            Run("SubMenu_ClubTap Click_ClubTap_Member");

            // The nickname is sent as typed, and the reply's single member replaces the page with
            // no paging rows, leaving one child.
            Run("NetworkManager GetClubMemberSearch M7");

            Assert.Equal("M7", (string)Body("club_member_search")["nickname"]);
            Assert.Equal(1, Rows.childCount);
            Assert.Equal("UserIndex:5007", Row(0).label.text);
        }

        [Fact]
        public void OfficialClubAsksForTheOfficialMemberList()
        {
            OpenClub();
            // Only the official list's reply is written, and the ordinary command must not be sent
            // at all.
            MemberListReply("club_gm_club_member_list", 1, 20);
            Run("Club LoadPage MEMBER");

            // true selects club_gm_club_member_list, which pages like the ordinary list: 20
            // members plus a next-page row.
            Run("UserList FirstCall true");

            Assert.DoesNotContain("club_member_list", Commands);
            Assert.Equal(1, Body("club_gm_club_member_list")["page"]);
            Assert.Equal(21, Rows.childCount);
        }
    }
}
