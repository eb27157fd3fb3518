using UnityEngine;

/// <summary>
/// TITLE scene: the start button signs in with the saved account or goes to LOGIN.
/// </summary>
public class TitleManager : MonoBehaviour
{
    public static TitleManager instance = null;

    public GameObject objStart;
    public UILabel lblVersion;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        lblVersion.text = "Ver " + Raldavik.GAME_DATA.version_display;
        BackToTheTitle();
    }

    public void BackToTheTitle()
    {
        Debug.Log("TitleManager -> BackToTheTitle()");
        objStart.SetActive(true);
    }

    /// <summary>
    /// The start button hides itself while signing in; BackToTheTitle shows it again.
    /// </summary>
    public void ClickStart()
    {
        if (!string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.GetSnsId()))
        {
            objStart.SetActive(false);
            NetworkManager.instance.GetAuthInfo();
        }
        else
        {
            SceneManager.instance.LoadScene(SceneManager.SceneID.LOGIN);
        }
    }
}
