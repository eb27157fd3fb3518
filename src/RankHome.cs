using UnityEngine;
using Raldavik;

/// <summary>
/// Ranking tabs and top bar, on "RankHome_Absolute". ListType is the list of
/// RankCellListMaster.SetListItem: 0 friend score, 1 friend popularity, 2 nearby boys, 11 nearby
/// girls, 3 official clubs, 4 clubs, 5/6/7 in-club score/popularity/medal, 8/9 all score/popularity,
/// 10 cash. A ranking is asked for at most once in 5 minutes; meanwhile the cached list is shown.
/// </summary>
public class RankHome : MonoBehaviour
{
    public static RankHome instance = null;

    public int ListType = 0;

    public UILabel lblTopRank;
    public UILabel lblTopLevel;
    public UILabel[] lblTopValue = new UILabel[3];     // 0 score, 1 medal, 2 popularity

    private bool requestPending = false;

    void Awake()
    {
        if (instance == null) instance = this;

        TopBarOff();
    }

    void Update()
    {
        // Asked on the next frame, so the list's Start (it finds this object) has run.
        if (requestPending)
        {
            requestPending = false;
            RequestRanking();
        }
    }

    public void OnPageChanged(RankUIManager.PageID id)
    {
        switch (id)
        {
            case RankUIManager.PageID.FRIEND:   ChangeTab(0);  break;
            case RankUIManager.PageID.FRIEND_2: ChangeTab(1);  break;
            case RankUIManager.PageID.NEAR:     ChangeTab(2);  break;
            case RankUIManager.PageID.NEAR_2:   ChangeTab(11); break;
            case RankUIManager.PageID.VSCLUB:   ChangeTab(4);  break;
            case RankUIManager.PageID.INCLUB:   ChangeTab(5);  break;
            case RankUIManager.PageID.INCLUB_2: ChangeTab(6);  break;
            case RankUIManager.PageID.TOTAL:    ChangeTab(8);  break;
            case RankUIManager.PageID.TOTAL_2:  ChangeTab(9);  break;
        }
    }

    // Tabs of the pages
    public void TabChange_FRIEND()   { RankUIManager.instance.LoadPage(RankUIManager.PageID.FRIEND); }
    public void TabChange_FRIEND_2() { RankUIManager.instance.LoadPage(RankUIManager.PageID.FRIEND_2); }
    public void TabChange_NEAR()     { RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR); }
    public void TabChange_NEAR_2()   { RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR_2); }
    public void TabChange_VSCLUB()   { RankUIManager.instance.LoadPage(RankUIManager.PageID.VSCLUB); }
    public void TabChange_GMCLUB()   { ChangeTab(3); }
    public void TabChange_INCLUB()   { RankUIManager.instance.LoadPage(RankUIManager.PageID.INCLUB); }
    public void TabChange_INCLUB_2() { RankUIManager.instance.LoadPage(RankUIManager.PageID.INCLUB_2); }
    public void TabChange_MEDAL()    { RankUIManager.instance.pageID = RankUIManager.PageID.INCLUB_2; ChangeTab(7); }
    public void TabChange_TOTAL()    { RankUIManager.instance.LoadPage(RankUIManager.PageID.TOTAL); }
    public void TabChange_TOTAL_2()  { RankUIManager.instance.LoadPage(RankUIManager.PageID.TOTAL_2); }
    public void TabChange_CASH()     { RankUIManager.instance.pageID = RankUIManager.PageID.TOTAL_2; ChangeTab(10); }

    void ChangeTab(int listType)
    {
        ListType = listType;
        TopBarOff();
        requestPending = true;
    }

    void RequestRanking()
    {
        // Type 2 is the boys' list, 11 the girls' list: the same gender's or the other's by the player's.
        bool equalGender = (ListType == 2) == (GAME_DATA.gender == 1);

        // Cool-down slot of NetworkManager: 0 friends, 1 nearby same gender, 2 nearby other gender,
        // 3..9 the list type. Cash has no slot and is asked every time.
        int slot = ListType;
        if (ListType == 0 || ListType == 1) slot = 0;
        else if (ListType == 2 || ListType == 11) slot = equalGender ? 1 : 2;
        else if (ListType == 10) slot = -1;

        if (slot >= 0)
        {
            if (NetworkManager.instance.IsRankingCallOK(slot) == false)
            {
                ServerCallback_RankingList();
                return;
            }
            NetworkManager.instance.NextRankingCallTime(slot);
        }

        switch (ListType)
        {
            case 0:
            case 1:
                NetworkManager.instance.GetFriendRanking();
                break;
            case 2:
            case 11:
                if (equalGender) NetworkManager.instance.GetFriendNearbyEqualGender();
                else NetworkManager.instance.GetFriendNearbyOtherGender();
                break;
            case 3:  NetworkManager.instance.GetGmClubRanking(); break;
            case 4:  NetworkManager.instance.GetClubRanking(); break;
            case 5:  NetworkManager.instance.GetInClubGameRanking(); break;
            case 6:  NetworkManager.instance.GetInClubPopularityRanking(); break;
            case 7:  NetworkManager.instance.GetInClubMedalRanking(); break;
            case 8:  NetworkManager.instance.GetAllGameScoreRanking(); break;
            case 9:  NetworkManager.instance.GetAllPopularityRanking(); break;
            case 10: NetworkManager.instance.GetCashRanking(); break;
        }
    }

    public void ServerCallback_RankingList()
    {
        Debug.Log("RankHome -> ServerCallback_RankingList() ListType : " + ListType);
        RankCellListMaster.instance.ChangeList(ListType);
    }

    /// <summary>
    /// Shows the top bar with the value of the slot: 0 score, 1 medal, 2 popularity.
    /// </summary>
    public void TopBarOn(int slot)
    {
        NGUITools.SetActive(lblTopRank.gameObject, true);
        NGUITools.SetActive(lblTopLevel.gameObject, true);
        for (int i = 0; i < lblTopValue.Length; i++)
        {
            NGUITools.SetActive(lblTopValue[i].gameObject, i == slot);
        }
    }

    void TopBarOff()
    {
        NGUITools.SetActive(lblTopRank.gameObject, false);
        NGUITools.SetActive(lblTopLevel.gameObject, false);
        for (int i = 0; i < lblTopValue.Length; i++)
        {
            NGUITools.SetActive(lblTopValue[i].gameObject, false);
        }
    }

    public void TopBarSetting(int level, int rank, long score, int medal, int popularity)
    {
        lblTopRank.text = rank.ToString();
        lblTopLevel.text = level.ToString();
        lblTopValue[0].text = score.ToString();
        lblTopValue[1].text = medal.ToString();
        lblTopValue[2].text = popularity.ToString();
    }
}
