using UnityEngine;
using Raldavik;

/// <summary>
/// Currencies bar at the top, kept across scenes.
/// </summary>
public class StatusBarScript : MonoBehaviour
{
    public UILabel lblPoint;
    public UILabel lblDiamond;
    public UILabel lblHeart;
    public UILabel lblNote;
    public UILabel lblMedal;

    public static StatusBarScript instance = null;

    void Awake()
    {
        // The first instance survives scene loads. Later copies destroy their GameObject.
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

    void Start()
    {
        UpdateStatusInfo();
    }

    public void UpdateStatusInfo()
    {
        lblPoint.text = string.Format("{0}", GAME_DATA.point);
        lblDiamond.text = string.Format("{0}", GAME_DATA.diamond);
        // Bought hearts and the free daily hearts are shown as one count.
        lblHeart.text = string.Format("{0}", GAME_DATA.heart + GAME_DATA.dailyHeart);
        lblNote.text = string.Format("{0}", GAME_DATA.notesymbols);
        lblMedal.text = string.Format("{0}", GAME_DATA.medal);
    }
}
