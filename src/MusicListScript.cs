/*
 * Builds the list of songs the player can pick from GAME_DATA.dicMusicList. SortingListMusicObject
 * filters and orders the entries by curSortType, and SetListMusicObject passes the result to a
 * UIScrollView2, which fills prefab items by index. The current selection is held in four places
 * that change together: gridIndexSelected, each entry's isSelected, the alpha of the item's
 * sprSelect (items are found by a child name equal to their list index), and PLAY_DATA.song_idx,
 * which goes on to TopRankerScript. The sort drop menu opens and closes through 0.1-second tweens,
 * and the isTweening and isSortMenuOpened flags keep clicks from cutting a tween short.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;
using System;
using Raldavik;

public class MusicListScript : MonoBehaviour {

    /// <summary>
    /// Position in listMusicObject of the highlighted song, or -1 when none is highlighted.
    /// SetSorting resets it to -1 before re-sorting, because positions change.
    /// </summary>
    private int gridIndexSelected = -1;

    /// <summary>
    /// Filtered, ordered view of the dictionary's values; scroll item index i shows element i.
    /// </summary>
    public List<Raldavik.MUSIC_OBJECT> listMusicObject = new List<Raldavik.MUSIC_OBJECT>();

    public GameObject objTrunk;
    public GameObject objScrollView;
    /// <summary>
    /// MusicListObject prefab, loaded in Awake and passed to the scroll view as the item template.
    /// </summary>
    private GameObject objPF;

    public GameObject objDropMenu;
    public GameObject objArrow;
    public GameObject objCurType;
    /// <summary>
    /// True from the start of a menu tween until its finish callback runs; SetSorting ignores taps
    /// during this time.
    /// </summary>
    private bool isTweening;
    private bool isSortMenuOpened;

    private GameObject objRecommendedUser;
    private GameObject objMusicListObject;

    /// <summary>
    /// Chooses both the filter and the comparison used by SortingListMusicObject.
    /// </summary>
    private SORT_TYPE curSortType = SORT_TYPE.NEW;

    public enum SORT_TYPE
    {
        NEW,
        MYALBUM,
        ROUND,
        LEVEL,
        FREE
    }

    /// <summary>
    /// Set by the first instance to wake; any later instance leaves it pointing at the first.
    /// </summary>
    public static MusicListScript instance = null;

    void Awake() 
	{
		if(instance == null)
			instance = this;
	
		// The prefab must be loaded before InitMusicList, which builds the scroll view from it.
		objPF   = Resources.Load("Prefabs/MusicListObject") as GameObject;
        gridIndexSelected = -1;

		InitMusicList();
        InitSortMenu();
	}

	// Use this for initialization
	void Start () 
	{
        Debug.Log("[MusicListScript] Start");
	}

    void Update()
    {
    }

    public SORT_TYPE GetCurSortType()
    {
        return curSortType;
    }

    /// <summary>
    /// Snaps the drop menu to its closed pose (raised 210 units, almost zero height) without a
    /// tween and hides it, which is the same end state CloseSortMenu reaches.
    /// </summary>
    public void InitSortMenu()
    {
        objDropMenu.transform.localScale = new Vector3(1f, 0.0001f, 1f);
        objDropMenu.transform.localPosition = new Vector3(0f, 210f, 0f);

        isSortMenuOpened = false;
        isTweening = false;

        objDropMenu.SetActive(false);
    }

    public void InitMusicList()
    {
        // SortingListMusicObject, reached through SetMusicList, clears this copy and refills the
        // list from the dictionary under the current sort type.
        listMusicObject = GAME_DATA.dicMusicList.Values.ToList();
        SetMusicList();
    }

    private void SetMusicList()
    {
        SortingListMusicObject();
        InitSortMenu();
        SetListMusicObject();
    }

    private void SortingListMusicObject()
    {
        // Rebuilds the list from scratch: MYALBUM keeps entries with buyID above 0, ROUND those
        // with Season above 0, FREE those with Cost of 0, and NEW and LEVEL keep every entry.
        listMusicObject.Clear();

        foreach (var entry in GAME_DATA.dicMusicList)
        { 
            if (curSortType == SORT_TYPE.MYALBUM)
            {
                if (entry.Value.buyID > 0)
                {
                    listMusicObject.Add(entry.Value);
                }
            }
            else if (curSortType == SORT_TYPE.ROUND)
            {
                if (entry.Value.Season > 0)
                {
                    listMusicObject.Add(entry.Value);
                }
            }
            else if (curSortType == SORT_TYPE.FREE)
            {
                if (entry.Value.Cost == 0)
                {
                    listMusicObject.Add(entry.Value);
                }
            }
            else
            {
                listMusicObject.Add(entry.Value);
            }
        }
        // CompareMusicObject reads curSortType, so the type must be set before this call.
        listMusicObject.Sort(CompareMusicObject);

        if (curSortType == SORT_TYPE.NEW)
        {
            // For NEW, songs of the player's club (club_id above 0) are moved to the front. Moving
            // item i to index 0 shifts the earlier items right by one, so i+1 is still the next
            // unchecked item. Each later match lands ahead of the earlier ones: with date order
            // [A, B, C] and B, C in the club, i=1 gives [B, A, C] and i=2 gives [C, B, A].
            for (int i = 0; i < listMusicObject.Count(); i++)
            {
                if(GAME_DATA.club_id > 0 && listMusicObject[i].Clubid == GAME_DATA.club_id)
                {
                    var item = listMusicObject[i];
                    listMusicObject.RemoveAt(i);
                    listMusicObject.Insert(0, item);
                }
            }
        }

        // Refreshes the scroll view here, so callers of this method see the new order without a
        // further call.
        SetListMusicObject();
    }

    /// <summary>
    /// Re-initialises the scroll view with the current list length and scrolls it back to its
    /// start.
    /// </summary>
    private void SetListMusicObject()
    {
        #region scrollview
        
        UIScrollView2 sv = objScrollView.GetComponent<UIScrollView2>();
        int count = listMusicObject.Count;
        // The callback fills an item with the entry at its index. It reads listMusicObject at call
        // time but checks the index against the count captured above.
        sv.Init(count, (UIListItem item, int index) => {

            MusicListObjectScript musicListItem = item.Target.GetComponent<MusicListObjectScript>();

            if (0 <= index && index < count)
            {
                Raldavik.MUSIC_OBJECT musicItem = listMusicObject[index];
                musicListItem.SetData(musicItem);
            }
           
        }, objPF);
        sv.ResetPosition();
        #endregion scrollview
    }

    /// <summary>
    /// Copies rank and score from the dictionary entry with the same Index into each listed entry;
    /// entries whose Index is no longer a key keep their old values.
    /// </summary>
    public void SetPlayRankMusicObject()
    {
        for (int i = 0; i < listMusicObject.Count; i++)
        {
            int musicIndex = listMusicObject[i].Index;

            if (GAME_DATA.dicMusicList.ContainsKey(musicIndex))
            {
                listMusicObject[i].myPlayRank = GAME_DATA.dicMusicList[musicIndex].myPlayRank;
                listMusicObject[i].myScore = GAME_DATA.dicMusicList[musicIndex].myScore;
            }
        }
    }

    /// <summary>
    /// Highlights the entry whose Index equals musicIndex and clears the previous highlight. If
    /// nothing matches, gridIndex stays -1 and the list entries and gridIndexSelected are left
    /// unchanged.
    /// </summary>
    public void RestoreSelection(int musicIndex)
    {
        int gridIndex = -1;
        for (int i = 0; i < listMusicObject.Count; i++)
        {
            if (listMusicObject[i].Index == musicIndex)
            {
                gridIndex = i;
                // Setting i to Count ends the loop after the first match.
                i = listMusicObject.Count;

                listMusicObject[gridIndex].isSelected = true;

                if (gridIndexSelected != -1 && gridIndexSelected != gridIndex)
                {
                    listMusicObject[gridIndexSelected].isSelected = false;

                    var child = objScrollView.transform.FindChild(gridIndexSelected.ToString());
                    if (child != null)
                    {
						child.GetComponent<MusicListObjectScript>().sprSelect.alpha = 0f;
                    }
                }              
                gridIndexSelected = gridIndex;
            }
        }

        // Passes PLAY_DATA.song_idx, not musicIndex, so the ranking follows song_idx even when the
        // two differ.
        if (TopRankerScript.instance != null)
        {
            TopRankerScript.instance.SelectMusic(PLAY_DATA.song_idx);
        }

        // The item is looked up by the child name equal to its list position; a null result leaves
        // only the isSelected flag set.
        var sel = objScrollView.transform.FindChild(gridIndex.ToString());
        if (sel != null)
        {
            sel.GetComponent<MusicListObjectScript>().sprSelect.alpha = 1f;
        }
    }

    /// <summary>
    /// Hides the lock on the item shown for musicIndex and shows the download marker only when that
    /// entry's isDownloaded is false. The list entries themselves stay unchanged.
    /// </summary>
    public void UnlockMusic(int musicIndex)
    {
        int gridIndex = -1;
        bool isDownloaded = false;

        for (int i = 0; i < listMusicObject.Count; i++)
        {
            if (listMusicObject[i].Index == musicIndex)
            {
                isDownloaded = listMusicObject[i].isDownloaded;
                gridIndex = i;
                i = listMusicObject.Count;
            }
        }

        var child = objScrollView.transform.FindChild(gridIndex.ToString());
        if (child != null)
        {
            NGUITools.SetActive(child.GetComponent<MusicListObjectScript>().objLock, false);

            if (isDownloaded)
            {
                NGUITools.SetActive(child.GetComponent<MusicListObjectScript>().objDownload, false);
            }
            else
            {
                NGUITools.SetActive(child.GetComponent<MusicListObjectScript>().objDownload, true);
            }
        }
    }

    public void UpdateAllMusicDisplayObject()
    {
        SetListMusicObject();
    }

    /// <summary>
    /// Handles a tap on a list item. The item's GameObject name must be its list position, because
    /// int.Parse throws on anything else and the parsed value indexes listMusicObject.
    /// </summary>
    public void ClickMusicObject(GameObject obj)
    {
        // Any item tap closes an open menu, unless a tween is still running.
        if (isSortMenuOpened && !isTweening) 
        { 
            CloseSortMenu(); 
        }

        int idx = int.Parse(obj.name);

        // Clears the previous highlight before setting the new one, so at most one item shows
        // sprSelect.
        if (gridIndexSelected >= 0)
        {
            listMusicObject[gridIndexSelected].isSelected = false;

            var child = objScrollView.transform.FindChild(gridIndexSelected.ToString());
            if (child != null)
            {
				child.GetComponent<MusicListObjectScript>().sprSelect.alpha = 0f;
            }
        }
        
        PLAY_DATA.song_idx = listMusicObject[idx].Index;
        gridIndexSelected = idx;
        listMusicObject[idx].isSelected = true;

        var sel = objScrollView.transform.FindChild(idx.ToString());
        if (sel != null)
        {
            sel.GetComponent<MusicListObjectScript>().sprSelect.alpha = 1f;
        }

        if (TopRankerScript.instance != null)
        {
            TopRankerScript.instance.SelectMusic(PLAY_DATA.song_idx);
        }
		
    }
    
    public void SetSorting(GameObject obj)
    {
        // First tap while the menu is closed opens it; a tap while it is open picks the sort type
        // by the button's name. Picking the current type, or a name not listed below, only closes
        // the menu.
        if (isTweening) return;

        if (!isSortMenuOpened)
        {
            OpenSortMenu();
        }
        else
        {
            bool bSetSorting = false;
            if (obj.name == "New")
            {
                if (curSortType == SORT_TYPE.NEW)
                    bSetSorting = false;
                else
                {
                    bSetSorting = true;
                    curSortType = SORT_TYPE.NEW;

                    string btnType = "sort1_new";
                    objCurType.GetComponent<UISprite>().spriteName = btnType;
                    objCurType.GetComponent<UIButton>().normalSprite = btnType;
                }
            }
            else if (obj.name == "MyAlbum")
            {
                if (curSortType == SORT_TYPE.MYALBUM)
                    bSetSorting = false;
                else
                {
                    bSetSorting = true;
                    curSortType = SORT_TYPE.MYALBUM;

                    string btnType = "sort2_myalbum";
                    objCurType.GetComponent<UISprite>().spriteName = btnType;
                    objCurType.GetComponent<UIButton>().normalSprite = btnType;
                }
            }
            else if (obj.name == "Round")
            {
                if (curSortType == SORT_TYPE.ROUND)
                    bSetSorting = false;
                else
                {
                    bSetSorting = true;
                    curSortType = SORT_TYPE.ROUND;

                    string btnType = "sort3_tv";
                    objCurType.GetComponent<UISprite>().spriteName = btnType;
                    objCurType.GetComponent<UIButton>().normalSprite = btnType;
                }
            }
            else if (obj.name == "Level")
            {
                if (curSortType == SORT_TYPE.LEVEL)
                    bSetSorting = false;
                else
                {
                    bSetSorting = true;
                    curSortType = SORT_TYPE.LEVEL;

                    string btnType = "sort4_level";
                    objCurType.GetComponent<UISprite>().spriteName = btnType;
                    objCurType.GetComponent<UIButton>().normalSprite = btnType;
                }
            }
            else if (obj.name == "Free")
            {
                if (curSortType == SORT_TYPE.FREE)
                    bSetSorting = false;
                else
                {
                    bSetSorting = true;
                    curSortType = SORT_TYPE.FREE;

                    string btnType = "sort5_freemusic";
                    objCurType.GetComponent<UISprite>().spriteName = btnType;
                    objCurType.GetComponent<UIButton>().normalSprite = btnType;
                }
            }


            // A new sort type changes positions, so selection is cleared and song_idx set to 0
            // before re-sorting, and TopRankerScript is told through UpdateNobody.
            if (bSetSorting)
            {
                for (int i = 0, imax = listMusicObject.Count; i < imax; i++)
                {
                    listMusicObject[i].isSelected = false;
                }

                gridIndexSelected = -1;
                PLAY_DATA.song_idx = 0;

                SortingListMusicObject();

                if (TopRankerScript.instance != null)
                {
                    TopRankerScript.instance.UpdateNobody(PLAY_DATA.song_idx);
                }
            }

            // Still true at this point, because isSortMenuOpened only changes when the close tween
            // finishes.
            if (isSortMenuOpened)
            {
                CloseSortMenu();
            }
        }        
    }

    /// <summary>
    /// Snaps an open menu shut without animation when the rank tab is used.
    /// </summary>
    public void ClickMusicRankTab()
    {
        if (isSortMenuOpened)
        {
            InitSortMenu();
        }
    }
   
    /// <summary>
    /// Orders entries in descending order of the sort type's key: NEW and FREE by Date, MYALBUM by
    /// buyID, ROUND by Season then Round, LEVEL by Normal then Date. Ties fall to Index, larger
    /// first; with equal Dates, Index 5 comes before 3, so every sort gives one fixed order.
    /// </summary>
    private int CompareMusicObject(MUSIC_OBJECT obj1, MUSIC_OBJECT obj2)
    {
        int result = 0;

        if (GetCurSortType() == SORT_TYPE.NEW)
        {
                if (result == 0)
                {
                    result = obj2.Date.CompareTo(obj1.Date);
                }
        }
        else if (GetCurSortType() == SORT_TYPE.MYALBUM)
        {
            result = obj2.buyID.CompareTo(obj1.buyID);
            
        }
        else if (GetCurSortType() == SORT_TYPE.ROUND)
        {
            result = obj2.Season.CompareTo(obj1.Season);

                if (result == 0)
                {
                    result = obj2.Round.CompareTo(obj1.Round);
                }

        }
        else if (GetCurSortType() == SORT_TYPE.LEVEL)
        {
            result = obj2.Normal.CompareTo(obj1.Normal);
            if (result == 0)
            {
                result = obj2.Date.CompareTo(obj1.Date);
            }

        }
        else if (GetCurSortType() == SORT_TYPE.FREE)
        {
            result = obj2.Date.CompareTo(obj1.Date);

        }

        if (result == 0)
        {
            return obj2.Index.CompareTo(obj1.Index);

        }
        return result;
    }

    /// <summary>
    /// Activates the menu, then tweens it to the origin and to full scale over 0.1 seconds;
    /// isSortMenuOpened turns true only in OnOpenTweenFinished.
    /// </summary>
    private void OpenSortMenu()
    {
        objDropMenu.SetActive(true);
        
        TweenPosition.Begin(objDropMenu, 0.1f, new Vector3(0f, 0f, 0f));

        TweenScale openTween = TweenScale.Begin(objDropMenu, 0.1f, new Vector3(1f, 1f, 1f));
        openTween.SetOnFinished(OnOpenTweenFinished);
        
        isTweening = true;
    }

    /// <summary>
    /// Reverses the open tween. The menu is deactivated in OnCloseTweenFinished, once it has
    /// collapsed.
    /// </summary>
    private void CloseSortMenu()
    {
        TweenPosition.Begin(objDropMenu, 0.1f, new Vector3(0f, 210f, 0f));

        TweenScale closeTween = TweenScale.Begin(objDropMenu, 0.1f, new Vector3(1f, 0.0001f, 1f));
        closeTween.SetOnFinished(OnCloseTweenFinished);

        isTweening = true;
    }

    public void OnOpenTweenFinished()
    {
        isSortMenuOpened = true;
        isTweening = false;
    }

    public void OnCloseTweenFinished()
    {
        isSortMenuOpened = false;
        isTweening = false;

        objDropMenu.SetActive(false);
    }


}
