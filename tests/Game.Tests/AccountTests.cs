/*
 * Runs account flows through the game. Each test queues server answers with Reply, acts as the
 * player with Run, then checks what was sent (Commands, Requests, Body), the popup text, stored
 * PlayerPrefs and the page or scene reached. The constructor runs before every test: it sets
 * SYSTEM_CONFIG.guest_login to 0, serves a servercheck file with status 0 and readies a lobby_info
 * answer. The profile tests start from ToNewProfile and reach the page's controls through the Page
 * prefix. The conversion test starts from stored guest prefs, and the withdrawal test starts from
 * SignIn.
 */
using System;
using System.Linq;
using System.Text;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // New profile, guest to Weibo conversion, withdrawal.
    public class AccountTests : GameTest
    {
        /// <summary>
        /// The login answer that lets sign-in finish. Its user_uid 2002 and dbno 3 are the same
        /// values profile_create returns, so the profile test can check that the follow-up
        /// auth_login sends them.
        /// </summary>
        const string LoginOk = "{\"result\":0,\"session_id\":\"s2\",\"user_uid\":2002,\"dbno\":3,\"CardData\":[]}";
        /// <summary>
        /// Prefix of Run targets on the new profile page; "inputNickname set_value Neo" becomes
        /// "LoginManager/NEWPROFILE/inputNickname set_value Neo".
        /// </summary>
        const string Page = "LoginManager/NEWPROFILE/";

        public AccountTests()
        {
            SYSTEM_CONFIG.guest_login = 0;
            ServeFile("patch/servercheck.txt", Encoding.UTF8.GetBytes("{\"status\":0}"));
            Reply("lobby_info", "{\"result\":0,\"nickname\":\"Neo\",\"friend_list\":\"\",\"utc_date\":1765600000}");
        }

        // A signed-in player without a profile: the login answers 2313 and the new profile page opens.
        static void ToNewProfile()
        {
            Reply("auth_login", "{\"result\":2313}");
            StartGame();
            Run("NativeManager SnowFish_LoginRequest P1|{E7FDED80-15C8FD56}|u1001|t1|");
            Assert.Equal(LoginManager.PageID.NEWPROFILE, LoginManager.instance.GetCurPageID());
        }

        [Fact]
        public void NicknameCheckThenProfileCreateLogsInWithTheNewUid()
        {
            ToNewProfile();
            // Both answers are queued before the clicks that send the requests: profile_create
            // first, then the auth_login that completes sign-in with the new uid.
            Reply("profile_create", "{\"result\":0,\"user_uid\":2002,\"dbno\":3}");
            Reply("auth_login", LoginOk);
            Run(Page + "inputNickname set_value Neo");
            // The gender is typed as text "2" and must arrive in the profile_create body as the
            // integer 2.
            Run(Page + "inputGender set_value 2");
            Run(Page + "btnCheckNickname OnClick");
            Assert.True(LoginManager.instance.isNicknameOK);
            Run(Page + "btnCreateProfile OnClick");

            Assert.Equal("Neo", (string)Body("profile_create")["nickname"]);
            Assert.Equal(2, (int)Body("profile_create")["gender"]);
            // SkipWhile drops everything sent before profile_create, so Take(3) pins the exact
            // order after it: profile_create, then log_game_join, then auth_login.
            var after = Commands.SkipWhile(c => c != "profile_create").ToList();
            Assert.Equal(new[] { "profile_create", "log_game_join", "auth_login" }, after.Take(3));
            Assert.Equal(2002, (long)Body("auth_login")["user_uid"]);
            Assert.Equal(3, (int)Body("auth_login")["dbno"]);
            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
        }

        [Fact]
        public void TakenNicknameShowsItsMessageAndBlocksTheCreate()
        {
            ToNewProfile();
            // Result 2319 refuses the nickname check; the popup then shows the taken-name message
            // and isNicknameOK stays false.
            Reply("profile_nickname_check", "{\"result\":2319}");
            Run(Page + "inputNickname set_value Mina");
            Run(Page + "btnCheckNickname OnClick");

            Assert.False(LoginManager.instance.isNicknameOK);
            Assert.Equal("该昵称已被使用。", Popup);
            Run("PopupManager ClickOK");
            // Creating without a passed check shows in-game message 2 and sends no profile_create.
            Run(Page + "btnCreateProfile OnClick");
            Assert.Equal(GAME_DATA.dicIngameMessage[2], Popup);
            Assert.DoesNotContain("profile_create", Commands);
        }

        [Fact]
        public void GuestConvertsToWeiboAndTheGuestIdIsCleared()
        {
            // A stored guest id g42 with guest_type 1 and sns_type 2, plus GAME_SNS_UID w9 in the
            // environment, set up a guest who converts to the account w9.
            PlayerPrefs.SetString("guest_sns_id", "g42");
            PlayerPrefs.SetInt("guest_type", 1);
            PlayerPrefs.SetInt("sns_type", 2);
            Environment.SetEnvironmentVariable("GAME_SNS_UID", "w9");
            Reply("auth_login", LoginOk);
            StartGame();
            Run("NativeManager UMSocialWeiboConvertLogin");

            // log_ commands are filtered out, so the check pins only the order login, convert,
            // login.
            Assert.Equal(new[] { "auth_login", "auth_convert_guestid", "auth_login" }, Commands.Where(c => !c.StartsWith("log_")));
            // The first request is the converting login: convert is 1, sns_id is the new id w9 and
            // guest_sns_id is the old g42.
            var first = Newtonsoft.Json.Linq.JObject.Parse(Requests[0].Body);
            Assert.Equal(1, (int)first["convert"]);
            Assert.Equal("w9", (string)first["sns_id"]);
            Assert.Equal("g42", (string)first["guest_sns_id"]);
            Assert.Equal("w9", (string)Body("auth_convert_guestid")["convert_sns_id"]);
            Assert.Equal("Your account has been linked.", Popup);
            // After the link, the guest id is cleared, sns_id holds w9 and guest_type changes from
            // 1 to 2.
            Assert.Equal("", PlayerPrefs.GetString("guest_sns_id"));
            Assert.Equal("w9", PlayerPrefs.GetString("sns_id"));
            Assert.Equal(2, PlayerPrefs.GetInt("guest_type"));
            // The lobby_info answer readied by the constructor is never asked for in this flow.
            Assert.DoesNotContain("lobby_info", Commands);
        }

        [Fact]
        public void WithdrawalShowsItsPopupAndOkQuits()
        {
            SignIn();
            Run("NetworkManager GetAuthWithdrawal");

            Assert.Contains("auth_withdrawal", Commands);
            Assert.True(PopupManager.instance.IsOpen);
            Run("PopupManager ClickOK");
            // The OK button on the withdrawal popup asks the engine to quit instead of going back
            // to the game.
            Assert.True(Engine.QuitRequested);
        }
    }
}
