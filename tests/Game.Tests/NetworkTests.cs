/*
 * Tests the request layer through the RaldavikServer events and the shared harness. Each request
 * body carries the signed-in account's sns_id, user_uid and session_id. A result of 0 is parsed
 * into its reply class and stored in GAME_DATA. A nonzero result, an unreadable body or a failed
 * connection instead reaches onServerReqError and a popup with the code in brackets, and for some
 * codes the popup's OK quits. At start the game reads patch/servercheck.txt: status 2 shows its
 * message and OK quits, status 1 shows its message and play goes on, and a missing file is only
 * logged. Play and purchase logs follow the action they record, and their failures stay silent.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The network layer, the start-up server check and the server's error messages.
    public class NetworkTests : GameTest
    {
        /// <summary>
        /// These fields are filled by the handlers that Listen adds. errorCode starts at -1, so it
        /// stays -1 when no error event fires, which the silent-log test relies on.
        /// </summary>
        object replyData;
        string errorCmd;
        int errorCode = -1;
        bool errorEmsg;

        void Listen()
        {
            // Every test that checks these fields calls Listen after SignIn, so the fields capture
            // the requests that follow.
            RaldavikServer.instance.onServerReqComplete += (cmd, data) => replyData = data;
            RaldavikServer.instance.onServerReqError += (cmd, code, emsg) => { errorCmd = cmd; errorCode = code; errorEmsg = emsg; };
        }

        static void ServerCheck(string json)
        {
            // Serves the JSON at the path that the start-up server check reads.
            ServeFile("patch/servercheck.txt", Encoding.UTF8.GetBytes(json));
        }

        [Fact]
        public void RequestGoesOutWithTheAccountAndItsReplyComesBackAsItsClass()
        {
            SignIn();
            Reply("friend_list", "{\"result\":0,\"friends_slot_count\":30,\"UserListData\":[\"{\\\"user_uid\\\":7,\\\"nickname\\\":\\\"Jun\\\"}\"]}");
            Listen();
            Run("NetworkManager GetFriendList");

            var body = Body("friend_list");
            // u1001, 1001 and s1 are the default account that SignIn sets up.
            Assert.Equal("u1001", (string)body["sns_id"]);
            Assert.Equal(1001, (long)body["user_uid"]);
            Assert.Equal("s1", (string)body["session_id"]);
            Assert.IsType<StoC_FriendList>(replyData);
            Assert.Equal("Jun", Raldavik.GAME_DATA.listFriendList[0].nickname);
            Assert.Equal(30, Raldavik.GAME_DATA.friends_slot_count);
        }

        [Fact]
        public void NonZeroResultReachesTheErrorHandlerWithItsCode()
        {
            SignIn();
            // Any nonzero result is an error. Code 7777 gets the general connection message, and
            // errorEmsg is false because the server did answer.
            Reply("friend_list", "{\"result\":7777}");
            Listen();
            Run("NetworkManager GetFriendList");

            Assert.Null(replyData);
            Assert.Equal("friend_list", errorCmd);
            Assert.Equal(7777, errorCode);
            Assert.False(errorEmsg);
            Assert.Equal("网络连接失败，请稍后再试。 [7777]", Popup);
            Run("PopupManager ClickOK");
            Assert.False(Engine.QuitRequested);
        }

        [Fact]
        public void Result1000ShowsMessage1000AndOkQuits()
        {
            SignIn();
            // Code 1000 gets its own message, and its OK quits the game.
            Reply("friend_list", "{\"result\":1000}");
            Run("NetworkManager GetFriendList");

            Assert.Equal("数据错误，请重新启动游戏。 [1000]", Popup);
            Run("PopupManager ClickOK");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void UnreadableReplyIsAnError1000()
        {
            SignIn();
            // A body that is not JSON is reported the same way as result 1000.
            Reply("friend_list", "<html>oops</html>");
            Run("NetworkManager GetFriendList");

            Assert.Equal("数据错误，请重新启动游戏。 [1000]", Popup);
        }

        [Fact]
        public void TransportErrorShowsMessage1001AndOkQuits()
        {
            SignIn();
            Listen();
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            try
            {
                // Port 1 on loopback refuses the connection, which forces a transport failure.
                Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
                Run("NetworkManager GetFriendList");
            }
            finally
            {
                // Environment variables are shared by the whole process, so the real server
                // address is put back even if the request throws.
                Environment.SetEnvironmentVariable("GAME_SERVER", server);
            }

            // errorEmsg is true only for a transport failure. The popup shows code 0, and its OK
            // quits.
            Assert.True(errorEmsg);
            Assert.Equal("网络连接失败，请稍后再试。 [0]", Popup);
            Run("PopupManager ClickOK");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ServerCheckStatus2ShowsItsMessageAndOkQuits()
        {
            // Status 2 marks the server as not OK and makes the popup's OK quit.
            ServerCheck("{\"status\":2,\"message\":\"Servers are down\"}");
            StartGame();

            Assert.Equal("Servers are down", Popup);
            Assert.False(NetworkManager.instance.IsServerOK());
            Run("PopupManager ClickOK");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ServerCheckStatus1ShowsItsMessageAndPlayGoesOn()
        {
            // Status 1 only shows its message; the server stays OK.
            ServerCheck("{\"status\":1,\"message\":\"Maintenance at noon\"}");
            StartGame();

            Assert.Equal("Maintenance at noon", Popup);
            Run("PopupManager ClickOK");
            Assert.False(Engine.QuitRequested);
            Assert.True(NetworkManager.instance.IsServerOK());
        }

        [Fact]
        public void ServerCheckWithoutAFileIsLoggedAndPlayGoesOn()
        {
            // No file is served here, so the check logs the failed read and still counts the
            // server as OK.
            StartGame();
            Assert.Contains(Log, l => l.Contains("servercheck.txt:"));
            Assert.False(PopupManager.instance.IsOpen);
            Assert.True(NetworkManager.instance.IsServerOK());
        }

        // Play and purchase logs.
        [Fact]
        public void LoginLogCarriesTheAccountAndItsDescription()
        {
            SignIn();

            var body = Body("log_game_login");
            Assert.Equal("log_game_login", (string)body["cmd"]);
            Assert.Equal("u1001", (string)body["sns_id"]);
            Assert.Equal(1001, (long)body["user_uid"]);
            Assert.Equal(1, (int)body["dbno"]);
            // log_desc is a JSON string inside the body, so it is parsed on its own.
            var desc = Newtonsoft.Json.Linq.JObject.Parse((string)body["log_desc"]);
            Assert.Equal(1, (int)desc["OS"]);
            Assert.StartsWith("point:", (string)desc["MyGoods"]);
        }

        [Fact]
        public void HeartSendLogFollowsTheHeartSendReply()
        {
            SignIn();
            Run("NetworkManager GetProfileHeartSend 7 2");

            // The heart log is sent after the heart reply, so these are the last two commands. Its
            // desc holds the values as strings.
            Assert.Equal(new[] { "profile_heart_send", "log_heart_send" }, Commands.GetRange(Commands.Count - 2, 2));
            var body = Body("log_heart_send");
            Assert.Equal(2, (int)body["heart_cnt"]);
            Assert.Equal("7", (string)body["receiver_snsid"]);
            var desc = Newtonsoft.Json.Linq.JObject.Parse((string)body["log_desc"]);
            Assert.Equal("2", (string)desc["HeartCnt"]);
            Assert.Equal("7", (string)desc["ReceiveSnsId"]);
        }

        [Fact]
        public void IapLogTakesThePriceOfTheShopItem()
        {
            SignIn();
            // The shop list is keyed first by the outer key 0 and then by item_code. The log finds
            // item 501 there and uses its price of 6; the count is 1.
            Raldavik.GAME_DATA.dicShopItemList[0] = new System.Collections.Generic.Dictionary<int, Raldavik.SHOP_ITEM>
            {
                { 501, new Raldavik.SHOP_ITEM { item_code = 501, item_price = 6 } }
            };
            Raldavik.IAP_DATA.market_tid = "tid9";
            Run("NetworkManager SetLogIAP 501");

            var body = Body("log_iap");
            Assert.Equal(6, (int)body["item_price"]);
            Assert.Equal(1, (int)body["item_cnt"]);
            var desc = Newtonsoft.Json.Linq.JObject.Parse((string)body["log_desc"]);
            Assert.Equal("501", (string)desc["GetItem"]);
            Assert.Equal(6, (int)desc["PayAmount"]);
            Assert.Equal("tid9", (string)desc["MarketTID"]);
        }

        [Fact]
        public void SlotBuyLogCarriesTheDiamondsTheBuyTook()
        {
            SignIn();
            // The slot price is worked out as the diamonds before the buy minus those in the
            // reply: 77 − 57 = 20.
            Raldavik.GAME_DATA.diamond = 77;
            Reply("profile_photo_slot_buy", "{\"result\":0,\"diamond\":57,\"photo_slot_count\":2}");
            Run("NetworkManager GetProfilePhotoSlotBuy");

            var body = Body("log_photo_slot_buy");
            Assert.Equal(20, (int)body["slot_price"]);
            var desc = Newtonsoft.Json.Linq.JObject.Parse((string)body["log_desc"]);
            Assert.Equal("2", (string)desc["SlotNum"]);
            Assert.Equal("diamond:20", (string)desc["UseGoods"]);
        }

        [Fact]
        public void FailedLogDoesNotDisturbPlay()
        {
            SignIn();
            // A log that fails with 1000 fires no error event and opens no popup, unlike the same
            // code on friend_list.
            Reply("log_post_receive", "{\"result\":1000}");
            Listen();
            Run("NetworkManager SetLogPostReceive 3 5 42");

            Assert.Equal("42", (string)Body("log_post_receive")["sender_snsid"]);
            Assert.Equal(5, (int)Body("log_post_receive")["item_cnt"]);
            Assert.Equal(-1, errorCode);
            Assert.False(PopupManager.instance.IsOpen);
        }
    }
}
