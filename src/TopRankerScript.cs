/*
 * SelectMusic shows the cached top player when there is one. Otherwise it shows the empty state
 * and requests that song's top player. UpdateTop1 redraws from the cache and falls back to
 * UpdateNobody, which blanks both labels and shows objNobody.
 */
using UnityEngine;
using Raldavik;

/// <summary>
/// The top player of the selected song, from GAME_DATA.dicMusicTop1List or asked from the server.
/// </summary>
public class TopRankerScript : MonoBehaviour
{
    public UILabel lblNickname;
    public UILabel lblScore;
    public GameObject objNobody;

    public static TopRankerScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SelectMusic(int song)
    {
        // 0 is no song selected.
        if (song <= 0)
        {
            UpdateNobody(song);
            return;
        }

        if (GAME_DATA.dicMusicTop1List.ContainsKey(song))
        {
            UpdateTop1(song);
        }
        else
        {
            UpdateNobody(song);
            NetworkManager.instance.GetMusicTop1(song);
        }
        // Sent for every positive song, whether or not the top player was cached.
        NetworkManager.instance.GetMusicTopRanker(song);
    }

    public void UpdateTop1(int song)
    {
        // Called for a song with no cached entry, it shows the empty state instead of throwing.
        if (!GAME_DATA.dicMusicTop1List.ContainsKey(song))
        {
            UpdateNobody(song);
            return;
        }

        USER_PROFILE user = GAME_DATA.dicMusicTop1List[song];
        NGUITools.SetActive(objNobody, false);
        lblNickname.text = user.nickname;
        lblScore.text = string.Format("{0}", user.gamescore);
    }

    public void UpdateNobody(int song)
    {
        NGUITools.SetActive(objNobody, true);
        lblNickname.text = string.Empty;
        lblScore.text = string.Empty;
    }
}
