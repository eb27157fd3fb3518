using UnityEngine;

/// <summary>
/// Loads the game's scenes and keeps the page the next scene's UI manager opens first.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public enum SceneID
    {
        TITLE,
        LOGIN,
        MAIN,
        CLUB,
        RANK,
        MESSAGE,
    }

    public static SceneManager instance = null;

    public SceneID sceneID = SceneID.TITLE;
    /// <summary>
    /// Read by the new scene's UI manager in its Start. -1 means no page is asked for.
    /// </summary>
    public int nextPage = -1;
    public int nextSubPage = -1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public SceneID GetCurSceneID()
    {
        return sceneID;
    }

    public void LoadScene(SceneID id)
    {
        LoadSceneAndPage(id, -1, -1);
    }

    public void LoadSceneAndPage(SceneID id, int page = 0, int subPage = 0)
    {
        Debug.Log("SceneManager -> LoadScene(" + id + ")");
        // Menus live on the kept PopupMenu object, so they are closed before the scene changes.
        if (PopupMenuScript.instance != null)
        {
            PopupMenuScript.instance.Clear();
        }
        nextPage = page;
        nextSubPage = subPage;
        sceneID = id;
        Application.LoadLevel(id.ToString());
    }

    /// <summary>
    /// The Android back key: closes the popup, then the menu, then goes back to the scene's first
    /// page, then to MAIN, and from MAIN asks to quit.
    /// </summary>
    public void ClickBackButton()
    {
        if (PopupManager.instance != null && PopupManager.instance.IsOpen)
        {
            PopupManager.instance.ClickCancel();
            return;
        }
        if (PopupMenuScript.instance != null && PopupMenuScript.instance.IsOpen)
        {
            PopupMenuScript.instance.Clear();
            return;
        }

        switch (sceneID)
        {
            case SceneID.MAIN:
                if (MainUIManager.instance != null && MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.HOME)
                {
                    MainUIManager.instance.LoadPage(MainUIManager.PageID.HOME);
                    return;
                }
                break;
            case SceneID.CLUB:
                if (ClubUIManager.instance != null && ClubUIManager.instance.GetCurPageID() != ClubUIManager.PageID.HOME)
                {
                    ClubUIManager.instance.LoadPage(ClubUIManager.PageID.HOME);
                    return;
                }
                break;
            case SceneID.RANK:
                if (RankUIManager.instance != null && RankUIManager.instance.GetCurPageID() != RankUIManager.PageID.FRIEND)
                {
                    RankUIManager.instance.LoadPage(RankUIManager.PageID.FRIEND);
                    return;
                }
                break;
            case SceneID.MESSAGE:
                if (MessageUIManager.instance != null && MessageUIManager.instance.GetCurPageID() != MessageUIManager.PageID.FRIEND)
                {
                    MessageUIManager.instance.LoadPage(MessageUIManager.PageID.FRIEND);
                    return;
                }
                break;
            case SceneID.LOGIN:
                if (LoginManager.instance != null && LoginManager.instance.GetCurPageID() != LoginManager.PageID.WEIBOLOGIN)
                {
                    LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
                    return;
                }
                break;
        }

        // Before sign-in there is no MAIN to go to, so TITLE and LOGIN ask to quit as MAIN does.
        if (sceneID == SceneID.MAIN || sceneID == SceneID.TITLE || sceneID == SceneID.LOGIN)
        {
            PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[1], PopupManager.PopupType.OK_CANCEL, OnQuit);
        }
        else
        {
            LoadScene(SceneID.MAIN);
        }
    }

    void OnQuit(int res)
    {
        if (res == 0)
        {
            Application.Quit();
        }
    }
}
