/*
 * Checks the popups after login: event banners and their daily check, notices, the daily reward
 * and coupon entry. Replies and banner images are written first. The notice and event requests are
 * then driven either by SignIn, whose first MAIN asks for them, or by NetworkManager commands. Png
 * builds header bytes that carry a banner's size, and CountOf counts how often a command was sent.
 */
using System.Linq;
using Newtonsoft.Json;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Notices, event banners, the daily check, the daily reward and coupons.</summary>
    public class EventTests : GameTest
    {
        // The first bytes of a PNG of that size: all that the texture stand-in reads.
        static byte[] Png(int width, int height)
        {
            // Bytes 16 to 19 hold the width and 20 to 23 the height, big-endian as in a PNG IHDR
            // chunk; only the low two bytes of each are set, so sizes up to 65535 fit. For 300,
            // byte 18 is 1 and byte 19 is 44.
            byte[] b = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(b, 0);
            b[18] = (byte)(width >> 8); b[19] = (byte)width;
            b[22] = (byte)(height >> 8); b[23] = (byte)height;
            return b;
        }

        static int CountOf(string command)
        {
            // Counts every request of the command since the test began, because the request list
            // is cleared for each test.
            return Commands.Count(c => c == command);
        }

        [Fact]
        public void TwoEventsOneWithoutImageLayOneBannerWhoseTapOpensItsUrlAndTheDailyCheckIsKept()
        {
            // With no stored daily date, the events are not hidden for today and the toggle starts
            // off.
            GAME_DATA.strDailyEvent = string.Empty;
            ServeFile("patch/photo/ev.png", Png(300, 200));
            Reply("popup_notice", "{\"result\":0,\"NoticeListData\":[]}");
            // The first event has no image and gets no banner; the one banner is named 1, its
            // index in the event list, and takes the image's height of 200.
            Reply("popup_event", "{\"result\":0,\"EventListData\":" + List("{'image':'','url':'http://a'}", "{'image':'ev.png','url':'http://b'}") + "}");
            SignIn();   // the first MAIN after the login asks for the notices, then the events

            Transform banners = GameObject.Find("EVENT/objScrollView").transform;
            Assert.Equal(1, banners.childCount);
            Assert.Equal("1", banners.GetChild(0).name);
            Assert.Equal(200, banners.GetChild(0).GetComponent<UITexture>().height);
            Assert.False(Find<UIToggle>("tglDaily").value);
            Run("1 OnClick");
            Assert.Contains("OpenURL: http://b", Log);

            // Checking stores today's local date as yyyyMMdd under daily_event, and reloading the
            // menu reads it back into the toggle.
            Run("EVENT SetDailyCheck true");
            string today = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
            Assert.Equal(today, PlayerPrefs.GetString("daily_event"));
            Run("PopupMenu LoadMenu EVENT");
            Assert.True(Find<UIToggle>("tglDaily").value);
            // Checked today: no notices no longer fetch the events.
            Run("NetworkManager GetPopupNotice");
            // The count is still one, the request made during sign-in.
            Assert.Equal(1, CountOf("popup_event"));

            // Unchecking clears the stored date, so the toggle reads off again.
            Run("EVENT SetDailyCheck false");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("daily_event"));
            Run("PopupMenu LoadMenu EVENT");
            Assert.False(Find<UIToggle>("tglDaily").value);
        }

        [Fact]
        public void BannersStackTwentyApartByTheirHeights()
        {
            SignIn();
            ServeFile("patch/photo/a.png", Png(300, 300));
            ServeFile("patch/photo/b.png", Png(300, 200));
            ServeFile("patch/photo/c.png", Png(300, 100));
            Reply("popup_event", "{\"result\":0,\"EventListData\":" + List("{'image':'a.png'}", "{'image':'b.png'}", "{'image':'c.png'}") + "}");
            Run("NetworkManager GetPopupEvent");
            Run("wait 0.1");

            Transform banners = GameObject.Find("EVENT/objScrollView").transform;
            // Each banner goes below the previous one by that banner's height plus 20: 0, then
            // -(300+20) = -320, then -320-(200+20) = -540.
            Assert.Equal(new float[] { 0, -320, -540 }, Enumerable.Range(0, 3).Select(i => banners.GetChild(i).localPosition.y));
            // A banner without a url does nothing when tapped.
            Assert.Empty(banners.GetChild(0).GetComponent<UIButton>().onClick);
        }

        [Fact]
        public void NoticesWithContentOpenTheNoticeMenuAndEmptyOnesAreDropped()
        {
            SignIn();
            // The empty notice is dropped, leaving one, and a notice with content opens the notice
            // menu instead of leading to the event request.
            Reply("popup_notice", "{\"result\":0,\"NoticeListData\":" + List("{'content':''}", "{'content':'Maintenance at noon'}") + "}");
            Run("NetworkManager GetPopupNotice");

            Assert.Single(GAME_DATA.listPopupNotice);
            Assert.Equal("Maintenance at noon", Find<UILabel>("NOTICE").text);
            Assert.DoesNotContain("popup_event", Commands);
        }

        [Fact]
        public void WithoutEventsTheLoginRewardFlagOpensTheDailyRewardAndABuyUpdatesTheCurrencies()
        {
            SignIn();
            // The flag is set after sign-in, so only the GetPopupEvent below, finding no events,
            // opens the daily reward.
            GAME_DATA.daily_loginreward_check = 1;
            Reply("popup_event", "{\"result\":0,\"EventListData\":[]}");
            // The item label joins name and count as "Note x3", and point 10 is stored in
            // GAME_DATA.
            Reply("daily_reward_list", "{\"result\":0,\"ItemData\":" + List("{'item_name':'Note','item_count':3}")
                + ",\"UserData\":" + List("{'buff':'x2','message':'Welcome'}") + ",\"point\":10}");
            Reply("daily_reward_buy", "{\"result\":0,\"UserData\":" + List("{'message':'See you tomorrow'}") + ",\"point\":110,\"diamond\":4}");
            Run("NetworkManager GetPopupEvent");

            Assert.Equal("Note x3", Find<UILabel>("lblItem").text);
            Assert.Equal("Welcome", Find<UILabel>("lblMessage").text);
            Assert.Equal(10, GAME_DATA.point);

            // Buying day 1 sends day_no 1, and the reply's point, diamond and message replace the
            // shown values.
            Run("DAILY_REWARD ClickBuy 1");
            Assert.Equal(1, Body("daily_reward_buy")["day_no"].ToObject<int>());
            Assert.Equal("110", Find<UILabel>("lblPoint").text);
            Assert.Equal("4", Find<UILabel>("lblDiamond").text);
            Assert.Equal("See you tomorrow", Find<UILabel>("lblMessage").text);
        }

        [Fact]
        public void ACouponShowsMessage106()
        {
            SignIn();
            Run("NetworkManager GetCouponInsert SPRING24");
            Assert.Equal("SPRING24", Body("coupon_insert")["coupon_code"].ToString());
            // The expected text is taken from the game's own message table, entry 106, rather than
            // written out.
            Assert.Equal(GAME_DATA.dicIngameMessage[106], Popup);
        }
    }
}
