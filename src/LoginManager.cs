using UnityEngine;
using Raldavik;

/// <summary>
/// LOGIN scene: the sign-in page and the new profile page.
/// </summary>
public class LoginManager : MonoBehaviour
{
    public enum PageID
    {
        WEIBOLOGIN,
        NEWPROFILE,
    }

    public static LoginManager instance = null;

    /// <summary>
    /// One page object per PageID, in its order.
    /// </summary>
    public GameObject[] objPage = new GameObject[2];

    public UIInput inputNickname;
    public UIInput inputGender;
    public UIInput inputBirth;
    public UIInput inputArea;
    public UIInput inputBloodType;
    public UIInput inputConstellation;

    /// <summary>
    /// Set by the server's nickname check; a profile is created only after it.
    /// </summary>
    public bool isNicknameOK = false;

    private PageID curPageID = PageID.WEIBOLOGIN;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        if (SceneManager.instance.nextPage >= 0)
        {
            LoadPage((PageID)SceneManager.instance.nextPage);
        }
        else
        {
            LoadPage(PageID.WEIBOLOGIN);
        }
    }

    public PageID GetCurPageID()
    {
        return curPageID;
    }

    public void LoadPage(PageID id)
    {
        Debug.Log("LoginManager -> LoadPage(" + id + ")");
        curPageID = id;
        SceneManager.instance.OnPageLoaded((int)id);
        for (int i = 0; i < objPage.Length; i++)
        {
            objPage[i].SetActive(i == (int)id);
        }
    }

    public void ClickWeiboLogin()
    {
        NativeManager.instance.UMSocialWeiboLogin();
    }

    /// <summary>
    /// Without a saved id the server's auth answer leads to a guest account.
    /// </summary>
    public void ClickGuestLogin()
    {
        NetworkManager.instance.GetAuthInfo();
    }

    public void ClickCheckNickname()
    {
        isNicknameOK = false;
        NetworkManager.instance.GetNicknameCheck(inputNickname.value);
    }

    public void ClickCreateProfile()
    {
        if (!isNicknameOK)
        {
            PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[2]);
            return;
        }

        GAME_DATA.nickname = inputNickname.value;
        GAME_DATA.gender = ParseInt(inputGender.value);
        GAME_DATA.birth = ParseInt(inputBirth.value);
        GAME_DATA.areano = ParseInt(inputArea.value);
        GAME_DATA.blood_type = inputBloodType.value;
        GAME_DATA.constellation = ParseInt(inputConstellation.value);
        NetworkManager.instance.GetProfileCreate();
    }

    int ParseInt(string value)
    {
        int result = 0;
        int.TryParse(value, out result);
        return result;
    }
}
