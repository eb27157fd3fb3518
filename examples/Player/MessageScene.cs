using UnityEngine;

namespace Player
{
    /// <summary>
    /// The MESSAGE scene: "MessageUIManager" with one page object per MessageUIManager.PageID
    /// (named after it) carrying its screen: friends, conversations, postbox, one conversation,
    /// profile.
    /// </summary>
    static class MessageScene
    {
        public static void Build()
        {
            // MessageUIManager hides its pages in Awake, so each screen wakes when its page is shown.
            MessageUIManager ui = new GameObject("MessageUIManager").AddComponent<MessageUIManager>();
            for (int i = 0; i < ui.objPages.Length; i++)
            {
                ui.objPages[i].name = ((MessageUIManager.PageID)i).ToString();
            }

            ui.objPages[(int)MessageUIManager.PageID.FRIEND].AddComponent<FriendListScript>();
            ui.objPages[(int)MessageUIManager.PageID.CHATLIST].AddComponent<ChatListScript>();
            ui.objPages[(int)MessageUIManager.PageID.POSTBOX].AddComponent<PostboxListScript>();
            ui.objPages[(int)MessageUIManager.PageID.CHATTING].AddComponent<ChatContentsListScript>();
            ui.objPages[(int)MessageUIManager.PageID.PROFILE].AddComponent<ProfileScript>();
        }
    }
}
