/*
 * Checks the singer vote popup: the singer list with its vote counts, a free vote, a paid vote
 * behind a confirmation, and the messages shown outside the vote period or on a vote error.
 * OpenVote signs in with 50 diamonds and asks for the singer list, which loads singer 4 with 12
 * votes. vote_list replies are built from the Votes template so that each one can carry its own
 * count.
 */
using Raldavik;
using Xunit;

namespace Game.Tests
{
    // Singer vote.
    public class VoteTests : GameTest
    {
        /// <summary>
        /// VOTES is a placeholder that is replaced with a count, so each reply can set singer 4's
        /// votes.
        /// </summary>
        const string Votes = "{\"result\":0,\"VotePeriod\":1,\"arrSingerVoteData\":[\"{\\\"singer_idx\\\":4,\\\"vote_count\\\":VOTES}\"]}";

        // Signs in and opens the vote menu with singer 4 at 12 votes.
        static void OpenVote()
        {
            SignIn();
            GAME_DATA.diamond = 50;
            Reply("vote_singer_list", "{\"result\":0,\"VotePeriod\":1,\"singerInfoData\":[\"{\\\"singer_idx\\\":4,\\\"singer_name\\\":\\\"Wu Mei\\\"}\"]}");
            Reply("vote_list", Votes.Replace("VOTES", "12"));
            Run("NetworkManager GetVoteSingerList");
        }

        static string Label(string name)
        {
            return Find<UILabel>("PopupMenu/SINGER_VOTE/" + name).text;
        }

        [Fact]
        public void AFreeVoteIsSentForThePickedSingerAndItsReplySetsDiamonds()
        {
            OpenVote();
            Assert.Equal("Wu Mei", Label("lblSinger_0"));
            Assert.Equal("12", Label("lblVote_0"));

            // With getVoteChkCnt 0 the vote is sent at once. With 2, as in the next test, a
            // confirmation popup comes first.
            Reply("vote_already_check", "{\"result\":0,\"getVoteChkCnt\":0,\"VotePeriod\":1}");
            Reply("vote_insert", "{\"result\":0,\"getVoteChkCnt\":1,\"diamond\":33}");
            // The refreshed vote_list answers 13, so the label shows the count after the vote.
            Reply("vote_list", Votes.Replace("VOTES", "13"));
            Run("PopupMenu/SINGER_VOTE ClickSinger 4");
            Assert.Equal(4, Body("vote_insert").Value<int>("singer_idx"));
            Assert.Equal(33, GAME_DATA.diamond);
            Assert.Equal("33", Find<UILabel>("StatusBar/lblDiamond").text);
            Assert.Equal(GAME_DATA.dicIngameMessage[42], Popup);
            Assert.Equal("13", Label("lblVote_0"));
        }

        [Fact]
        public void WithVotesCastThePaidVoteAsksFirst()
        {
            OpenVote();
            Reply("vote_already_check", "{\"result\":0,\"getVoteChkCnt\":2,\"VotePeriod\":1}");
            Run("PopupMenu/SINGER_VOTE ClickSinger 4");
            Assert.Equal(GAME_DATA.dicIngameMessage[43], Popup);
            // Cancel sends nothing. Only OK on the second click sends vote_insert.
            Run("PopupManager ClickCancel");
            Assert.DoesNotContain("vote_insert", Commands);

            Run("PopupMenu/SINGER_VOTE ClickSinger 4");
            Run("PopupManager ClickOK");
            Assert.Equal(4, Body("vote_insert").Value<int>("singer_idx"));
        }

        [Fact]
        public void OutsideThePeriodAndOnAVoteErrorTheMessageShows()
        {
            SignIn();
            Reply("vote_list", "{\"result\":0,\"VotePeriod\":0}");
            Run("NetworkManager GetVoteList");
            Assert.Equal(GAME_DATA.dicIngameMessage[44], Popup);
            // Outside the period the message shows and the vote popup is not opened.
            Assert.Null(UnityEngine.GameObject.Find("PopupMenu/SINGER_VOTE"));
            Run("PopupManager ClickOK");

            Reply("vote_insert", "{\"result\":9100}");
            Run("NetworkManager GetVoteInsert 4");
            Assert.Equal("投票次数已用完。", Popup);   // network message 9100, without its code
        }
    }
}
