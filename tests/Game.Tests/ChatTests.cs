/*
 * Tests the message screens: the chat list, the bubbles of a conversation, deleting a chat box,
 * and the new-chat and new-post marks. EnterChats signs in, answers friend_list with no users and
 * chat_list with the given rows, then opens the MESSAGE scene on its CHATLIST page.
 * ReplyConversation queues the chat_contents_list answer that opening a row needs, always with
 * partner 2002 "Jun" and one row for each message. Bubble reads row i of the CHATTING scroll view,
 * so index 0 is the first message shown.
 */
using System.Linq;
using Newtonsoft.Json;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    public class ChatTests : GameTest
    {
        static void EnterChats(params object[] chats)
        {
            SignIn();
            Reply("friend_list", "{\"result\":0,\"UserListData\":[]}");
            Reply("chat_list", "{\"result\":0,\"ChatBoxListData\":" + List(chats) + "}");
            Run("SceneManager LoadScene MESSAGE");
            Run("MessageUIManager LoadPage CHATLIST");
        }

        static void ReplyConversation(params string[] messages)
        {
            // Every message gets the same send time, 1765600000, so tests depend only on order and
            // text.
            Reply("chat_contents_list", "{\"result\":0,\"ChatBoxUserInfo\":" + List(new { user_uid = 2002, nickname = "Jun", gender = 1 }) +
                ",\"ChatBoxContentsListData\":" + List(messages.Select(m => (object)new { chatmessage = m, date_send_utc = 1765600000 }).ToArray()) + "}");
        }

        static ChatContentsListObjectScript Bubble(int i)
        {
            return Find<ChatContentsListObjectScript>("CHATTING/scrollView/" + i);
        }

        [Fact]
        public void AConversationShowsThePartnersBubbleAndASentMessageAsOwn()
        {
            EnterChats(new { user_uid = 2002, nickname = "Jun", gender = 1 });
            ReplyConversation("hi there");
            Reply("chat_send", "{\"result\":0,\"chat_id\":5}");

            // Opening row 0 loads the queued conversation; typing and ClickSend then add the
            // player's own bubble after the partner's, at index 1.
            Run("CHATLIST/scrollView/0 ClickChatting");
            Run("CHATTING/UIInput_Message set_value hello you");
            Run("CHATTING ClickSend");

            Assert.Contains("CHATTING/lblNickname: Jun", Run("dump"));
            Assert.True(Bubble(0).objYourChat.activeSelf);
            Assert.False(Bubble(0).objMyChat.activeSelf);
            Assert.True(Bubble(1).objMyChat.activeSelf);
            Assert.Equal("hello you", Bubble(1).lblMyMessage.text);
            // chat_send goes to the partner of the open conversation, so receiver_uid is 2002.
            Assert.Equal(2002, (long)Body("chat_send")["receiver_uid"]);
        }

        [Fact]
        public void ConversationsAreMarkedNewAndADeletedOneLeavesServerListAndRow()
        {
            EnterChats(new { user_uid = 2002, nickname = "Jun" }, new { user_uid = 2003, nickname = "Kai" });
            // The second row, user 2003 "Kai", is listed with its new mark lit.
            Assert.True(Find<ChatListObjectScript>("CHATLIST/scrollView/1").objNew.activeSelf);

            // Deleting row 0 asks the server to remove the box of user 2002.
            Run("CHATLIST/scrollView/0 ClickDeleteChatBox");

            Assert.Equal(2002, (long)Body("chat_box_delete")["target_uid"]);
            // Only 2003 is left in the stored list, and the dump shows no second row, so the list
            // is rebuilt with a single row.
            Assert.Equal(2003, GAME_DATA.listChatList.Single().user_uid);
            Assert.DoesNotContain("scrollView/1/", Run("dump"));
        }

        [Fact]
        public void BubblesUnder662ShrinkToTheTextAndWiderOnesWrapAt662()
        {
            EnterChats(new { user_uid = 2002, nickname = "Jun" });
            // "short" stays under 662 and keeps ResizeFreely; 34 "w" characters exceed 662, so
            // that label switches to ResizeHeight and wraps at a width of exactly 662.
            ReplyConversation("short", new string('w', 34));

            Run("CHATLIST/scrollView/0 ClickChatting");

            Assert.Equal(UILabel.Overflow.ResizeFreely, Bubble(0).lblYourMessage.overflowMethod);
            Assert.True(Bubble(0).lblYourMessage.width < 662);
            Assert.Equal(UILabel.Overflow.ResizeHeight, Bubble(1).lblYourMessage.overflowMethod);
            Assert.Equal(662, Bubble(1).lblYourMessage.width);
        }

        [Fact]
        public void NewChatAndPostChecksLightTheirMarks()
        {
            SignIn();
            // A value of 1 in each check answer is what lights the matching mark on the sub menu.
            Reply("chat_new_check", "{\"result\":0,\"ChatBoxNewCheck\":1}");
            Reply("postbox_new_check", "{\"result\":0,\"PostBoxNewCheck\":1}");

            Run("NetworkManager GetChatNewCheck");
            Run("NetworkManager GetPostboxNewCheck");

            Assert.True(SubMenuScript.instance.objMessageNewChat.activeSelf);
            Assert.True(SubMenuScript.instance.objMessageNewPost.activeSelf);
        }
    }
}
