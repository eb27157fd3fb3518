/*
 * Checks the friend list in the MESSAGE scene: how friend, empty and locked slots are shown,
 * deleting and adding friends, sending hearts, buying a slot and opening a chat. EnterFriends
 * fixes the player's location, signs in, writes the friend list reply and loads the scene. The
 * tests then tap children of rows under the FRIEND scroll view and answer the popups with ClickOK.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FriendTests : GameTest
    {
        /// <summary>
        /// Prefix of a row's path; a row is named by its slot index.
        /// </summary>
        const string Row = "FRIEND/scrollView/";
        /// <summary>
        /// Ten degrees of latitude north of the player at 37.5,127.0, about 10 × 111.195 = 1111.95
        /// km.
        /// </summary>
        static readonly object Jun = new { user_uid = 2002, nickname = "Jun", gender = 1, birth = 20000101, areano = 1, constellation = 2,
            blood_type = "A", latitude = "47.5", longitude = "127.0" };
        /// <summary>
        /// A user_uid of 0 marks a locked slot.
        /// </summary>
        static readonly object Locked = new { user_uid = 0, nickname = "x" };

        static void ReplyFriends(params object[] friends)
        {
            // Each friend is serialized on its own, so UserListData is an array of JSON strings.
            Reply("friend_list", JsonConvert.SerializeObject(new { result = 0, UserListData = friends.Select(f => JsonConvert.SerializeObject(f)) }));
        }

        static void EnterFriends(params object[] friends)
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            SignIn();
            ReplyFriends(friends);
            Run("SceneManager LoadScene MESSAGE");
        }

        [Fact]
        public void FriendDeletedAndLockedSlotsAreShownAndADeleteRemovesTheFriend()
        {
            // An empty nickname shows as an empty slot.
            EnterFriends(Jun, new { user_uid = 2003, nickname = "" }, Locked);

            string screen = Run("dump");
            Assert.Contains(Row + "0/lblUserProfile: 1112Km 25 Beijing A Taurus", screen);   // 1111.95 km rounded up
            Assert.Contains(Row + "1/lblDelete: Empty slot", screen);
            Assert.True(Find<FriendListObjectScript>(Row + "2").objLock.activeSelf);

            Reply("friend_delete", "{\"result\":0,\"friend_list\":\"\"}");
            // The list reply after the delete holds only a locked slot, so row 1 disappears.
            ReplyFriends(Locked);
            Run(Row + "0 ClickFriendDelete");
            Assert.Equal("Remove Jun from your friends?", Popup);
            Run("PopupManager ClickOK");

            Assert.Equal(2002, (long)Body("friend_delete")["friend_uid"]);
            Assert.Empty(GAME_DATA.friend_uid);
            Assert.Equal(2, Commands.Count(c => c == "friend_list"));   // the open list is asked again
            Assert.True(Find<FriendListObjectScript>(Row + "0").objLock.activeSelf);
            Assert.Null(GameObject.Find(Row + "1"));
        }

        [Fact]
        public void AHeartNeedsADailyOrHeldHeart()
        {
            EnterFriends(Jun);
            // With both counts at zero, neither a daily nor a held heart is available; with heart
            // 1 the send goes through after the confirm popup.
            GAME_DATA.dailyHeart = 0;
            GAME_DATA.heart = 0;

            Run(Row + "0 ClickSendHeart");
            Assert.Equal("You have no hearts to send.", Popup);
            Run("PopupManager ClickOK");
            GAME_DATA.heart = 1;
            Run(Row + "0 ClickSendHeart");
            Run("PopupManager ClickOK");

            Assert.Single(Commands, c => c == "profile_heart_send");
        }

        [Fact]
        public void ALockedSlotWithoutFiveDiamondsOffersTheShop()
        {
            EnterFriends(Locked);
            // Four is one short of the five diamonds a slot costs; the first OK confirms the
            // purchase, and the second accepts the shop offer.
            GAME_DATA.diamond = 4;

            Run(Row + "0 ClickLockSlot");
            Run("PopupManager ClickOK");
            Assert.Equal("Not enough diamonds. Go to the diamond shop?", Popup);
            Run("PopupManager ClickOK");

            Assert.DoesNotContain("friend_slot_buy", Commands);
            Assert.Equal(MainUIManager.PageID.SHOP, MainUIManager.instance.GetCurPageID());
        }

        [Fact]
        public void AMessageTapOpensTheConversationWithTheFriend()
        {
            EnterFriends(Jun);
            Reply("chat_contents_list", "{\"result\":0,\"ChatBoxUserInfo\":[],\"ChatBoxContentsListData\":[]}");

            Run(Row + "0 ClickSendMessage");

            Assert.Equal(MessageUIManager.PageID.CHATTING, MessageUIManager.instance.GetCurPageID());
            Assert.Equal(2002, (long)Body("chat_contents_list")["sender_uid"]);
        }

        [Fact]
        public void AnAddNeedsAFreeSlotAndRebuildsTheFriendUids()
        {
            SignIn();
            Reply("friend_add", "{\"result\":0,\"friend_list\":\"2002,2005\"}");
            // With no free slot the add is refused before any request; once it goes through, the
            // friend uids are rebuilt from the reply's comma-separated friend_list.
            GAME_DATA.friends_slot_count = 0;

            Run("NetworkManager GetFriendAdd 2005");
            Assert.Equal("Your friend list is full.", Popup);
            Assert.DoesNotContain("friend_add", Commands);
            Run("PopupManager ClickOK");
            GAME_DATA.friends_slot_count = 20;
            Run("NetworkManager GetFriendAdd 2005");

            Assert.Equal(new long[] { 2002, 2005 }, GAME_DATA.friend_uid);
        }
    }
}
