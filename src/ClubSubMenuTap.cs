using UnityEngine;
using Raldavik;

/// <summary>
/// Tabs of the CLUB scene, on "SubMenu_ClubTap": 0 my club, 1 members, 2 club list.
/// </summary>
public class ClubSubMenuTap : MonoBehaviour
{
    public UIButton[] UIButton_TapButton = new UIButton[3];

    /// <summary>
    /// One's own club lights "my club"; any other club shown belongs to the club list.
    /// </summary>
    public void SetTopTap(bool isMyClub)
    {
        LightTab(isMyClub ? 0 : 2);
    }

    void LightTab(int index)
    {
        for (int i = 0; i < UIButton_TapButton.Length; i++)
        {
            UIButton_TapButton[i].normalSprite = (i == index) ? "shop_sub_on" : "shop_sub_off";
        }
    }

    public void Click_ClubTap_MyClub()
    {
        // Without a club there is no home to open; the club list is shown.
        if (GAME_DATA.club_id > 0)
        {
            NetworkManager.instance.GetClubHome(GAME_DATA.club_id);
        }
        else
        {
            Click_ClubTap_ClubList();
        }
    }

    public void Click_ClubTap_Member()
    {
        LightTab(1);
        ClubUIManager.instance.LoadPage(ClubUIManager.PageID.MEMBER);
        GameObject.Find("UserList").GetComponent<ClubMemberListMaster>().FirstCall(FLAG.club_now_view_official);
    }

    public void Click_ClubTap_ClubList()
    {
        LightTab(2);
        ClubUIManager.instance.LoadPage(ClubUIManager.PageID.JOIN);
    }
}
