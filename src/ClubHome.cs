/*
 * Shows one club's home screen from its cached dicClubDetailList entry and keeps that cache and
 * the screen's labels in step with later edits. Start runs SetClubHomeData, which copies the
 * numbers into the INT_ fields, fills the five bottom profile slots and decides master and
 * own-club state. It then calls DataVisualSetting to style the slots and the master menu. Update
 * drives two frame counters: NumberAnimation counts the three numbers up, and nowAniPro slides the
 * master menu; other methods restart either one by setting its counter back to 0. The photo, intro
 * and medal completion methods write the new value into the cache before redrawing.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Home screen for the club whose id is in Raldavik.FLAG.club_home_id. It fills its labels from the
/// cached dicClubDetailList entry, then animates the rank and medal numbers and the master menu
/// slide once per frame in Update.
/// </summary>
public class ClubHome : MonoBehaviour
{
    /// <summary>
    /// The five slots use the same index in every array here: 0 master_user, 1 game_1st_user, 2
    /// medal_1st_user, 3 popularity_1st_user, 4 popularity_2nd_user, as SetClubHomeData fills them.
    /// </summary>
    public GameObject[] BottomDisplayObj = new GameObject[5];    //클럽 소개 하단 5명
    public UITexture[] BottomDisplayUit = new UITexture[5];
    public UIButton[] BottomDisplayPan  = new UIButton[5];
    public UISprite[] BottomDisplayPan2 = new UISprite[5];
    public UILabel[] BottomDisplayLab   = new UILabel[5];

    public GameObject OnOff;
    public GameObject ClubMasterMenu;           //클럽장 메뉴
    public GameObject ClubMasterMenu_Open;
    public GameObject ClubMasterMenu_Close;
    /// <summary>
    /// Set in SetClubHomeData when slot 0's uid equals the account uid; DataVisualSetting reads it
    /// to decide whether the master menu is shown.
    /// </summary>
    private bool ImClubMaster    = false;
    /// <summary>
    /// Set when the viewed club_id equals GAME_DATA.club_id; it chooses the donate or the join
    /// button, sets the tab state and is passed along with profile lookups.
    /// </summary>
    private bool ThisMyClub      = false;       //현재의 클럽이 나의 클럽이면

    public GameObject ClubMemberLimit;          //회원제한버튼

    public UITexture MainPhoto;             //클럽 사진
    public UILabel[] ClubMainNumber = new UILabel[6];       //클럽 정보 숫자
    public GameObject ClubMasterButObj;     // 클럽장일때만 보이는 UI 들 껐다 켰다 하는용도
    public GameObject NoticeMoreObj;        // 공지사항 더보기 UI 껐다 켰다 하는용도
    public UISprite ClubMemberMax;          // 인원 제한을 사용할 경우 표시해주는 UI
    /// <summary>
    /// Filled from the slot profiles in SetClubHomeData; a null profile leaves that slot's entries
    /// as they were.
    /// </summary>
    private long[] BotDis_Uid       = new long[5]; //클럽 소개 하단 5명 Uid
    private bool[] BotDis_IsMan     = new bool[5]; //클럽 소개 하단 5명 성별
    private string[] BotDis_Name    = new string[5]; //클럽 소개 하단 5명 닉네임
    private string[] BotDis_Photo   = new string[5]; //클럽 소개 하단 5명 사진

    /// <summary>
    /// Sets the direction of the master menu slide; because it starts true and nowAniPro starts at
    /// 0, the first 30 frames slide the menu out to x 350.
    /// </summary>
    private bool nowClosing = true;
    private string PhotoString = string.Empty;

    public GameObject MyClubRanking;
    public GameObject Button_ClubMedalDonate;   //클럽 하단의 클럽 메달 기부 버튼
    public GameObject Button_ClubJoin;          //클럽 하단의 클럽 가입 버튼
    /// <summary>
    /// Frame counter for the number count-up, running from 0 to 64; at 63 and above the exact
    /// values are shown.
    /// </summary>
    private int NumberAnimation = 0;
    private int INT_ClubRank    = 0;
    private Int64 INT_ClubMedal = 0;
    private int INT_RankInClub  = 0;

    public GameObject objClubIntro;
    
    public static ClubHome instance = null;
    void Awake()
    {
        // The first ClubHome to wake becomes the shared instance, and a later one leaves it
        // unchanged.
        if(instance == null) instance = this;
        OnOff.SetActive(false);
    }
    
	void Start () 
    {
        SetClubHomeData();
    }

    // ClubMainUI -> Button_EditIntroduction() 에서 수정완료를 시행하면 이쪽으로 들어옴
    public void ClubIntroEdit(string Intro)
    {
        Debug.Log("ClubHome -> ClubIntroEdit() : " + Intro);

        // Label 1 holds the introduction, and the cached entry of the club being viewed is updated
        // as well so OpenClubIntro shows the new text.
        ClubMainNumber[1].text = Intro;
        Raldavik.GAME_DATA.dicClubDetailList[Raldavik.FLAG.club_home_id].introduction = Intro;
    }

    private void SetClubHomeData()
    {
        long _clubid = Raldavik.FLAG.club_home_id;
        Debug.Log("ClubHome -> SetClubHomeData() -> _clubid : " + _clubid);

		// The dictionary indexer throws if this id has no cached detail, so the entry must be
		// loaded before this screen starts.
		Raldavik.CLUB_PROFILE_DETAIL _clubDetail = Raldavik.GAME_DATA.dicClubDetailList[_clubid];

		NGUITools.SetActive( objClubIntro, false );

        ClubMainNumber[0].text = _clubDetail.clubname;
        ClubMainNumber[1].text = _clubDetail.introduction;
        ClubMainNumber[2].text = "" + _clubDetail.member_count + " 名";
        // Only the target numbers are stored here; labels 3 to 5 get their text from
        // NumberAnimationPro on later frames.
        INT_ClubRank           = Convert.ToInt32(_clubDetail.club_rank);
        INT_ClubMedal          = Convert.ToInt64(_clubDetail.medal);
        INT_RankInClub         = Convert.ToInt32(_clubDetail.myclub_rank);
        Debug.Log("=====================================> InClubMyRank (myclub_rank) : " + INT_RankInClub);

		//클럽 회원제한 버튼은 가입전에는 안보이게. 클럽 메달 전시, 기부버튼과 동일 기준.
		if( Raldavik.FLAG.club_now_view_official ) {
            
            ClubMemberLimit.SetActive(false);
        }
        else {

            ClubMemberLimit.SetActive(true);
        }

        #region 하단 다섯명!   
        // The instance made here is replaced on every pass, since i runs from 0 to 4 and each case
        // assigns one of the club profile fields.
        Raldavik.USER_PROFILE _BotProfile = new Raldavik.USER_PROFILE();
        for(int i = 0; i < BotDis_IsMan.Length; ++i)
        {
            switch(i)
            {
            case 0:
                _BotProfile = _clubDetail.master_user;
                break;
            case 1:
                _BotProfile = _clubDetail.game_1st_user;
                break;
            case 2:
                _BotProfile = _clubDetail.medal_1st_user;
                break;
            case 3:
                _BotProfile = _clubDetail.popularity_1st_user;
                break;
            case 4:
                _BotProfile = _clubDetail.popularity_2nd_user;
                break;
            }

            Debug.Log($"@@ GAME_DATA.dicClubDetailList[_clubid].popularity_1st_user : {_clubDetail.popularity_1st_user}");
            Debug.Log($"@@ GAME_DATA.dicClubDetailList[_clubid].popularity_2nd_user : {_clubDetail.popularity_2nd_user}");

            // A missing profile hides its slot.
            if( _BotProfile == null)
            {
                BottomDisplayObj[i].SetActive(false);
            }
            else
            {
                BottomDisplayObj[i].SetActive(true);

                // Only gender 1 counts as male; every other value, 0 included, gets the second
                // styling in DataVisualSetting.
                BotDis_IsMan[i]     = false;
                if(_BotProfile.gender == 1) BotDis_IsMan[i] = true;
                BotDis_Uid[i]       = _BotProfile.user_uid;
                BotDis_Name[i]      = _BotProfile.nickname;
                BotDis_Photo[i]     = _BotProfile.photo;

                Debug.Log("ClubHome -------------------------------> [" + i + "] profile.gender : " + _BotProfile.gender);
            }
        }
        // Whoever fills slot 0 is treated as the master, so master rights rest on master_user's
        // uid.
        if(BotDis_Uid[0] == Raldavik.ACCOUNT_DATA.user_uid)
        {
            ImClubMaster = true;
        }

        if(_clubDetail.club_id == Raldavik.GAME_DATA.club_id)
        {
            ThisMyClub = true;
        }
        #endregion

        if(ThisMyClub)
        {
            MyClubRanking.SetActive( true     );
            Button_ClubMedalDonate.SetActive(true);
            Button_ClubJoin.SetActive(false);          //나의 클럽일 경우 가입버튼을 끔

            //#####   나의 클럽을 보고 있을 경우 Raldavik.GAME_DATA 데이터 동기화   #####//
            Raldavik.GAME_DATA.clubname             = _clubDetail.clubname;
            Raldavik.GAME_DATA.club_photo           = _clubDetail.club_photo;
            Raldavik.GAME_DATA.club_member_count    = _clubDetail.member_count;
            Raldavik.GAME_DATA.club_medal           = _clubDetail.medal;
            Raldavik.GAME_DATA.club_rank            = _clubDetail.club_rank;
            Raldavik.GAME_DATA.club_myrank          = _clubDetail.myclub_rank;           
            //#####   나의 클럽을 보고 있을 경우 Raldavik.GAME_DATA 데이터 동기화   #####//


        }
        else
        {
            MyClubRanking.SetActive( false     );
            Button_ClubMedalDonate.SetActive(false);
            Button_ClubJoin.SetActive(true);        //내 클럽이 아니면 가입버튼을 키고, 기부버튼을 끔
        }

        //클럽리스트 버튼의 색깔들 정리
        ClubSubMenuTap subMenuTap = GameObject.Find("SubMenu_ClubTap").transform.GetComponent<ClubSubMenuTap>();
        // SetTopTap gets the same own-club flag, so the tab state matches the buttons chosen
        // above.
        subMenuTap.SetTopTap(ThisMyClub);

        //메인 사진 없을 경우 -> 없는거 표시
        MainPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
        // The default club texture goes in first, so it stays shown unless GetPhoto replaces it.
        PhotoManager.instance.GetPhoto(_clubDetail.club_photo, MainPhoto,(int)PhotoManager.TYPE.CLUB);

        // DataVisualSetting has to run after the loop because it reads the BotDis arrays and
        // ImClubMaster set above.
        DataVisualSetting();
        StartCoroutine(NewMemberDisplay(_clubid));
    }
	/// <summary>
	/// After 0.9 seconds it reads the cached entry again and passes only the first new_member to
	/// NewMemberScript; an empty array shows nothing.
	/// </summary>
	IEnumerator NewMemberDisplay(long clubid){
		yield return new WaitForSeconds(0.9f);
		if(Raldavik.GAME_DATA.dicClubDetailList[clubid].new_member.Length >0){
			NewMemberScript.instance.SetNewMember(Raldavik.GAME_DATA.dicClubDetailList[clubid].new_member[0]);
		}
	}
    /// <summary>
    /// Called once per frame from Update; each label shows NumberAnimation/63 of its target,
    /// truncated, because 0.01587301 is just under 1/63. For example, a medal count of 100 at frame
    /// 10 gives 15.87, shown as 15. Frames 63 and 64 write the exact values, and after that the
    /// method returns early until the counter is set back to 0.
    /// </summary>
    void NumberAnimationPro()
    {
        if(NumberAnimation >= 64)
            return;

        NumberAnimation++;

        if(NumberAnimation >= 63)
        {
            ClubMainNumber[3].text = "" + INT_ClubRank;
            ClubMainNumber[4].text = "" + INT_ClubMedal;
            ClubMainNumber[5].text = "" + INT_RankInClub;
        }
        else
        {
            ClubMainNumber[3].text = "" + (int)(NumberAnimation * 0.01587301f * INT_ClubRank);
            ClubMainNumber[4].text = "" + (int)(NumberAnimation * 0.01587301f * INT_ClubMedal);
            ClubMainNumber[5].text = "" + (int)(NumberAnimation * 0.01587301f * INT_RankInClub);
        }
    }

    /// <summary>
    /// Styles all five slots from BotDis_IsMan. Gender 1 gets the blue name tag, UserCoverBig and
    /// default photo 1. The others get the pink tag, UserCoverBig-girl and default photo 2. Then
    /// GetPhoto is asked for the slot's own photo.
    /// </summary>
    private void DataVisualSetting()
    {
        Debug.Log("[ClubUIManager] Start");
        for(int i = 0; i < 5; ++i)
        {
            if(BotDis_IsMan[i] == true)
            {
                BottomDisplayLab[i].text = "[25a5ff]" + BotDis_Name[i];
                BottomDisplayPan[i].normalSprite  = "UserCoverBig";
                BottomDisplayPan2[i].spriteName  = "UserCoverBig";
                BottomDisplayUit[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(1);
            }
            else
            {
                BottomDisplayLab[i].text = "[ff3480]" + BotDis_Name[i];
                BottomDisplayPan[i].normalSprite  = "UserCoverBig-girl";
                BottomDisplayPan2[i].spriteName  = "UserCoverBig-girl";
                BottomDisplayUit[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(2);
            }

            PhotoManager.instance.GetPhoto(BotDis_Photo[i], BottomDisplayUit[i]);
        }
        // Only the master sees ClubMasterMenu; both branches show the open button and hide the
        // close button.
        if(ImClubMaster == true)
        {
            ClubMasterMenu.SetActive( true       );
            ClubMasterMenu_Open.SetActive( true  );
            ClubMasterMenu_Close.SetActive( false );
        }
        else
        {
            ClubMasterMenu.SetActive( false      );
            ClubMasterMenu_Open.SetActive( true  );
            ClubMasterMenu_Close.SetActive( false );
        }
    }

    /// <summary>
    /// Setting nowAniPro to 0 restarts the 30-frame slide from its start position in the new
    /// direction, even while a slide is still running.
    /// </summary>
    public void Button_ClubMasterMenuOpen()
    {
        nowClosing = false;
        nowAniPro  = 0;
    }

    public void Button_ClubMasterMenuClose()
    {
        nowClosing = true;
        nowAniPro  = 0;
    }
    int nowAniPro = 0;
    /// <summary>
    /// Moves the menu's x position linearly over 30 frames: closing goes from 0 to 350 and opening
    /// from 350 to 0, so at step 15 it sits at 175. The open and close buttons swap only on the
    /// last step.
    /// </summary>
    void ClubMasterMenuAnimationPro()
    {
        if(nowAniPro >= 30)
            return;

        nowAniPro++;
        if(nowClosing == true)
        {
            ClubMasterMenu.transform.localPosition =  new Vector3(0+350*(nowAniPro/30.0f), 0, 0);
            
            if(nowAniPro >= 30)
            {
                ClubMasterMenu_Open.SetActive( true  );
                ClubMasterMenu_Close.SetActive( false );
            }
        }
        else
        {
            ClubMasterMenu.transform.localPosition =  new Vector3(350 - 350*(nowAniPro/30.0f), 0, 0);
            
            if(nowAniPro >= 30)
            {
                ClubMasterMenu_Open.SetActive( false );
                ClubMasterMenu_Close.SetActive( true );
            }
        }
    }
    /// <summary>
    /// Both animations advance one step per rendered frame, so their speed follows the frame rate.
    /// </summary>
    void Update()
    {
        NumberAnimationPro();
        ClubMasterMenuAnimationPro();
    }

    public void ButtonUserInfo_1()
    {
        Debug.Log("ButtonUserInfo_1 UID:" + BotDis_Uid[0]);
        UserProfileInClub(BotDis_Uid[0], 0);
    }
    public void ButtonUserInfo_2()
    {
        Debug.Log("ButtonUserInfo_2 UID:" + BotDis_Uid[1]);
        UserProfileInClub(BotDis_Uid[1], 1);
    }
    public void ButtonUserInfo_3()
    {
        Debug.Log("ButtonUserInfo_3 UID:" + BotDis_Uid[2]);
        UserProfileInClub(BotDis_Uid[2], 2);
    }
    public void ButtonUserInfo_4()
    {
        Debug.Log("ButtonUserInfo_4 UID:" + BotDis_Uid[3]);
        UserProfileInClub(BotDis_Uid[3], 3);
    }
    public void ButtonUserInfo_5()
    {
        Debug.Log("ButtonUserInfo_5 UID:" + BotDis_Uid[4]);
        UserProfileInClub(BotDis_Uid[4], 4);
    }

    /// <summary>
    /// _number is only logged; the uid and the own-club flag go to ClubUIManager before the profile
    /// request is sent.
    /// </summary>
    void UserProfileInClub(long _uid, int _number)
    {
        Debug.Log("ClubHome -> UserProfileInClub( " + _uid + " , " + _number + " )");        
        ClubUIManager.instance.SetUserProfileUID(_uid, ThisMyClub);
        NetworkManager.instance.GetProfileInfo(_uid);
    }
	public void Button_ClubIntroEdit()
    {
        Debug.Log("ClubHome -> Button_ClubIntroEdit");
		PopupMenuScript.instance.LoadMenu( PopupMenuScript.MenuID.CLUB_INTRO );
    }

    public void Button_ClubPhotoEdit()
    {
        Debug.Log("ClubHome -> Button_ClubPhotoEdit");
        // OnRegisterPhoto receives the popup's result.
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[24], PopupManager.PopupType.OK_CANCEL, OnRegisterPhoto);
    }
    
    /// <summary>
    /// A result of 0 opens the device gallery; any other result does nothing.
    /// </summary>
    private void OnRegisterPhoto(int res)
    {
        if(res == 0)
        {
            Debug.Log("PhotoManager.instance.OpenGalleryOfDevice(1, 1);");
            PhotoManager.instance.OpenGalleryOfDevice(1, 1);
        }
    }
    
    /// <summary>
    /// Writes the uploaded photo name into GAME_DATA and, when an entry exists, into the cache
    /// entry of the account's own club. It then reloads MainPhoto and shows message 53.
    /// </summary>
    public void PhotoUpLoadCompleted(string _photo)
    {
        Debug.Log("ClubHome -> PhotoUpLoadCompleted(" + _photo + ")");

        PhotoString = _photo;

        Raldavik.GAME_DATA.club_photo = PhotoString;

        if(Raldavik.GAME_DATA.dicClubDetailList.ContainsKey(Raldavik.GAME_DATA.club_id))
        {
            Raldavik.GAME_DATA.dicClubDetailList[Raldavik.GAME_DATA.club_id].club_photo = PhotoString;
        }

        PhotoManager.instance.GetPhoto(PhotoString, MainPhoto,(int)PhotoManager.TYPE.CLUB);

        // 등록완료 후 팝업설정 변경
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[53]);
    }

    /// <summary>
    /// Writes into the cache entry of the club being viewed, then shows the default club texture
    /// until GetPhoto supplies the saved one.
    /// </summary>
    public void ClubPhotoEditComplete(string savingName)
    {
        Debug.Log("ClubHome -> ClubPhotoEditComplete()");

        Raldavik.GAME_DATA.dicClubDetailList[Raldavik.FLAG.club_home_id].club_photo = savingName;

        MainPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
        PhotoManager.instance.GetPhoto(Raldavik.GAME_DATA.dicClubDetailList[Raldavik.FLAG.club_home_id].club_photo, MainPhoto,(int)PhotoManager.TYPE.CLUB);
    }

    /// <summary>
    /// Amount set by ClubMedalDonateButton before its network request, and read by
    /// ClubMedalDonateComplete.
    /// </summary>
    int SentDonateMedal = 0;

    public void SetSentDonateMedal(int _sentMedal)
    {
        SentDonateMedal = _sentMedal;
    }

    /// <summary>
    /// Adds SentDonateMedal to the cached medal total of the account's own club, so 500 plus 20
    /// gives 520. Setting NumberAnimation to 0 then counts label 4 and the other two numbers up
    /// again from zero to their totals.
    /// </summary>
    public void ClubMedalDonateComplete()
    {
        Debug.Log("ClubHome -> ClubMedalDonateComplete() // 기부한 메달 : " + SentDonateMedal + "개 //");

        Raldavik.GAME_DATA.dicClubDetailList[Raldavik.GAME_DATA.club_id].medal += SentDonateMedal;

        INT_ClubMedal = Convert.ToInt64(Raldavik.GAME_DATA.dicClubDetailList[Raldavik.GAME_DATA.club_id].medal);
        ClubMainNumber[4].text = "" + INT_ClubMedal;

        NumberAnimation = 0;
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[54]);
    }

    //버튼 연결이라 인스펙터 연결안해도 됨
    public void OpenClubIntro()
    {   
        // objClubIntro is activated before the GameObject.Find call, which only returns active
        // objects.
        NGUITools.SetActive( objClubIntro, true );
        UILabel intro = GameObject.Find( "ClubIntroDetailUiLabel"         ).transform.GetComponent<UILabel>();
        intro.text = Raldavik.GAME_DATA.dicClubDetailList[Raldavik.FLAG.club_home_id].introduction;
    }

    //버튼 연결이라 인스펙터 연결안해도 됨
    public void CloseClubIntro()
    {
        NGUITools.SetActive( objClubIntro, false );
    }
}
