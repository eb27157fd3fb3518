/*
 * Drives the ranking screen's row of sub-tabs: it marks the tab for the current ranking page with
 * the "shop_sub_on" sprite and toggles three helper objects by club membership and friend count.
 * Each click handler resets every tab to off, asks RankUIManager to load its page and lights its
 * own tab at once. ButtonColorClear also restarts a coroutine that, 0.1 seconds later, relights
 * the tab for the page RankUIManager reports as current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Raldavik;


public class RankSubMenuTap : MonoBehaviour
{
    /// <summary>
    /// Indexes 0 to 4 map to the FRIEND, NEAR, VSCLUB, INCLUB and TOTAL tabs; index 5 is only ever
    /// reset to off.
    /// </summary>
    public UIButton[] UIButton_TapButton = new UIButton[6];
    public GameObject[] AbleObject = new GameObject[3];

    /// <summary>
    /// Set once in Awake when club_id is zero or negative and never set back to false here, so it
    /// reflects club membership at load time.
    /// </summary>
    private bool ClubIsDisable;

    /// <summary>
    /// Only the first instance to wake is kept; later ones still run but do not replace it.
    /// </summary>
    public static RankSubMenuTap instance = null;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        AbleObject[0].SetActive(true);
        AbleObject[1].SetActive(true);
        AbleObject[2].SetActive(false);

        if (GAME_DATA.club_id <= 0)
        {
            ClubIsDisable = true;
        }

    }


    // Use this for initialization
    void Start()
    {
        Debug.Log("ClubSubMenuTap -> Start()");

        StartCoroutine(TopTapButtonBright());

        ButtonColorClear();
    }


    /// <summary>
    /// The 0.1 second delay lets the tab reflect the page reported after the frame's clicks and
    /// loads; a NEAR_2 page matches no branch, so its tab stays lit only by the click handler. With
    /// no club, AbleObject[0] is hidden and AbleObject[1] shown; with a club it is the reverse.
    /// </summary>
    IEnumerator TopTapButtonBright()
    {
        yield return new WaitForSeconds(0.1f);


        //순위
        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.FRIEND)
        {
            UIButton_TapButton[0].normalSprite = "shop_sub_on";
        }

        //주변
        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR)
        {
            UIButton_TapButton[1].normalSprite = "shop_sub_on";
        }

        //클럽대항전
        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.VSCLUB)
        {
            UIButton_TapButton[2].normalSprite = "shop_sub_on";
        }

        // 클럽순위
        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.INCLUB)
        {
            UIButton_TapButton[3].normalSprite = "shop_sub_on";
        }

        //종합
        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.TOTAL)
        {
            UIButton_TapButton[4].normalSprite = "shop_sub_on";
        }


        if (ClubIsDisable == true)
        {
            AbleObject[0].SetActive(false);
            AbleObject[1].SetActive(true);
        }
        else
        {
            AbleObject[0].SetActive(true);
            AbleObject[1].SetActive(false);
        }
    }



    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every call starts another TopTapButtonBright coroutine, so Start followed by this call
    /// leaves two pending highlight passes.
    /// </summary>
    public void ButtonColorClear()
    {
        //***************************************************************
        // 랭킹 가능
        //***************************************************************	
        if (GAME_DATA.friend_count == 0)
        {
            // With zero friends this object is shown; any other count, including a negative one,
            // hides it.
            AbleObject[2].SetActive(true);
        }
        else
        {
            AbleObject[2].SetActive(false);
        }

        Debug.Log("RankSubMenuTap -> ButtonColorClear()");

        for (int i = 0; i < UIButton_TapButton.Length; i++)
        {
            UIButton_TapButton[i].normalSprite = "shop_sub_off";
        }

        StartCoroutine(TopTapButtonBright());
    }

    //순위
    public void Click_ClubTap_FriendRank()
    {
        Debug.Log("RankSubMenuTap -> Click_ClubTap_FriendRank()");

        ButtonColorClear();
        RankUIManager.instance.LoadPage(RankUIManager.PageID.FRIEND);
        // Lit right away so the tab changes without waiting for the delayed highlight pass.
        UIButton_TapButton[0].normalSprite = "shop_sub_on";
    }

    //주변
    public void Click_ClubTap_NearUser()
    {
        Debug.Log("RankSubMenuTap -> Click_ClubTap_NearUser()");

        ButtonColorClear();
        // 남자
        if (GAME_DATA.gender == 1)
        {
            RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR_2);
            UIButton_TapButton[1].normalSprite = "shop_sub_on";
        }
        // 여자
        else
        {
            RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR);
            UIButton_TapButton[1].normalSprite = "shop_sub_on";
        }
    }
    //클럽대항전
    public void Click_ClubTap_VsClub()
    {
        Debug.Log("RankSubMenuTap -> Click_ClubTap_VsClub()");

        ButtonColorClear();
        RankUIManager.instance.LoadPage(RankUIManager.PageID.VSCLUB);

        UIButton_TapButton[2].normalSprite = "shop_sub_on";
    }

    // 클럽순위
    public void Click_ClubTap_InClub()
    {
        Debug.Log("RankSubMenuTap -> Click_ClubTap_InClub()");

        ButtonColorClear();
        RankUIManager.instance.LoadPage(RankUIManager.PageID.INCLUB);

        UIButton_TapButton[3].normalSprite = "shop_sub_on";
    }

    //종합
    public void Click_ClubTap_TotalRank()
    {
        Debug.Log("RankSubMenuTap -> Click_ClubTap_TotalRank()");

        ButtonColorClear();
        RankUIManager.instance.LoadPage(RankUIManager.PageID.TOTAL);

        UIButton_TapButton[4].normalSprite = "shop_sub_on";
    }


    public void	Click_RankGuide()
    {
        // 랭킹 가이드 팝업 불러오기
        if(PopupMenuScript.instance != null){
    		// Skipped silently when no popup menu instance exists.
    		PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.RANK_GUIDE);
        }
    }

}
