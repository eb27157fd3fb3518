using UnityEngine;
using Raldavik;

/// <summary>
/// Switches the MAIN scene's pages. One page object per PageID; only the current one is active.
/// </summary>
public class MainUIManager : MonoBehaviour
{
    public enum PageID
    {
        HOME = 0,
        MUSICLIST,
        MUSICINFO,
        PROFILE,
        SHOP,
        SPIRIT
    }

    public GameObject[] objPages = new GameObject[6];

    private PageID curPageID = PageID.HOME;

    public static MainUIManager instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        // The kept bars show what the lobby reply brought before this scene was built.
        StatusBarScript.instance.UpdateStatusInfo();
        SubMenuScript.instance.UpdateSubtitle();

        // A page asked for by the scene change wins.
        if (SceneManager.instance.nextPage >= 0)
        {
            LoadPage((PageID)SceneManager.instance.nextPage, SceneManager.instance.nextSubPage);
        }
        else
        {
            LoadPage(PageID.HOME);
        }

        // The first MAIN after a login shows the day's notices (and then the events).
        if (GAME_DATA.isFirstStep)
        {
            GAME_DATA.isFirstStep = false;
            NetworkManager.instance.GetPopupNotice();
        }
    }

    public PageID GetCurPageID()
    {
        return curPageID;
    }

    /// <summary>
    /// sub is the shop category when the page is SHOP.
    /// </summary>
    public void LoadPage(PageID id, int sub = 0)
    {
        for (int i = 0; i < objPages.Length; i++)
        {
            NGUITools.SetActive(objPages[i], i == (int)id);
        }
        curPageID = id;
        SceneManager.instance.OnPageLoaded((int)id);

        switch (id)
        {
            case PageID.MUSICLIST:
                // Rows are redrawn with the latest play ranks, then the last song is selected again.
                if (MusicListScript.instance != null)
                {
                    MusicListScript.instance.SetPlayRankMusicObject();
                    MusicListScript.instance.UpdateAllMusicDisplayObject();
                    MusicListScript.instance.RestoreSelection(PLAY_DATA.song_idx);
                }
                break;
            case PageID.SHOP:
                ShopScript.instance.ClickCategory(sub);
                break;
            case PageID.SPIRIT:
                NetworkManager.instance.GetCardList();
                break;
        }
    }
}
