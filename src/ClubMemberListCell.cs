/*
 * Fills one scroll list row from a USER_PROFILE; gender 3 and gender 4 mark the previous-page and
 * next-page rows that ClubMemberListMaster inserts.
 */
using System.Globalization;
using UnityEngine;

public class ClubMemberListCell : cUIScrollListBase {
    public UILabel label;

    public ClubMemberListButton CML;

    public UILabel Label_UserName;
    public UILabel Label_UserInfo;
    public UILabel Label_UserLevel;
    public UITexture Texture_UserPhoto;
    public UISprite Sprite_SexCover;

	public VipIconScript vip;

    public GameObject[] Type = new GameObject[3];       //0 남, 1 여, 2 페이지버튼

    public BoxCollider boxCollider;      //페이지 버튼의 경우 터치가 안되도록

    private long User_UID;

	public void UpdateData(Raldavik.USER_PROFILE item) {
        User_UID = item.user_uid;
        
        label.text = string.Format("UserIndex:{0}", item.user_uid);

        CML.SetMemberUid(item.user_uid);

        Type[0].SetActive(false);
        Type[1].SetActive(false);
        Type[2].SetActive(false);

        // Gender 2 uses Type[1], and the page rows (3 and 4) use Type[2]. Other members use
        // Type[0].
        switch (item.gender)
        {
            case 2:
                Type[1].SetActive(true);
                break;
            case 3:
            case 4:
                Type[2].SetActive(true);
                break;
            default :
                Type[0].SetActive(true);
                break;
        }
        // Only real members, gender 2 or below, get a level, VIP level, info text and photo; page
        // rows just have their collider turned off.
        if(item.gender <= 2)
        {
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
			vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            string _locationString;
			// Coordinates arrive as strings and are parsed with the invariant culture, so a '.'
			// decimal point works on any device locale.
			float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
			// Distances over 9999 are capped at 9999, and 1000 or more are rounded up to whole
			// kilometres.
			if (distance > 9999) 
			{
				distance = 9999;
			}
			else if (distance >= 1000)
			{
				distance = Mathf.Ceil(distance);
			}
			
			// A fractional part under 0.1 prints a whole number, otherwise one decimal place: 3.05
			// gives 3Km, 2.97 gives 3.0Km, and 1234.2 is rounded up to 1235 and gives 1235Km.
			if(distance % 1 < 0.1)
			{
				_locationString = string.Format("{0:0}Km", distance);
			}
			else
			{
				_locationString = string.Format("{0:0.0}Km", distance);
			}

            // areano and constellation are 1-based, hence the -1 when indexing the resource lists.
            Label_UserInfo.text = string.Format("[000000]{0} {1}\n{2} {3} [01980c]{4}[-]", 
                UtilManager.instance.GetAgeFromBirth(item.birth), ResourceManager.instance.listStrLocation[item.areano-1],
                item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation-1], _locationString);
            if(item.gender == 1)
            {
                Sprite_SexCover.spriteName = "UserCoverBig";
                Label_UserName.text = string.Format("[25a5ff]{0}", item.nickname);
            }
            if(item.gender == 2)
            {
                Sprite_SexCover.spriteName = "UserCoverBig-girl";
                Label_UserName.text = string.Format("[ff3480]{0}", item.nickname);
            }
            // The default photo for the gender goes in first, so it stays shown unless GetPhoto
            // replaces it.
            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto);
        }
        else
        {
            boxCollider.enabled = false;
        }
	}

    public void ListObjectClick()
    {
        Debug.Log("Club List Object Cilck -> ListObjectClick() -> item.User_UID : " + User_UID);
    }
}
