/*
 * Drives the music list page through the shared test harness. OpenList signs in, clears the
 * selected song, the club and the cached top-1 players, can swap in a hand-built catalogue, and
 * loads the MUSICLIST page. The tests then sort, click rows and read the rows back by their
 * scroll-view names. Server replies are queued with Reply before the command that sends the
 * request, and Body reads back what was sent. GAME_DATA and PLAY_DATA are static and shared by the
 * list, the buy popup and the start and result flow, so each test resets what it depends on
 * through OpenList.
 */
using System.Collections.Generic;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The music list, buying songs and playing them.
    public class MusicTests : GameTest
    {
        /// <summary>
        /// Canned music_top1 reply with one ranked player. Each UserListData entry is itself a JSON
        /// string escaped inside the outer JSON, so entries are parsed twice.
        /// </summary>
        const string Top1 = "{\"result\":0,\"result_cnt\":1,\"UserListData\":[\"{\\\"nickname\\\":\\\"Top\\\",\\\"gamescore\\\":999}\"]}";

        // Signs in and opens the music list; songs given replace the catalogue (the list re-reads it on a sort).
        static void OpenList(params MUSIC_OBJECT[] songs)
        {
            SignIn();
            // Song index 0 means no song is selected, which the selection tests start from.
            PLAY_DATA.song_idx = 0;
            // With club 0, no catalogue song counts as a club song until a test sets a club.
            GAME_DATA.club_id = 0;
            // The static top-1 cache would otherwise keep entries left by an earlier test.
            GAME_DATA.dicMusicTop1List.Clear();
            // With no songs given, the catalogue loaded at sign-in stays in place; the buying and
            // rank tests rely on its rows.
            if (songs.Length > 0)
            {
                // Add throws on a repeated Index, so each song given needs its own index.
                GAME_DATA.dicMusicList = new Dictionary<int, MUSIC_OBJECT>();
                foreach (MUSIC_OBJECT song in songs)
                    GAME_DATA.dicMusicList.Add(song.Index, song);
            }
            // The page is loaded after the swap so its rows are built from the songs given.
            Run("MainUIManager LoadPage MUSICLIST");
        }

        /// <summary>
        /// Date is a yyyymmdd number and level goes into Normal. In the Free sort only songs with
        /// cost 0 stay, and club 0 marks a song that belongs to no club.
        /// </summary>
        static MUSIC_OBJECT Song(int index, int date, int level, int cost, long club = 0)
        {
            return new MUSIC_OBJECT { Index = index, Title = "S" + index, Date = date, Normal = level, Cost = cost, Clubid = club };
        }

        // Opens the sort menu, lets its tween finish, picks the mode and lets the menu close.
        static void Sort(string mode)
        {
            // The first call opens the sort menu and the second picks the mode. Each wait lets the
            // menu's tween finish, because a tap made during the tween is ignored.
            Run("MusicList SetSorting " + mode);
            Run("wait 0.2");
            Run("MusicList SetSorting " + mode);
            Run("wait 0.2");
        }

        static string Rows()
        {
            List<string> titles = new List<string>();
            // Walks the children named 0, 1, 2 and so on until one is missing, so the rows must be
            // numbered without gaps.
            for (int i = 0; GameObject.Find("objScrollView/" + i) != null; i++)
                titles.Add(Find<UILabel>("objScrollView/" + i + "/lblTitle").text);
            // Produces a string such as "S2,S3,S1", in the order the rows are shown.
            return string.Join(",", titles);
        }

        static Transform Row(int i)
        {
            return GameObject.Find("objScrollView/" + i).transform;
        }

        [Fact]
        public void SortingByLevelThenFreeAndSelectingShowsTheTopPlayer()
        {
            OpenList(Song(1, 20140101, 3, 0), Song(2, 20140201, 9, 30), Song(3, 20140301, 3, 0));
            Sort("Level");
            // Level sorts highest first. S2 (level 9) leads, and the two level-3 songs follow
            // newest first: S3 (March) before S1 (January).
            Assert.Equal("S2,S3,S1", Rows());
            Sort("Free");
            // Free drops S2, which costs 30, and keeps the order of the level sort.
            Assert.Equal("S3,S1", Rows());
            Assert.Equal("sort5_freemusic", Find<UISprite>("objCurType").spriteName);

            // Queued before the click, because the click sends music_top1 at once.
            Reply("music_top1", Top1);
            Run("MusicList ClickMusicObject MusicList/objScrollView/1");
            // The click stores the song's index, not its row: row 1 of "S3,S1" is S1, so the value
            // is 1.
            Assert.Equal(1, PLAY_DATA.song_idx);
            Assert.Equal(1f, Row(1).GetComponent<MusicListObjectScript>().sprSelect.alpha);
            Assert.Equal("Top", Find<UILabel>("MUSICLIST/lblNickname").text);
            Assert.Equal(1, Body("music_top1").Value<int>("song_idx"));
        }

        [Fact]
        public void NewPutsTheClubSongsFirstAndTapsDuringTheTweenAreIgnored()
        {
            OpenList(Song(1, 20140101, 5, 0), Song(2, 20140201, 1, 0, 7), Song(3, 20140301, 3, 0), Song(4, 20140401, 2, 0, 7));
            GAME_DATA.club_id = 7;
            // The menu opens, Level is picked and the menu starts closing. The New tap that
            // follows lands during the tween and is dropped.
            Run("MusicList SetSorting New");
            Run("wait 0.2");
            Run("MusicList SetSorting Level");
            Run("MusicList SetSorting New");   // the menu is still closing
            Run("wait 0.2");
            // This is level order: S1 (5), S3 (3), S4 (2), S2 (1).
            Assert.Equal("S1,S3,S4,S2", Rows());
            Assert.Equal("sort4_level", Find<UIButton>("objCurType").normalSprite);
            Assert.Null(GameObject.Find("objDropMenu"));

            // By date the order would be S4,S3,S2,S1. Moving S4 and then S2 to the front gives
            // S2,S4,S3,S1.
            Sort("New");
            // Each club song is moved to the front in turn, so they end in reverse date order.
            Assert.Equal("S2,S4,S3,S1", Rows());
        }

        [Fact]
        public void SelectionIsRestoredOnReturnAndDroppedByAResort()
        {
            OpenList(Song(1, 20140101, 3, 0), Song(2, 20140201, 9, 0));
            // A top-1 reply with result_cnt 0 shows objNobody instead of a player.
            Reply("music_top1", "{\"result\":0,\"result_cnt\":0}");
            Reply("music_top_ranker", "{\"result\":0,\"result_cnt\":2,\"UserListData\":[\"{\\\"nickname\\\":\\\"R1\\\",\\\"gamescore\\\":50}\",\"{\\\"nickname\\\":\\\"R2\\\",\\\"gamescore\\\":40}\"]}");
            Run("MusicList ClickMusicObject MusicList/objScrollView/1");
            Assert.True(GameObject.Find("MUSICLIST/objNobody").activeSelf);
            // The ranker labels count from 0, so the second ranker's name goes to lblNickname_1.
            Assert.Equal("R2", Find<UILabel>("MUSICLIST/lblNickname_1").text);

            // Going to HOME and back rebuilds the rows, and the selection is restored from
            // PLAY_DATA.song_idx.
            Run("MainUIManager LoadPage HOME");
            Run("MainUIManager LoadPage MUSICLIST");
            Assert.Equal(1f, Row(1).GetComponent<MusicListObjectScript>().sprSelect.alpha);
            Assert.Equal(0f, Row(0).GetComponent<MusicListObjectScript>().sprSelect.alpha);

            // A re-sort clears PLAY_DATA.song_idx to 0 and unmarks every row.
            Sort("Level");
            Assert.Equal(0, PLAY_DATA.song_idx);
            Assert.Equal(0f, Row(0).GetComponent<MusicListObjectScript>().sprSelect.alpha);
            Assert.Equal(0f, Row(1).GetComponent<MusicListObjectScript>().sprSelect.alpha);
        }

        [Fact]
        public void BuyingASongUnlocksItsRowAndAResultShowsTheLevel()
        {
            OpenList();
            Transform row = Row(1);   // song 3, cost 30
            Assert.True(row.Find("objLock").gameObject.activeSelf);
            // Both replies are queued before the buy. The song_buy reply sets the diamonds, and
            // the buy list that follows supplies buyID 11 for song 3.
            Reply("song_buy", "{\"result\":0,\"diamond\":70}");
            Reply("buy_song_list", "{\"result\":0,\"BuySongListData\":[\"{\\\"song_idx\\\":3,\\\"song_buyid\\\":11}\"]}");
            Run("show SongBuyPopup");
            Run("SongBuyPopup BuySong 3");
            Assert.False(row.Find("objLock").gameObject.activeSelf);
            Assert.Equal(70, GAME_DATA.diamond);
            Assert.Equal("70", Find<UILabel>("StatusBar/lblDiamond").text);
            Assert.Equal(11, GAME_DATA.dicMusicList[3].buyID);
            Assert.Null(GameObject.Find("SongBuyPopup"));

            Run("MusicList ClickMusicObject MusicList/objScrollView/1");
            // The start reply carries the enter key, the diamonds and the card data; card 77
            // becomes the main card.
            Reply("game_start", "{\"result\":0,\"enter_key\":\"K9\",\"diamond\":60,\"CardData\":\"{\\\"card_idx\\\":77,\\\"card_id\\\":5}\",\"CardDataExp\":12}");
            Run("NetworkManager GetGameStart");
            Assert.Equal(3, Body("game_start").Value<int>("song_idx"));
            Assert.Equal("K9", PLAY_DATA.enter_key);
            Assert.True(Find<CsLoadingMusicData>("Main Camera").isPlayReady);
            Assert.Equal(1, GAME_DATA.dicSpiritCardlist[77].main_card);

            // The result request sends back the enter key from the start. Exp 700 shows as level
            // 4, and point 9 reaches the status bar.
            Reply("game_result", "{\"result\":0,\"get_exp\":300,\"exp\":700,\"point\":9,\"diamond\":60}");
            Run("NetworkManager GetGameResult");
            Assert.Equal("K9", Body("game_result").Value<string>("enter_key"));
            Assert.Equal("4", Find<UILabel>("Result/lblLevel").text);
            Assert.Equal("700", Find<UILabel>("Result/lblExp").text);
            Assert.Equal("9", Find<UILabel>("StatusBar/lblPoint").text);
        }

        [Fact]
        public void StartAndResultErrorsReachTheLoader()
        {
            OpenList();
            Run("MainUIManager LoadPage HOME");
            // The error for start is shown as "ERROR 1 [code]", and the page goes back to
            // MUSICLIST even though HOME was loaded.
            Reply("game_start", "{\"result\":4001}");
            Run("NetworkManager GetGameStart");
            Assert.Equal("ERROR 1 [4001]", Popup);
            Assert.Equal(MainUIManager.PageID.MUSICLIST, MainUIManager.instance.GetCurPageID());
            Run("PopupManager ClickOK");

            // The result error uses "ERROR 2 [code]", and no Result page is created.
            Reply("game_result", "{\"result\":4002}");
            Run("NetworkManager GetGameResult");
            Assert.Equal("ERROR 2 [4002]", Popup);
            Assert.Null(GameObject.Find("Result"));
        }

        [Fact]
        public void PlayRanksAndBoughtSongsShowOnTheRows()
        {
            OpenList();
            // In the default catalogue row 0 is song 4. Its rank, its score and its purchase come
            // from these two replies.
            Reply("my_play_rank", "{\"result\":0,\"RankListData\":[\"{\\\"song_idx\\\":4,\\\"song_rank\\\":2,\\\"song_score\\\":880}\"]}");
            Reply("buy_song_list", "{\"result\":0,\"BuySongListData\":[\"{\\\"song_idx\\\":4,\\\"song_buyid\\\":5}\"]}");
            Run("NetworkManager GetMyPlayRank");
            Run("NetworkManager GetBuySongList");
            Assert.Equal(880, GAME_DATA.dicMusicList[4].myScore);
            // The rows only show the new rank and the unlocked state once the page is rebuilt.
            Run("MainUIManager LoadPage HOME");
            Run("MainUIManager LoadPage MUSICLIST");
            Assert.Equal("2", Find<UILabel>("objScrollView/0/lblRank").text);
            Assert.False(Row(0).Find("objLock").gameObject.activeSelf);
        }
    }
}
