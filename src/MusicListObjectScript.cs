using UnityEngine;
using Raldavik;

/// <summary>
/// One row of the music list (MusicListObject prefab). The row's name is its grid index.
/// </summary>
public class MusicListObjectScript : MonoBehaviour
{
    public UISprite sprSelect;
    public GameObject objLock;
    public GameObject objDownload;
    public UILabel lblTitle;
    public UILabel lblSinger;
    public UILabel lblLevel;
    public UILabel lblRank;

    public void SetData(MUSIC_OBJECT item)
    {
        lblTitle.text = item.Title;
        lblSinger.text = item.Singer;
        lblLevel.text = string.Format("{0}", item.Normal);
        lblRank.text = item.myPlayRank > 0 ? string.Format("{0}", item.myPlayRank) : string.Empty;

        sprSelect.alpha = item.isSelected ? 1f : 0f;

        // Open when bought, free, or while a song voucher runs.
        bool isOpen = item.buyID > 0 || item.Cost == 0 || GAME_DATA.song_voucher_utc > UtilManager.instance.GetClientTimeUTC();
        NGUITools.SetActive(objLock, !isOpen);
        NGUITools.SetActive(objDownload, isOpen && !item.isDownloaded);
    }

    // A tap on the row selects its song.
    void OnClick()
    {
        MusicListScript.instance.ClickMusicObject(gameObject);
    }
}
