/*
 * Covers sign-in from the title screen through the channel SDK, Weibo, UC, an unknown channel and
 * a new guest account. It also covers the server result codes that change the flow and the calls
 * the Android side sends and receives. Ready queues the server check, auth_info, auth_login and
 * lobby_info replies and starts the game. A test then overrides one reply and sends a native
 * command, for which SdkLogin serves as the known-channel case. Outcomes are read from the scene
 * and page ids, PlayerPrefs, the ACCOUNT_DATA fields, and the order and bodies of the commands
 * sent.
 */
using System;
using System.Text;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Sign-in through the channel SDK, Weibo, UC and as a guest, with the checked errors.
    public class SignInTests : GameTest
    {
        /// <summary>
        /// The fields are split by '|': P1, the channel key in braces, the user id u1001 and the
        /// token t1. The token reappears in the sdk_channel_info body.
        /// </summary>
        const string SdkLogin = "NativeManager SnowFish_LoginRequest P1|{E7FDED80-15C8FD56}|u1001|t1|";

        public SignInTests()
        {
            // xUnit runs the constructor before every test, so each test starts with guest_login
            // 0.
            SYSTEM_CONFIG.guest_login = 0;
        }

        // The replies of a sign-in and the title screen, before the sign-in.
        static void Ready()
        {
            ServeFile("patch/servercheck.txt", Encoding.UTF8.GetBytes("{\"status\":0}"));
            Reply("auth_info", "{\"result\":0,\"seq\":1,\"json_key\":\"k\"}");
            Reply("auth_login", "{\"result\":0,\"session_id\":\"s1\",\"user_uid\":1001,\"dbno\":1,\"CardData\":[]}");
            Reply("lobby_info", "{\"result\":0,\"nickname\":\"Mina\",\"exp\":0,\"friend_list\":\"\",\"utc_date\":1765600000}");
            StartGame();
        }

        [Fact]
        public void SdkSignInLandsOnTheHomeScreen()
        {
            // The fragment starts with a comma so it can be appended inside a JSON reply. Its
            // point, diamond and heart values come back in GAME_DATA.
            SignIn(",\"point\":1200,\"diamond\":30,\"heart\":4");

            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
            string screen = Run("dump");
            Assert.Contains("HOME/lblNickname: Mina", screen);
            Assert.Contains("HOME/lblLevel: 3", screen);
            Assert.Equal(1200, GAME_DATA.point);
            Assert.Equal(30, GAME_DATA.diamond);
            Assert.Equal(4, GAME_DATA.heart);
            Assert.Equal(1001, ACCOUNT_DATA.user_uid);
            Assert.Equal("u1001", PlayerPrefs.GetString("sns_id"));
            Assert.Equal(1, PlayerPrefs.GetInt("sns_type"));
            // The channel check sits between auth_info and auth_login, and it carries the SDK
            // token t1 and seq 1.
            Assert.Equal(new[] { "auth_info", "sdk_channel_info", "auth_login" }, Commands.GetRange(0, 3));
            Assert.Contains("log_game_login", Commands);
            Assert.Contains("lobby_info", Commands);
            Assert.Equal("t1", (string)Body("sdk_channel_info")["token"]);
            Assert.Equal(1, (int)Body("sdk_channel_info")["seq"]);
        }

        [Fact]
        public void LoginReply2313OpensTheNewProfilePage()
        {
            Ready();
            Reply("auth_login", "{\"result\":2313}");
            Run(SdkLogin);

            Assert.Equal(SceneManager.SceneID.LOGIN, SceneManager.instance.GetCurSceneID());
            Assert.Equal(LoginManager.PageID.NEWPROFILE, LoginManager.instance.GetCurPageID());
            Assert.False(PopupManager.instance.IsOpen);
            Assert.DoesNotContain("lobby_info", Commands);
        }

        [Fact]
        public void LoginReply3004LogsInAgain()
        {
            Ready();
            string ok = "{\"result\":0,\"session_id\":\"s1\",\"user_uid\":1001,\"dbno\":1,\"CardData\":[]}";
            Reply("auth_login", "{\"result\":3004}");
            // The server answers 3004 once: the next login gets the good reply.
            RaldavikServer.instance.onServerReqError -= NetworkManager.instance.OnServerReqError;
            RaldavikServer.instance.onServerReqError += (cmd, code, emsg) => Reply("auth_login", ok);
            RaldavikServer.instance.onServerReqError += NetworkManager.instance.OnServerReqError;
            Run(SdkLogin);

            Assert.Equal(2, Commands.FindAll(c => c == "auth_login").Count);
            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
        }

        [Fact]
        public void SdkChannelError9200ReturnsToTheLoginScene()
        {
            Ready();
            Reply("sdk_channel_info", "{\"result\":9200}");
            Run(SdkLogin);

            Assert.Equal(SceneManager.SceneID.LOGIN, SceneManager.instance.GetCurSceneID());
            Assert.True(string.IsNullOrEmpty(ACCOUNT_DATA.json_key));
            Assert.DoesNotContain("auth_login", Commands);
        }

        [Fact]
        public void LoginFailedFromTheSdkReturnsToTheTitle()
        {
            Ready();
            // objStart is hidden first, so seeing it active again shows that the failure handler
            // restored it.
            Run("hide TitleManager/objStart");
            Run("NativeManager SnowFish_LoginFailed x");

            Assert.True(GameObject.Find("TitleManager/objStart").activeSelf);
            Assert.Empty(Commands);
        }

        [Fact]
        public void WeiboSignInUsesTheSdkUserId()
        {
            // The Weibo uid comes from GAME_SNS_UID. Without it, as in the next test,
            // authorization fails.
            Environment.SetEnvironmentVariable("GAME_SNS_UID", "w555");
            Ready();
            Run("NativeManager UMSocialWeiboLogin");

            Assert.Equal(2, ACCOUNT_DATA.sns_type);
            Assert.Equal("w555", PlayerPrefs.GetString("sns_id"));
            Assert.Equal("w555", (string)Body("auth_info")["sns_id"]);
            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
        }

        [Fact]
        public void WeiboSignInThatFailsSendsNothing()
        {
            Ready();
            // No GAME_SNS_UID is set in this test, so authorization fails, nothing is sent and the
            // title scene stays.
            Run("NativeManager UMSocialWeiboLogin");

            Assert.Contains("Auth Fail.", Log);
            Assert.Empty(Commands);
            Assert.Equal(SceneManager.SceneID.TITLE, SceneManager.instance.GetCurSceneID());
        }

        [Fact]
        public void UcSignInIsType8WithTheSid()
        {
            Ready();
            Run("NativeManager UC_LoginSuccess uc77");

            Assert.Equal(8, (int)Body("auth_info")["sns_type"]);
            Assert.Equal("uc77", (string)Body("auth_info")["sns_id"]);
            Assert.Equal(8, PlayerPrefs.GetInt("sns_type"));
        }

        [Fact]
        public void UnknownChannelGetsType99AndAFreshRandomId()
        {
            Ready();
            // An unrecognized channel key gives sns_type 99 and a new random sns_id on each
            // request, so the two requests differ.
            Run("NativeManager SnowFish_LoginRequest P1|{NOPE}|u1001|t1|");
            string first = (string)Body("auth_info")["sns_id"];
            Run("NativeManager SnowFish_LoginRequest P1|{NOPE}|u1001|t1|");
            string second = (string)Body("auth_info")["sns_id"];

            Assert.Equal(99, (int)Body("auth_info")["sns_type"]);
            Assert.StartsWith("obrelor", first);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void WithoutAStoredIdTheGameMakesAGuestAccount()
        {
            Ready();
            Reply("auth_get_guest_account", "{\"result\":0,\"guest_sns_id\":\"g42\"}");
            // The user id field is empty, so the guest path runs. auth_get_guest_account comes
            // between auth_info and auth_login, and its guest_sns_id g42 is used to sign in and is
            // saved with guest_type 1.
            Run("NativeManager SnowFish_LoginRequest P1|{E7FDED80-15C8FD56}||t1|");

            Assert.Equal(new[] { "auth_info", "auth_get_guest_account", "auth_login" }, Commands.GetRange(0, 3));
            Assert.Equal("g42", (string)Body("auth_login")["sns_id"]);
            Assert.Equal("g42", PlayerPrefs.GetString("guest_sns_id"));
            Assert.Equal(1, PlayerPrefs.GetInt("guest_type"));
            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
        }

        // The Android side's other calls.
        [Fact]
        public void WeiboUidFromAndroidIsSavedAndAsksForAuthInfo()
        {
            Ready();
            Run("NativeManager WeiboUID_FromAndroid wb88");

            Assert.Equal("auth_info", Commands[0]);
            Assert.Equal("wb88", (string)Body("auth_info")["sns_id"]);
            Assert.Equal("wb88", PlayerPrefs.GetString("sns_id"));
            // The uid from Android is saved with guest_type 2 and sent at once in auth_info.
            Assert.Equal(2, PlayerPrefs.GetInt("guest_type"));
        }

        [Fact]
        public void BackKeyGoesBackOneStep()
        {
            SignIn();
            Run("MainUIManager LoadPage MUSICLIST");
            Run("MainUIManager LoadPage PROFILE");
            // Back walks the page history PROFILE, MUSICLIST, HOME one page at a time.
            Run("NativeManager BackButton_FromAndroid x");
            Assert.Equal(MainUIManager.PageID.MUSICLIST, MainUIManager.instance.GetCurPageID());
            Run("NativeManager BackButton_FromAndroid x");
            Assert.Equal(MainUIManager.PageID.HOME, MainUIManager.instance.GetCurPageID());

            // On HOME, back opens the popup with in-game message 1. A second back closes it
            // without requesting quit.
            Run("NativeManager BackButton_FromAndroid x");
            Assert.Equal(GAME_DATA.dicIngameMessage[1], Popup);
            Run("NativeManager BackButton_FromAndroid x");
            Assert.False(PopupManager.instance.IsOpen);
            Assert.False(Engine.QuitRequested);
        }

        [Fact]
        public void DeviceRequestsReachTheAndroidSide()
        {
            Ready();
            // true and false reach Android as PushSetting_U2N with 1 and 2.
            Run("NativeManager PushSetting true");
            Run("NativeManager PushSetting false");
            Run("NativeManager NativeExit");
            Run("NativeManager WeiboLoginRequest");
            Run("NativeManager MyPhotoCropRequest");

            // Each request is checked as the AndroidJavaObject.Call line it leaves in the log.
            foreach (string call in new[] { "PushSetting_U2N(1, )", "PushSetting_U2N(2, )", "ExitRequest_U2N(1, )", "WeiboLogin(1, 1)", "MyPhotoCrop(1, 1)" })
            {
                Assert.Contains("AndroidJavaObject.Call: " + call, Log);
            }
        }
    }
}
