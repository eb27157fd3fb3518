/*
 * Fills one friend-list row from a FRIEND_OBJECT and handles its buttons. SetData picks one of
 * three views (objInfo, objDelete or objLock). Only the objInfo view caches user_uid, club_id and
 * nickname, which the click handlers then use. Delete, heart-send and slot-buy each open a popup
 * first and act in their callback only when the result is 0.
 */
using System.Globalization;
using UnityEngine;
using System.Text;
using Raldavik;

public class FriendListObjectScript : cUIScrollListBase {
	
	public UITexture texPhoto;
	public UITexture texClubPhoto;
	public UILabel lblUserLevel;
	public UILabel lblUserNickname;
	public UILabel lblUserProfile;
    public UISprite sprUserCover;
    public UILabel lblDelete;
    public BoxCollider bcUser;
    public BoxCollider bcClub;
    public GameObject objLock;
    public GameObject objDelete;
    public GameObject objInfo;

	private int status;
	private long user_uid;
	private long club_id;
	private string nickname;
	public VipIconScript vip;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetData(FRIEND_OBJECT item)
	{
		if(item == null)
		{
			return;
		}

		// The nickname test comes first, so an entry with both an empty nickname and uid 0 gets
		// status 1.
		if(string.IsNullOrEmpty(item.nickname))
		{
			status = 1;
		}
		else if(item.user_uid == 0)
		{
			status = 2;
		}
		else
		{
			status = 0;
		}

		Debug.Log(string.Format("Friend SetData : user_uid={0} nickname={1} status={2}", item.user_uid, item.nickname, status));

		// Each status activates exactly one of objInfo, objDelete and objLock and hides the other
		// two.
		if(status == 0)
		{
			NGUITools.SetActive(objInfo, true);
			NGUITools.SetActive(objDelete, false);
			NGUITools.SetActive(objLock, false);

			// Only this branch updates the cached fields. For statuses 1 and 2 they keep the
			// values of an earlier item.
			user_uid = item.user_uid;
			club_id = item.club_id;
			nickname = item.nickname;

			if(user_uid > 1000L)
			{
				bcUser.enabled = true;
			}
			else
			{
				bcUser.enabled = false;
			}
			
			if(club_id > 0)
			{
				bcClub.enabled = true;
			}
			else
			{
				bcClub.enabled = false;
			}

			StringBuilder sb = new StringBuilder();
            
            // 유저 사진
            texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);

            // 클럽 사진
            texClubPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
            PhotoManager.instance.GetPhoto(item.club_photo, texClubPhoto, (int)PhotoManager.TYPE.CLUB);

            // 성별구별
            if(item.gender == 1)
            {
                sprUserCover.color = new Color32(37, 165, 255, 255);
                lblUserNickname.color = new Color32(37, 165, 255, 255);
            }
            else
            {
                sprUserCover.color = new Color32(254, 37, 99, 255);
                lblUserNickname.color = new Color32(254, 37, 99, 255);
            }

			lblUserLevel.text = UtilManager.instance.GetLevelFromExp(item.game_exp).ToString();
			lblUserNickname.text = item.nickname;
            

            // constellation and areano are 1-based, so a value of 1 reads element 0 of each list.
            string constellation = ResourceManager.instance.listStrConstellation[item.constellation - 1];
            int age = UtilManager.instance.GetAgeFromBirth(item.birth);
            string area = ResourceManager.instance.listStrLocation[item.areano - 1];
            // Coordinates are parsed with the invariant culture, so a '.' decimal point is read
            // the same way on any device locale.
            float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            // Distances above 9999 are capped at 9999, and those from 1000 up are rounded up to
            // whole numbers, so 1234.56 becomes 1235.
            if (distance > 9999.0f)
            {
                distance = 9999.0f;
            }
            else if (distance >= 1000.0f)
            {
                distance = Mathf.Ceil(distance);

            }

            // A fractional part under 0.1 prints no decimals, so 3.04 gives "3Km". Otherwise one
            // decimal is shown, so 3.47 gives "3.5Km".
            if (distance % 1.0f < 0.1f)
            {
                sb.AppendFormat("{0:0}Km {1} {2} {3} {4}", distance, age, area, item.blood_type, constellation);
            }
            else
            {
                sb.AppendFormat("{0:0.0}Km  {1} {2} {3} {4}", distance, age, area, item.blood_type, constellation);
            }

            
		    lblUserProfile.text = sb.ToString();

			vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
		}
		else if(status == 1)
		{
			NGUITools.SetActive(objDelete, true);
			NGUITools.SetActive(objInfo, false);
			NGUITools.SetActive(objLock, false);

			// Status 1 shows only message 63 and caches no uid, so the other handlers keep acting
			// on earlier values.
			lblDelete.text = GAME_DATA.dicIngameMessage[63];
		}
		else if(status == 2)
		{
			NGUITools.SetActive(objLock, true);
			NGUITools.SetActive(objInfo, false);
			NGUITools.SetActive(objDelete, false);
		}
	}

    public void ClickFriendProfile()
    {
        NetworkManager.instance.GetProfileInfo(user_uid);
    }

    public void ClickFriendClub()
    {
        NetworkManager.instance.GetClubHome(club_id);
    }

    public void ClickFriendDelete()
    {
        int index = ListItem.Index;
        // The popup text is message 73 with the cached nickname filled in.
        PopupManager.instance.OpenPopup(string.Format(GAME_DATA.dicIngameMessage[73], nickname), PopupManager.PopupType.OK_CANCEL, OnPopupFriendDelete);
    }

    public void OnPopupFriendDelete(int res)
    {
        // Only result 0 sends the delete request, and any other result does nothing here.
        if (res == 0)
        {
            NetworkManager.instance.GetFriendDelete(user_uid);
        }
    }

    public void ClickSendHeart()
    {
        // Either daily hearts or owned hearts above zero allow sending. With neither, message 32
        // is shown instead of the confirmation.
        if(GAME_DATA.dailyHeart > 0 || GAME_DATA.heart > 0)
        {
            string strContent = string.Format(GAME_DATA.dicIngameMessage[8], nickname);
            PopupManager.instance.OpenPopup(strContent, PopupManager.PopupType.OK_CANCEL, OnPopupSendHeart);
        }
        else
        {
            PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[32]);
        }
    }

    public void OnPopupSendHeart(int res)
    {
        if (res == 0)
        {
            // One heart is sent per confirmation.
            int heartCount = 1;
            NetworkManager.instance.GetProfileHeartSend(user_uid, heartCount);
        }
    }

    public void ClickSendMessage()
    {
        // As in the chat list, the target uid is stored before the CHATTING page is loaded.
        GAME_DATA.message_target_uid = user_uid;
        MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATTING);
    }

    public void ClickLockSlot()
    {
        PopupManager.instance.OpenPopupForPayment(GAME_DATA.dicIngameMessage[79], 1, 5, OnPopupFriendSlotBuy);
    }

    private void OnPopupFriendSlotBuy(int res)
    {
        if(res == 0)
        {
            // Below 5 diamonds, message 25 offers the shop instead of sending GetFriendSlotBuy(1).
            if (GAME_DATA.diamond < 5)
            {
                PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, OnPopupGotoDiamondShop);
            }
            else
            {
                NetworkManager.instance.GetFriendSlotBuy(1);
            }
        }
    }

    private void OnPopupGotoDiamondShop(int res)
    {
        if (res == 0)
        {
            // Inside the MAIN scene the SHOP page is loaded directly. From any other scene, MAIN
            // is loaded with SHOP as its page.
            if (SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
            {
                MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, 0);
            }
            else
            {
                SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, 0);                
            }
        }
    }



}
