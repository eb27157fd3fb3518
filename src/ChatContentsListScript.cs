/*
 * Fills rows from the shared GAME_DATA.listChattingList through a scroll view, using a prefab
 * loaded in Awake. Sending clears the input and keeps the text. After the reply, AddChatMyMessage
 * appends that text with the client's UTC time and redraws. ClearChat empties the profile, the
 * name and the shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// One conversation (MESSAGE scene, CHATTING page) with GAME_DATA.message_target_uid: the
/// partner's name and the messages of GAME_DATA.listChattingList as bubbles.
/// </summary>
public class ChatContentsListScript : MonoBehaviour
{
    public static ChatContentsListScript instance = null;

    public UILabel lblNickname;
    public UIInput UIInput_Message;
    public UIScrollView2 scrollView;
    private GameObject objPF;

    private USER_PROFILE profile = new USER_PROFILE();
    private string sentMessage = string.Empty;

    void Awake()
    {
        // The first instance stays registered; later ones do not replace it.
        if (instance == null) instance = this;

        objPF = Resources.Load("Prefabs/ChatContentsListObject") as GameObject;
    }

    public void SetProfile(USER_PROFILE user)
    {
        profile = user;
        lblNickname.text = user.nickname;
    }

    public USER_PROFILE GetProfile()
    {
        return profile;
    }

    public void ClearChat()
    {
        profile = new USER_PROFILE();
        lblNickname.text = string.Empty;
        // The list is shared game data, so clearing it also empties what other code reads there.
        GAME_DATA.listChattingList.Clear();
        SetChatContentsList();
    }

    public void AddChatMessage(CHATTING_OBJECT message)
    {
        GAME_DATA.listChattingList.Add(message);
    }

    public void SetChatContentsList()
    {
        List<CHATTING_OBJECT> list = GAME_DATA.listChattingList;
        // The count is taken once. Messages added later appear only after the next call, and the
        // callback ignores indexes outside that count.
        int count = list.Count;
        scrollView.Init(count, (UIListItem item, int index) =>
        {
            if (0 <= index && index < count)
            {
                item.Target.GetComponent<ChatContentsListObjectScript>().SetData(list[index]);
            }
        }, objPF);
    }

    /// <summary>
    /// The text is kept until the send reply adds it as the player's own bubble.
    /// </summary>
    public void ClickSend()
    {
        if (string.IsNullOrEmpty(UIInput_Message.value))
            return;

        sentMessage = UIInput_Message.value;
        UIInput_Message.value = string.Empty;
        NetworkManager.instance.GetChatSend(GAME_DATA.message_target_uid, sentMessage);
    }

    public void AddChatMyMessage()
    {
        CHATTING_OBJECT message = new CHATTING_OBJECT();
        message.sender_type = 0;
        // Uses the text kept by ClickSend, then empties it, so the same text is not added twice.
        message.chatmessage = sentMessage;
        message.date_send_utc = UtilManager.instance.GetClientTimeUTC();
        AddChatMessage(message);
        sentMessage = string.Empty;

        SetChatContentsList();
    }
}
