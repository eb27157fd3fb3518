using UnityEngine;
using Raldavik;

/// <summary>
/// Play result: what the play earned (PLAY_DATA) and the player's level and exp after it.
/// </summary>
public class ResultScript : MonoBehaviour
{
    public UILabel lblScore;
    public UILabel lblGetPoint;
    public UILabel lblGetExp;
    public UILabel lblGetMedal;
    public UILabel lblGetHeart;
    public UILabel lblLevel;
    public UILabel lblExp;

    public static ResultScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Shows the result of the play just sent.
    /// </summary>
    public void SetResult()
    {
        gameObject.SetActive(true);
        StatusBarScript.instance.UpdateStatusInfo();
        lblScore.text = string.Format("{0}", PLAY_DATA.get_score);
        lblGetPoint.text = string.Format("{0}", PLAY_DATA.get_point);
        lblGetMedal.text = string.Format("{0}", PLAY_DATA.get_medal);
        lblGetHeart.text = string.Format("{0}", PLAY_DATA.get_heart);
        ExpUpConfirmCallback();
    }

    /// <summary>
    /// The exp bonus was bought, or the result is first shown.
    /// </summary>
    public void ExpUpConfirmCallback()
    {
        lblGetExp.text = string.Format("{0}", PLAY_DATA.get_exp);
        lblLevel.text = string.Format("{0}", GAME_DATA.level);
        lblExp.text = string.Format("{0}", GAME_DATA.exp);
    }

    public void ClickExpUp()
    {
        NetworkManager.instance.GetExp50ProItemBuy(PLAY_DATA.song_idx);
    }

    public void ClickOK()
    {
        gameObject.SetActive(false);
    }
}
