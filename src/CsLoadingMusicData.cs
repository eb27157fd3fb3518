using UnityEngine;
using Raldavik;

/// <summary>
/// Song loading on "Main Camera": waits for the server to allow the play, then for the result.
/// </summary>
public class CsLoadingMusicData : MonoBehaviour
{
    public UILabel lblState;

    public bool isPlayReady = false;

    /// <summary>
    /// The game start reply arrived: the play may start.
    /// </summary>
    public void GameStartConfirm()
    {
        isPlayReady = true;
        lblState.text = "PLAY";
        Debug.Log(string.Format("[CsLoadingMusicData] play start : song={0} key={1}", PLAY_DATA.song_idx, PLAY_DATA.enter_key));
    }

    /// <summary>
    /// The game result reply arrived: the result screen shows it.
    /// </summary>
    public void GoToResultConfirm()
    {
        isPlayReady = false;
        lblState.text = string.Empty;
        ResultScript.instance.SetResult();
    }

    /// <summary>
    /// stage 1: game start failed, stage 2: game result failed. Back to the music list.
    /// </summary>
    public void ServerError(int stage, int errCode)
    {
        isPlayReady = false;
        lblState.text = string.Format("ERROR {0} [{1}]", stage, errCode);
        Debug.Log("[CsLoadingMusicData] " + lblState.text);

        PopupManager.instance.OpenPopup(lblState.text);
        MainUIManager.instance.LoadPage(MainUIManager.PageID.MUSICLIST);
    }
}
