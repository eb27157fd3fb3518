using UnityEngine;
using Raldavik;

/// <summary>
/// Popup for buying a song; the song is remembered until the buy reply unlocks its row.
/// </summary>
public class SongBuyPopupMaster : MonoBehaviour
{
    public UILabel lblTitle;
    public UILabel lblCost;

    private int buying_song;

    public static SongBuyPopupMaster instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void BuySong(int song)
    {
        buying_song = song;
        gameObject.SetActive(true);

        if (GAME_DATA.dicMusicList.ContainsKey(song))
        {
            lblTitle.text = GAME_DATA.dicMusicList[song].Title;
            lblCost.text = string.Format("{0}", GAME_DATA.dicMusicList[song].Cost);
        }
        NetworkManager.instance.GetSongBuy(song);
    }

    /// <summary>
    /// The song is bought: its row is unlocked and the popup closes.
    /// </summary>
    public void CallBack()
    {
        if (MusicListScript.instance != null)
        {
            MusicListScript.instance.UnlockMusic(buying_song);
        }
        buying_song = 0;
        gameObject.SetActive(false);
    }
}
