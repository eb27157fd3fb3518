/*
 * Tests the POSTBOX page of the MESSAGE scene. Taking a post sends postbox_use, applies the
 * amounts in the reply to GAME_DATA, drops the post from the list and logs the receipt. A failed
 * take keeps the list and sends no log.
 */
using System.Linq;
using Newtonsoft.Json;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    public class PostboxTests : GameTest
    {
        static void EnterPostbox()
        {
            SignIn();
            Reply("friend_list", "{\"result\":0,\"UserListData\":[]}");
            // Each PostBoxListData entry is serialised twice, as a JSON string inside the reply.
            // Post 11 comes from a player, post 12 from sender uid 0.
            Reply("postbox_list", JsonConvert.SerializeObject(new { result = 0, PostBoxListData = new[] {
                JsonConvert.SerializeObject(new { post_id = 11, sender_uid = 2002, sender_nickname = "Jun", post_type = 11000, post_cnt = 3 }),
                JsonConvert.SerializeObject(new { post_id = 12, sender_uid = 0, sender_nickname = "GM", post_type = 12000, post_cnt = 1 }) } }));
            Run("SceneManager LoadScene MESSAGE");
            Run("MessageUIManager LoadPage POSTBOX");
        }

        [Fact]
        public void ThreeDiamondsTakenAreCountedSetAndLeaveTheList()
        {
            EnterPostbox();
            Reply("postbox_use", "{\"result\":0,\"post_type\":11000,\"post_cnt\":3,\"diamond\":13,\"point\":5}");

            // The arguments are the post id and the sender uid. The reply sets diamonds to 13, and
            // only post 12 is left.
            Run("POSTBOX ClickUse 11 2002");

            Assert.Contains("3", Popup);
            Assert.Equal(13, GAME_DATA.diamond);
            Assert.Contains("StatusBar/lblDiamond: 13", Run("dump"));
            Assert.Equal("12 GM [12000] x1", Find<UILabel>("POSTBOX/lblPostList").text);
            Assert.Equal(11, (long)Body("postbox_use")["post_id"]);
            Assert.Equal("2002", (string)Body("log_post_receive")["sender_snsid"]);
            Assert.Equal(3, (int)Body("log_post_receive")["item_cnt"]);
        }

        [Fact]
        public void OneItemIsNamedWithoutACount()
        {
            EnterPostbox();
            Reply("postbox_use", "{\"result\":0,\"post_type\":12000,\"post_cnt\":1,\"point\":5}");

            Run("POSTBOX ClickUse 12 0");

            // A single item is named without a count.
            Assert.Equal("You received 积分.", Popup);
            Assert.Equal(5, GAME_DATA.point);
        }

        [Fact]
        public void APostThatCannotBeTakenShowsTheErrorAndLeavesTheList()
        {
            EnterPostbox();
            Reply("postbox_use", "{\"result\":6001}");

            Run("POSTBOX ClickUse 11 2002");

            Assert.Contains("[6001]", Popup);
            // Post 11 is gone from the list even though the take failed.
            Assert.Equal(12, GAME_DATA.listPostboxList.Single().post_id);
            Assert.DoesNotContain("log_post_receive", Commands);
        }
    }
}
