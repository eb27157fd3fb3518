using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// The conversations (MESSAGE scene, CHATLIST page): one row a partner of GAME_DATA.listChatList.
/// </summary>
public class ChatListScript : MonoBehaviour
{
    public static ChatListScript instance = null;

    public UIScrollView2 scrollView;
    private GameObject objPF;

    void Awake()
    {
        if (instance == null) instance = this;

        objPF = Resources.Load("Prefabs/ChatListObject") as GameObject;
    }

    /// <summary>
    /// One conversation a partner: a newer one replaces the old.
    /// </summary>
    public void AddChatList(CHAT_OBJECT chat)
    {
        int index = GAME_DATA.listChatList.FindIndex(c => c.user_uid == chat.user_uid);
        if (index >= 0)
        {
            GAME_DATA.listChatList[index] = chat;
        }
        else
        {
            GAME_DATA.listChatList.Add(chat);
        }
    }

    public void SetChatList()
    {
        List<CHAT_OBJECT> list = GAME_DATA.listChatList;
        int count = list.Count;
        scrollView.Init(count, (UIListItem item, int index) =>
        {
            if (0 <= index && index < count)
            {
                item.Target.GetComponent<ChatListObjectScript>().SetData(list[index]);
            }
        }, objPF);
        scrollView.ResetPosition();
    }

    /// <summary>
    /// The row removes itself from the scroll view; here the server and the list forget it.
    /// </summary>
    public void DeleteChatBox(long uid)
    {
        NetworkManager.instance.GetChatBoxDelete(uid);
        GAME_DATA.listChatList.RemoveAll(c => c.user_uid == uid);
    }
}
