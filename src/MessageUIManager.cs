/*
 * Keeps one page of the MESSAGE scene active and starts on the page the scene change asked for, or
 * on FRIEND. Each LoadPage hides the current page, shows the new one, reports it to SceneManager
 * and sends the request that fills it; PROFILE sends none.
 */
using UnityEngine;
using Raldavik;

/// <summary>
/// Page switcher of the MESSAGE scene. Opening a page asks the server for its list.
/// </summary>
public class MessageUIManager : MonoBehaviour
{
    public enum PageID
    {
        FRIEND = 0,
        CHATLIST = 1,
        POSTBOX = 2,
        CHATTING = 3,
        PROFILE = 4,
    }

    public static MessageUIManager instance = null;

    public GameObject[] objPages = new GameObject[5];

    private PageID curPageID = PageID.FRIEND;

    void Awake()
    {
        if (instance == null) instance = this;

        // Every page starts hidden because the first LoadPage hides only the page at curPageID, so
        // no other page stays shown.
        for (int i = 0; i < objPages.Length; i++)
        {
            objPages[i].SetActive(false);
        }
    }

    void Start()
    {
        int page = SceneManager.instance.nextPage;
        LoadPage(page >= 0 ? (PageID)page : PageID.FRIEND);
    }

    public PageID GetCurPageID()
    {
        return curPageID;
    }

    public void LoadPage(PageID id)
    {
        Debug.Log("MessageUIManager -> LoadPage(" + id + ")");
        // Only the previous page is hidden, so objPages must hold one object per PageID in enum
        // order. Loading the page that is already current hides it and then shows it again.
        NGUITools.SetActive(objPages[(int)curPageID], false);
        curPageID = id;
        NGUITools.SetActive(objPages[(int)id], true);
        SceneManager.instance.OnPageLoaded((int)id);

        switch (id)
        {
            case PageID.FRIEND:
                NetworkManager.instance.GetFriendList();
                break;
            case PageID.CHATLIST:
                NetworkManager.instance.GetChatList();
                break;
            case PageID.POSTBOX:
                NetworkManager.instance.GetPostboxList();
                break;
            case PageID.CHATTING:
                // The last conversation is cleared before the one with message_target_uid comes.
                ChatContentsListScript.instance.ClearChat();
                NetworkManager.instance.GetChatContentsList(GAME_DATA.message_target_uid);
                break;
        }
    }
}
