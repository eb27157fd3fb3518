using UnityEngine;
using Raldavik;

/// <summary>
/// HOME page list of players recommended near the player's location.
/// </summary>
public class RecommendedUsersScript : MonoBehaviour
{
    public UILabel[] lblUserNickname = new UILabel[5];
    public UILabel[] lblUserLevel = new UILabel[5];

    public static RecommendedUsersScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        SetRecommendedUsers();
    }

    public void SetRecommendedUsers()
    {
        // Rows past the list are emptied.
        for (int i = 0; i < lblUserNickname.Length; i++)
        {
            if (i < GAME_DATA.listRecommendedUsers.Count)
            {
                USER_PROFILE user = GAME_DATA.listRecommendedUsers[i];
                lblUserNickname[i].text = user.nickname;
                lblUserLevel[i].text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(user.game_exp));
            }
            else
            {
                lblUserNickname[i].text = string.Empty;
                lblUserLevel[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// res is a GPSManager.GPSResult; only a good fix asks for players.
    /// </summary>
    public void OnLocationComplete(int res)
    {
        if (res == (int)GPSManager.GPSResult.OK)
        {
            NetworkManager.instance.GetRecommendedUsers();
        }
    }

    public void ClickUser(int index)
    {
        if (index < GAME_DATA.listRecommendedUsers.Count)
        {
            NetworkManager.instance.GetProfileInfo(GAME_DATA.listRecommendedUsers[index].user_uid);
        }
    }
}
