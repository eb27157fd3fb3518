/*
 * Fills one chat-list row from a CHAT_OBJECT and handles its taps. SetData caches user_uid and
 * club_id, and every Click handler later acts on those cached values. They therefore refer to the
 * last non-null item passed in, and are 0 before any SetData.
 */
using UnityEngine;
using System.Text;
using Raldavik;

public class ChatListObjectScript : cUIScrollListBase {
	
	public UITexture texPhoto;
	public UITexture texClubPhoto;
	public UILabel lblUserLevel;
	public UILabel lblUserNickname;
	public UILabel lblUserProfile;
    public UISprite sprUserCover;
    public BoxCollider bcUser;
    public BoxCollider bcClub;
    public GameObject objNew;

	private long user_uid;
	private long club_id;
	public VipIconScript vip;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetData(CHAT_OBJECT item)
	{
		if(item == null)
		{
			return;
		}

		user_uid = item.user_uid;
		club_id = item.club_id;

		// Only uids above 1000 get a clickable user collider, so 1000 or below disables profile
		// taps.
		if(user_uid > 1000L)
		{
			bcUser.enabled = true;
		}
		else
		{
			bcUser.enabled = false;
		}
		
		// Club taps are enabled only for a positive club_id.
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

        // The objNew marker follows isNew on every call, so a reused row drops an earlier marker.
        if (item.isNew)
        {
            NGUITools.SetActive(objNew, true);
        }
        else
        {
            NGUITools.SetActive(objNew, false);
        }

		vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
	}

    public void ClickChatting()
    {
        // Setting the target before LoadPage means the page opens with this row's uid already in
        // GAME_DATA.
        GAME_DATA.message_target_uid = user_uid;
        MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATTING);
    }

    public void ClickFriendProfile()
    {
        NetworkManager.instance.GetProfileInfo(user_uid);
    }

    public void ClickFriendClub()
    {
        NetworkManager.instance.GetClubHome(club_id);
    }

    public void ClickDeleteChatBox()
    {
        // DeleteChatBox runs only when ChatListScript.instance exists, but the row's ListItem is
        // removed from the parent UIScrollView2 in either case.
        if(ChatListScript.instance != null)
        {
            ChatListScript.instance.DeleteChatBox(user_uid);
        }

        gameObject.GetComponentInParent<UIScrollView2>().RemoveItem(ListItem);
    }
}
