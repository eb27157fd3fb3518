/*
 * Tests the PROFILE page and the profile requests. ProfileReply queues a profile_info reply for
 * one uid, and Inventory loads voucher counts through GetInventoryList. A profile for the
 * signed-in uid updates GAME_DATA. Another uid's profile only fills the page and the user detail
 * cache, whose size is kept down by evicting the oldest entries in listUserDetailRef. Edits,
 * hearts and slot buys are checked through the body sent, the popup's message id and the labels.
 */
using System.Linq;
using Newtonsoft.Json;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    /// <summary>Profiles viewed and edited, the detail cache, photo slots and hearts.</summary>
    public class ProfileTests : GameTest
    {
        static void ProfileReply(long uid, string fields)
        {
            Reply("profile_info", "{\"result\":0,\"player_uid\":" + uid + fields + "}");
        }

        static void Inventory(params string[] vouchers)
        {
            // Each "code:count" pair becomes an item object, for example "701001:2" becomes
            // {"item_code":701001,"item_count":2}. The objects are then serialised as an array of
            // JSON strings.
            string[] items = vouchers.Select(v => "{\"item_code\":" + v.Split(':')[0] + ",\"item_count\":" + v.Split(':')[1] + "}").ToArray();
            Reply("inventory_list", "{\"result\":0,\"ItemListData\":" + JsonConvert.SerializeObject(items) + "}");
            Run("NetworkManager GetInventoryList 2");
        }

        [Fact]
        public void AnotherPlayersProfileShowsTheirNicknameAndLevel()
        {
            SignIn();
            ProfileReply(2002, ",\"nickname\":\"Joon\",\"exp\":1000,\"cash_exp\":60,\"birth\":20000101,\"introduction\":\"hi\"");
            Run("NetworkManager GetProfileInfo 2002");

            Assert.Equal(MainUIManager.PageID.PROFILE, MainUIManager.instance.GetCurPageID());
            string screen = Run("dump");
            Assert.Contains("PROFILE/lblNickname: Joon", screen);
            Assert.Contains("PROFILE/lblLevel: 5", screen);       // exp 1000 on the level table
            Assert.Contains("PROFILE/vip/lblVip: VIP2", screen);  // cash_exp 60
            Assert.Contains("PROFILE/lblIntroduction: hi", screen);
            // Viewing another player's profile leaves the signed-in player's nickname unchanged.
            Assert.Equal("Mina", GAME_DATA.nickname);
        }

        [Fact]
        public void OnesOwnProfileKeepsTheCashLevelOfItsCashExp()
        {
            SignIn();
            ProfileReply(1001, ",\"nickname\":\"Mina2\",\"exp\":350,\"cash_exp\":120,\"popularityrank\":7");
            Run("NetworkManager GetProfileInfo 1001");

            Assert.Equal(120, GAME_DATA.cash_exp);
            // cash_exp 120 gives cash level 3, where 60 showed VIP2 in the test above.
            Assert.Equal(3, GAME_DATA.cash_level);
            Assert.Equal(7, GAME_DATA.popularityrank);
            Assert.Equal("Mina2", GAME_DATA.nickname);
        }

        [Fact]
        public void SmallUidsSendNothingAndThe51stProfileEvictsTheThirtyOldest()
        {
            GAME_DATA.dicUserDetailList.Clear();
            GAME_DATA.listUserDetailRef.Clear();
            // Fills the cache with 50 entries, 3001 to 3050, in reference order from oldest to
            // newest.
            for (long uid = 3001; uid <= 3050; uid++)
            {
                GAME_DATA.dicUserDetailList.Add(uid, new USER_PROFILE_DETAIL { user_uid = uid });
                GAME_DATA.listUserDetailRef.Add(uid);
            }
            SignIn();
            // Uid 1000 sends no request at all.
            Run("NetworkManager GetProfileInfo 1000");
            Assert.DoesNotContain("profile_info", Commands);

            ProfileReply(2002, ",\"nickname\":\"Joon\"");
            Run("NetworkManager GetProfileInfo 2002");
            // Adding 2002 makes 51 entries, so the 30 oldest (3001 to 3030) are evicted. That
            // leaves 20 + 1 = 21, headed by 3031.
            Assert.Equal(21, GAME_DATA.dicUserDetailList.Count);
            Assert.Equal(3031, GAME_DATA.listUserDetailRef.First());
            Assert.Equal(2002, GAME_DATA.listUserDetailRef.Last());
        }

        [Fact]
        public void EditsShowTheirPopupsUseAVoucherAndTheIntroductionIsCounted()
        {
            SignIn();
            ProfileReply(1001, ",\"nickname\":\"Mina\"");
            Run("NetworkManager GetProfileInfo 1001");
            Inventory("701001:2", "703001:1");
            Assert.Equal("2", Find<UILabel>("lblNicknameVoucher").text);

            // The nickname edit asks for the profile again, so a second reply with the new name is
            // queued first.
            ProfileReply(1001, ",\"nickname\":\"Bora\"");
            Run("NetworkManager GetProfileNicknameEdit Bora");
            Assert.Equal("Bora", Body("profile_nickname_edit")["nickname"].ToString());
            Assert.Equal(GAME_DATA.dicIngameMessage[37], Popup);
            Assert.Contains("PROFILE/lblNickname: Bora", Run("dump"));   // the profile asked for again
            // The one 701001 voucher used drops the count from 2 to 1.
            Assert.Equal(1, GAME_DATA.dicVoucherList[701001]);
            Assert.Equal("1", Find<UILabel>("lblNicknameVoucher").text);
            Run("PopupManager ClickOK");

            Run("PROFILE ClickEditIntroduce");
            Run("editIntroduce/uiInput set_value Hello there");        // the input's change event counts
            // "Hello there" has 11 characters, counted against a limit of 120.
            Assert.Equal("11 / 120", Find<UILabel>("lblTextLimit").text);
            Run("PROFILE ClickIntroduceOK");
            Assert.Equal("Hello there", Body("profile_introduction_edit")["introduction"].ToString());
            Assert.Equal(GAME_DATA.dicIngameMessage[40], Popup);
            // The introduction voucher count reaches 0 after the edit.
            Assert.Equal(0, GAME_DATA.edit_introduce_voucher);
            Assert.Null(UnityEngine.GameObject.Find("editIntroduce"));    // back to the edit menu
        }

        [Fact]
        public void HeartsNeedLevelThreeAndASlotBuyUpdatesTheDiamonds()
        {
            SignIn();
            // Exp 150 is level 2, below the level 3 that hearts need. Message 59 is shown and no
            // request is sent.
            GAME_DATA.SetExp(150);   // level 2
            Run("NetworkManager GetProfileHeartSend 2002 1");
            Assert.Equal(GAME_DATA.dicIngameMessage[59], Popup);
            Assert.DoesNotContain("profile_heart_send", Commands);
            Run("PopupManager ClickOK");

            GAME_DATA.SetExp(350);
            Reply("profile_heart_send", "{\"result\":0,\"heart\":4,\"dailyheart\":1,\"utc_date\":1765600100}");
            Run("NetworkManager GetProfileHeartSend 2002 1");
            // The label shows 5 from a reply with heart 4 and dailyheart 1.
            Assert.Equal("5", Find<UILabel>("lblHeart").text);
            Assert.Contains("log_heart_send", Commands);

            // The diamonds and the slot count in the reply replace the local values.
            Reply("profile_photo_slot_buy", "{\"result\":0,\"diamond\":7,\"photo_slot_count\":2}");
            Run("NetworkManager GetProfilePhotoSlotBuy");
            Assert.Equal("7", Find<UILabel>("lblDiamond").text);
            Assert.Equal(2, GAME_DATA.photo_slot_count);
            Assert.Equal(GAME_DATA.dicIngameMessage[10], Popup);
        }
    }
}
