using UnityEngine;
using Raldavik;

/// <summary>
/// Page switcher of the CLUB scene, on "Club". One page object per PageID; the screens hang on them.
/// </summary>
public class ClubUIManager : MonoBehaviour
{
    public enum PageID
    {
        HOME = 0,
        JOIN,
        CREATE,
        MEMBER,
        PROFILE,
    }

    public static ClubUIManager instance = null;

    public GameObject[] objPages = new GameObject[5];

    private PageID curPageID = PageID.HOME;

    // The player whose profile the PROFILE page asked for, and whether that player is in the club shown.
    public long profileUID;
    public bool profileIsMember;

    void Awake()
    {
        if (instance == null) instance = this;

        // Every page waits hidden; a screen wakes when its page is first shown.
        for (int i = 0; i < objPages.Length; i++)
        {
            objPages[i].SetActive(false);
        }
    }

    void Start()
    {
        int page = SceneManager.instance.nextPage;
        if (page >= 0)
        {
            LoadPage((PageID)page);
        }
        // ClubHome reads the cached detail of FLAG.club_home_id in its Start, so HOME needs it.
        else if (GAME_DATA.dicClubDetailList.ContainsKey(FLAG.club_home_id))
        {
            LoadPage(PageID.HOME);
        }
        else
        {
            LoadPage(PageID.JOIN);
        }
    }

    public PageID GetCurPageID()
    {
        return curPageID;
    }

    public void LoadPage(PageID id)
    {
        Debug.Log("ClubUIManager -> LoadPage(" + id + ")");
        NGUITools.SetActive(objPages[(int)curPageID], false);
        curPageID = id;
        NGUITools.SetActive(objPages[(int)id], true);
        SceneManager.instance.OnPageLoaded((int)id);
    }

    public void SetUserProfileUID(long uid, bool isMember = false)
    {
        profileUID = uid;
        profileIsMember = isMember;
    }

    /// <summary>
    /// After a join the club home is asked for again, so the cached detail shows the new member state.
    /// </summary>
    public void JoinIsDone()
    {
        NetworkManager.instance.GetClubHome(FLAG.club_home_id);
    }

    public void Button_ClubSearch_Callback(CLUB_PROFILE club)
    {
        if (curPageID != PageID.JOIN)
        {
            LoadPage(PageID.JOIN);
        }
        objPages[(int)PageID.JOIN].GetComponentInChildren<Club_JoinCreat>().ShowSearchResult(club);
    }
}
