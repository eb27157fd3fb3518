/*
 * Pages the club member list into a scroll view. FirstCall requests page 1 of either the normal or
 * the official member list. CallBack takes the total member count and the listClubMemberList
 * filled for the current page, works out whether this page is the first or the last, and counts
 * marker rows for the previous and next buttons. SetListItem then adds those markers and rebuilds
 * the scroll view. Page 1 holds up to 20 members and each later page up to 19, so a page has at
 * most 21 rows including markers.
 */
using UnityEngine;

public class ClubMemberListMaster : MonoBehaviour
{

    public GameObject objScrollView;
    GameObject objPF;

    int count; //스크롤뷰의 리스트 갯수( 클럽멤버이미지 포함 )

    int NowPage = 1; //첫시작페이지.

    bool ThisFirstPage = false;
    bool ThisLastPage = false;

    /// <summary>
    /// Number of members the paging arithmetic expects on the current page; it is only logged here.
    /// </summary>
    int RequestUserNumber = 0;  //실제로 서버에서 요청한 유저 숫자.

    public int GetNowPage() { return NowPage; }
    public void SetNowPage(int nowPage) { 
        NowPage = nowPage;
        Debug.Log("---->> PAGE : " + NowPage);
    }

	public void FirstCall(bool MyClubIsOfficial)
	{
		Debug.Log("ClubMemberListMaster -> FirstCall(" + MyClubIsOfficial + ")");
		if(MyClubIsOfficial == false)
		{
			NetworkManager.instance.GetClubMemberList(1);
			NowPage = 1;
			ThisFirstPage = true;
		}
		else
		{
			NetworkManager.instance.GetClubGmClubMemberList(1);
			NowPage = 1;
			ThisFirstPage = true;
		}
	}

    public void CallBack(long TotalMember)
    {
        Debug.Log("-> ClubMemberListMaster -> CallBack -> TotalMember : " + TotalMember);

        count = Raldavik.GAME_DATA.listClubMemberList.Count;

        if(NowPage == 1) // 페이지가 첫 세팅일 경우 (맨 아래 [다음 페이지]를 위한 부분을 추가. -> 총 맨버수가 20이 넘어갈 경우 -> + 1)
        {
            ThisFirstPage = true;
            if(TotalMember <= 20) // 최초 페이지 데이터는 20개
            {                
                RequestUserNumber = (int)TotalMember;
                ThisLastPage = true;
            }
            else
            {
                RequestUserNumber = 20;
                ThisLastPage = false;                
            }
        }
        else
        {
            // Later pages skip the 20 members on page 1 and 19 for each page in between. With 50
            // members, page 2 has 30 remaining and shows 19, while page 3 has 11 and is the last
            // page.
            long _remainingMembers = TotalMember - 20;
            _remainingMembers -= 19 * (NowPage-2);
            ThisFirstPage = false;
            if( _remainingMembers > 19)
            {                
                RequestUserNumber = 19;
                ThisLastPage = false;
            }
            else
            {
                RequestUserNumber = (int)_remainingMembers;
                ThisLastPage = true;
            }
        }
        Debug.Log("-> ClubMemberListMaster -> CallBack -> RequestUserNumber : " + RequestUserNumber + " ThisFirstPage:" + ThisFirstPage + " ThisLastPage:" + ThisLastPage);

		// count grows by one for each marker row that SetListItem will add.
		if(ThisFirstPage == false) { count++; }
		if(ThisLastPage == false)  { count++; }
		Debug.Log("ThisFirstPage : " + ThisFirstPage);
		Debug.Log("ThisLastPage : " + ThisLastPage);

        SetListItem();
    }

    void Awake()
    {
        // The slot prefab is loaded once here and used for every cell in both list builders.
        objPF = Resources.Load ("Prefabs/ZR_MemberListSlot") as GameObject;
    }

	void Start()
	{
		 
	}

   

    /// <summary>
    /// Adds the markers to listClubMemberList itself: a gender 3 row at index 0 and a gender 4 row
    /// at the end. The list length then matches count before the scroll view is built with one cell
    /// per index.
    /// </summary>
    void SetListItem () { 
        Debug.Log("ClubMemberListMaster -> SetListItem()  count:" + count);
        Debug.Log("GAME_DATA.listClubMemberList.Count : " + Raldavik.GAME_DATA.listClubMemberList.Count);

        for(int i = 0; i < count; ++i)
        {
            if(i == 0 && ThisFirstPage == false)
            {
                Raldavik.USER_PROFILE up = new Raldavik.USER_PROFILE();
                up.gender = 3;
                Raldavik.GAME_DATA.listClubMemberList.Insert(0, up);
            }
            else if(i == count-1 && ThisLastPage == false)
            {
                Raldavik.USER_PROFILE up = new Raldavik.USER_PROFILE();
                up.gender = 4;
                Raldavik.GAME_DATA.listClubMemberList.Add(up);
            }
        }

        UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();
        scrollView.RemoveAll();            
        // Cells are filled through this callback, which maps each scroll index straight to the
        // list entry at that index.
        scrollView.Init( count, (UIListItem item, int index) =>
          {
              ClubMemberListCell script = item.Target.GetComponent<ClubMemberListCell>();
              if(0 <= index && index < count)
              {
                  Debug.Log("ORIGINAL -> index : " + index);
                  Raldavik.USER_PROFILE up = Raldavik.GAME_DATA.listClubMemberList[index];

                  script.UpdateData(up);
              }
          }, objPF);

        scrollView.ResetPosition();

    }

    /// <summary>
    /// Shows only the given profile as a single row; listClubMemberList and the page flags are left
    /// unchanged.
    /// </summary>
    public void SettingMemberJustOne(Raldavik.USER_PROFILE up)
    {
        count = 1;

        UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();
        scrollView.RemoveAll();
        scrollView.Init(count, (UIListItem item, int index) =>
        {
            ClubMemberListCell script = item.Target.GetComponent<ClubMemberListCell>();
            if (0 <= index && index < count)
            {
                script.UpdateData(up);
            }
        }, objPF);

        scrollView.ResetPosition();
    }
}
