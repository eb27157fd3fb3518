using UnityEngine;
using Raldavik;

/// <summary>
/// HOME page: the player's own profile and club.
/// </summary>
public class HomeScript : MonoBehaviour
{
    public UILabel lblNickname;
    public UILabel lblLevel;
    public UITexture texPhoto;
    public UILabel lblClubName;
    public UILabel lblClubMedal;

    public static HomeScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void OnEnable()
    {
        SetProfileInfo();
        SetClubInfo();

        // NetworkManager drops the request within its cool-down or without a location.
        NetworkManager.instance.GetRecommendedUsers();
    }

    public void SetProfileInfo()
    {
        lblNickname.text = GAME_DATA.nickname;
        lblLevel.text = string.Format("{0}", GAME_DATA.level);

        texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(GAME_DATA.gender);
        PhotoManager.instance.GetPhoto(GAME_DATA.photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);
    }

    public void SetClubInfo()
    {
        // No club: the club labels stay empty.
        if (GAME_DATA.club_id > 0)
        {
            lblClubName.text = GAME_DATA.clubname;
            lblClubMedal.text = string.Format("{0}", GAME_DATA.club_medal);
        }
        else
        {
            lblClubName.text = string.Empty;
            lblClubMedal.text = string.Empty;
        }
    }
}
