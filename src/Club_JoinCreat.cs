using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Raldavik;

/// <summary>
/// Club list, official clubs and search, on "ClubJoin" (JOIN page). One line a club: id, name,
/// members, medals.
/// </summary>
public class Club_JoinCreat : MonoBehaviour
{
    public UILabel lblClubList;
    public UILabel lblGmClubList;
    public UILabel lblSearchResult;

    void OnEnable()
    {
        lblSearchResult.text = string.Empty;
        NetworkManager.instance.GetClubList(1);
        NetworkManager.instance.GetClubGmClubList();
    }

    public void GetClubListFeedback(bool normalList)
    {
        if (normalList)
        {
            lblClubList.text = ClubLines(GAME_DATA.listClubList);
        }
        else
        {
            lblGmClubList.text = ClubLines(GAME_DATA.listGmClubList);
        }
    }

    public void ShowSearchResult(CLUB_PROFILE club)
    {
        lblSearchResult.text = ClubLine(club);
    }

    public void ClickSearch(string name)
    {
        if (string.IsNullOrEmpty(name))
            return;

        NetworkManager.instance.GetClubSearch(name);
    }

    /// <summary>
    /// The join reply looks the club up by GAME_DATA.joining_club_id, then takes FLAG.club_home_id
    /// as the player's club and opens its home.
    /// </summary>
    public void ClickJoin(long club_id)
    {
        GAME_DATA.joining_club_id = club_id;
        FLAG.club_home_id = club_id;
        NetworkManager.instance.GetClubJoin(club_id);
    }

    string ClubLines(List<CLUB_PROFILE> list)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 0) sb.Append("\n");
            sb.Append(ClubLine(list[i]));
        }
        return sb.ToString();
    }

    string ClubLine(CLUB_PROFILE club)
    {
        return string.Format("{0} {1} {2} 名 {3}", club.club_id, club.clubname, club.member_count, club.medal);
    }
}
