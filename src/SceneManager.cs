using UnityEngine;
using System.Collections.Generic;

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

    /// <summary>
    /// The pages opened in this scene, oldest first; the back key returns to the one before the last.
    /// </summary>
    private List<int> listPageHistory = new List<int>();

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
        listPageHistory.Clear();
        sceneID = id;
        Application.LoadLevel(id.ToString());
    }

    /// <summary>
    /// Called by the scene's UI manager for every page it opens.
    /// </summary>
    public void OnPageLoaded(int page)
    {
        if (listPageHistory.Count == 0 || listPageHistory[listPageHistory.Count - 1] != page)
        {
            listPageHistory.Add(page);
        }
    }

    /// <summary>
    /// The Android back key: closes the popup, then the menu, then goes back to the page before,
    /// then to MAIN, and from MAIN asks to quit.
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

        if (listPageHistory.Count > 1)
        {
            // The page before is opened again, and so is added back by its UI manager.
            listPageHistory.RemoveAt(listPageHistory.Count - 1);
            int page = listPageHistory[listPageHistory.Count - 1];
            listPageHistory.RemoveAt(listPageHistory.Count - 1);
            switch (sceneID)
            {
                case SceneID.MAIN: MainUIManager.instance.LoadPage((MainUIManager.PageID)page); break;
                case SceneID.CLUB: ClubUIManager.instance.LoadPage((ClubUIManager.PageID)page); break;
                case SceneID.RANK: RankUIManager.instance.LoadPage((RankUIManager.PageID)page); break;
                case SceneID.MESSAGE: MessageUIManager.instance.LoadPage((MessageUIManager.PageID)page); break;
                case SceneID.LOGIN: LoginManager.instance.LoadPage((LoginManager.PageID)page); break;
            }
            return;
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
