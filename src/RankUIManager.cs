using UnityEngine;

/// <summary>
/// Page switcher of the RANK scene. Every ranking page and tab shares the ranking list page;
/// PROFILE has its own.
/// </summary>
public class RankUIManager : MonoBehaviour
{
    public enum PageID
    {
        FRIEND = 0,
        NEAR,
        NEAR_2,
        VSCLUB,
        INCLUB,
        TOTAL,
        FRIEND_2,
        INCLUB_2,
        TOTAL_2,
        PROFILE,
    }

    public static RankUIManager instance = null;

    public PageID pageID = PageID.FRIEND;

    public GameObject objRankingPage;
    public GameObject objProfilePage;

    // The player whose profile the PROFILE page asked for.
    public long profileUID;

    void Awake()
    {
        if (instance == null) instance = this;

        objProfilePage.SetActive(false);
    }

    void Start()
    {
        int page = SceneManager.instance.nextPage;
        LoadPage(page >= 0 ? (PageID)page : PageID.FRIEND);
    }

    public PageID GetCurPageID()
    {
        return pageID;
    }

    public void LoadPage(PageID id)
    {
        Debug.Log("RankUIManager -> LoadPage(" + id + ")");
        pageID = id;
        SceneManager.instance.OnPageLoaded((int)id);
        NGUITools.SetActive(objRankingPage, id != PageID.PROFILE);
        NGUITools.SetActive(objProfilePage, id == PageID.PROFILE);

        // RankHome asks for the ranking of the page.
        if (id != PageID.PROFILE && RankHome.instance != null)
        {
            RankHome.instance.OnPageChanged(id);
        }
    }

    public void SetUserProfileUID(long uid)
    {
        profileUID = uid;
    }
}
