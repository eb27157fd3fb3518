using UnityEngine;
using Raldavik;

/// <summary>
/// Side menu, kept across scenes. Entering a club asks for its home data and then opens the CLUB scene.
/// </summary>
public class SideMenuManager : MonoBehaviour
{
    public static SideMenuManager instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void EnterClub(long club_id)
    {
        NetworkManager.instance.GetClubHome(club_id);
    }

    /// <summary>
    /// The club home data is cached by now; ClubHome reads it in its Start.
    /// </summary>
    public void CallbackClubHomeData(long club_id, int gm_club_type)
    {
        FLAG.club_home_id = club_id;
        FLAG.club_now_view_official = gm_club_type != 0;

        // Inside CLUB the scene is loaded again, so ClubHome shows the new club.
        SceneManager.instance.LoadScene(SceneManager.SceneID.CLUB);
    }
}
