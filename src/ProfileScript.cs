/*
 * Fills the profile page's labels and photo for one player from the cached
 * GAME_DATA.dicUserDetailList entry. It also sends that player's uid with the page's add-friend,
 * heart, photo-slot and refresh requests through NetworkManager. SetProfileInfo must run first,
 * since it stores the uid those requests use. When no entry is cached, the labels keep whatever
 * they showed before. The static instance points to the first ProfileScript to wake.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// A player's profile on the scene's PROFILE page, from the cached GAME_DATA.dicUserDetailList entry.
/// </summary>
public class ProfileScript : MonoBehaviour
{
    public UILabel lblNickname;
    public UILabel lblLevel;
    public VipIconScript vip;
    public UILabel lblAge;
    public UILabel lblArea;
    public UILabel lblBlood;
    public UILabel lblConstellation;
    public UILabel lblClub;
    public UILabel lblIntroduction;
    public UILabel lblPopularity;
    public UITexture texPhoto;

    private long user_uid;

    /// <summary>
    /// Set only by the first instance to wake; later instances leave it pointing at the first one.
    /// </summary>
    public static ProfileScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SetProfileInfo(long uid)
    {
        // Stored before the cache check, so the buttons and RefreshProfileInfo still act on this
        // player when no details are cached yet.
        user_uid = uid;

        if (!GAME_DATA.dicUserDetailList.ContainsKey(uid))
        {
            return;
        }
        USER_PROFILE_DETAIL user = GAME_DATA.dicUserDetailList[uid];

        lblNickname.text = user.nickname;
        // Level, VIP level and age are derived by UtilManager from the raw exp, cash_exp and birth
        // values, not sent ready-made.
        lblLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(user.exp));
        vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(user.cash_exp));
        lblAge.text = string.Format("{0}", UtilManager.instance.GetAgeFromBirth(user.birth));
        // areano and constellation are 1-based; 0 means not set.
        lblArea.text = GetName(ResourceManager.instance.listStrLocation, user.areano);
        lblBlood.text = user.blood_type;
        lblConstellation.text = GetName(ResourceManager.instance.listStrConstellation, user.constellation);
        lblClub.text = user.clubname;
        lblIntroduction.text = user.introduction;
        lblPopularity.text = string.Format("{0}", user.popularity);

        // The default photo for the gender goes on first; GetPhoto is then handed the same texture
        // together with the player's photo name.
        texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(user.gender);
        PhotoManager.instance.GetPhoto(user.photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);
    }

    /// <summary>
    /// Asks the server again for the player shown, so that an edit's new values appear; only while the page is shown.
    /// </summary>
    public void RefreshProfileInfo()
    {
        if (gameObject.activeInHierarchy)
        {
            NetworkManager.instance.GetProfileInfo(user_uid);
        }
    }

    private string GetName(List<string> names, int no)
    {
        // Turns a 1-based number into a list entry: with five names, 3 gives names[2], while 0, a
        // negative number or 6 gives an empty string.
        return (no > 0 && no <= names.Count) ? names[no - 1] : string.Empty;
    }

    public void ClickAddFriend()
    {
        NetworkManager.instance.GetFriendAdd(user_uid);
    }

    public void ClickSendHeart()
    {
        // This button always passes 1 as the second argument.
        NetworkManager.instance.GetProfileHeartSend(user_uid, 1);
    }

    public void ClickPhotoSlotBuy()
    {
        NetworkManager.instance.GetProfilePhotoSlotBuy();
    }
}
