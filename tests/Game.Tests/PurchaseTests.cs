/*
 * Drives the diamond purchase through the device's payment and checks what reaches the server, the
 * currencies and the popups. Order() prepares a signed-in player with the shop list and the buy
 * reply already queued. Each test then takes one branch: an unpaid checkout followed by a paid
 * one, an order whose check keeps answering status 0, and a 360 auth code arriving from Android.
 * Payment is switched on only through AndroidJavaObject.SetPaidForTest, so typed native commands
 * must not be able to complete a purchase.
 */
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Buying diamonds through the device's payment.
    public class PurchaseTests : GameTest
    {
        // Signs in and opens the diamond shop, which loads the list SnowFishBuy(2) reads; then orders item 101.
        static void Order()
        {
            SignIn();
            // Zeroed so that every diamond count asserted later comes from a check reply alone.
            GAME_DATA.diamond = 0;
            Reply("store_item_list", "{\"result\":0,\"item_cate\":1,\"ItemListData\":[\"{\\\"item_code\\\":101,\\\"item_name\\\":\\\"Diamonds S\\\",\\\"item_price\\\":6}\"]}");
            Reply("store_diamond_buy", "{\"result\":0,\"item_code\":101,\"order_id\":555}");
            Run("MainUIManager LoadPage SHOP 0");
        }

        [Fact]
        public void UnpaidAddsNothingAndPaidAddsTheCheckedDiamonds()
        {
            Order();
            // The device has not paid yet. The order goes to the native side and is then reported
            // back as failed with its order id 555.
            Run("MainUIManager/SHOP ClickBuy 0");
            Assert.Contains(Log, l => l.Contains("SnowFish_U2N_1(3, 6,Diamonds S,1,1001|555," + SERVER_URL.order + ",)"));
            Assert.Equal(555, Body("store_diamond_buy_fail").Value<long>("order_id"));
            Assert.Equal(GAME_DATA.dicIngameMessage[11], Popup);
            Assert.Equal(0, GAME_DATA.diamond);
            Run("PopupManager ClickOK");
            // A payment's answer comes from the device alone: typed, it is refused.
            Reply("store_diamond_buy_check", "{\"result\":0,\"item_code\":101,\"status\":1,\"point\":7,\"diamond\":60,\"cash_exp\":100}");
            Assert.StartsWith("error:", Run("NativeManager SnowFish_PurchaseSuccess x"));
            Assert.StartsWith("error:", Run("NativeManager SDK360PaySuccess_FromAndroid x"));
            Assert.DoesNotContain("store_diamond_buy_check", Commands);
            Assert.Equal(0, GAME_DATA.diamond);

            AndroidJavaObject.SetPaidForTest(true);
            Run("MainUIManager/SHOP ClickBuy 0");
            Assert.Equal(101, Body("store_diamond_buy_check").Value<int>("item_code"));
            Assert.Equal(60, GAME_DATA.diamond);
            Assert.Equal("60", Find<UILabel>("StatusBar/lblDiamond").text);
            Assert.Equal(100, GAME_DATA.cash_exp);
            Assert.Equal(GAME_DATA.dicIngameMessage[10], Popup);
            Assert.Contains("log_iap", Commands);
            // The stored order item code is cleared once the paid order is settled.
            Assert.Equal(0, IAP_DATA.order_itemcode);
        }

        [Fact]
        public void AnUnconfirmedOrderIsPolledFiveTimesThenReportedFailed()
        {
            Order();
            AndroidJavaObject.SetPaidForTest(true);
            Reply("store_diamond_buy_check", "{\"result\":0,\"item_code\":101,\"status\":0}");
            Run("NetworkManager GetStoreDiamondBuy 101");
            // After 4 seconds only the first check has gone out. Five more waits of 5.1 seconds,
            // 29.5 seconds in all, bring the total to 6 checks, after which the order is reported
            // with store_diamond_buy_check_fail.
            Run("wait 4");
            Assert.Single(Commands.FindAll(c => c == "store_diamond_buy_check"));
            for (int i = 0; i < 5; i++)
                Run("wait 5.1");
            Assert.Equal(6, Commands.FindAll(c => c == "store_diamond_buy_check").Count);
            Assert.Equal(101, Body("store_diamond_buy_check_fail").Value<int>("item_code"));
            Assert.Equal(GAME_DATA.dicIngameMessage[12], Popup);
            Assert.Equal(0, GAME_DATA.diamond);
        }

        [Fact]
        public void A360AuthCodeSetsUpTheSdkWithItsChannelThenPaysTheOrderOnce()
        {
            Order();
            // The pending order is set directly, because no shop click happens in this test.
            IAP_DATA.order_itemcode = 101;
            IAP_DATA.order_id = 555;
            Reply("channel_info_360", "{\"result\":0,\"access_token\":\"tok\",\"channel_id\":5,\"channel_name\":\"ch\",\"channel_avatar\":\"av\"}");
            Run("NativeManager SDK360AuthCode_FromAndroid code1");

            Assert.Equal("code1", (string)Body("channel_info_360")["auth_code"]);
            Assert.Equal("tok", IAP_DATA.access_token);
            Assert.Contains("AndroidJavaObject.Call: SnowFishBuy(3, tok,5,ch,av,)", Log);
            Assert.Contains(Log, l => l.StartsWith("AndroidJavaObject.Call: SnowFish_U2N_1(3, 6,Diamonds S,1,1001|555,"));
            Assert.Single(Commands.FindAll(c => c == "store_diamond_buy_fail"));
        }
    }
}
