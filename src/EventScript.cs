/*
 * Shows a vertical list of event banners built from GAME_DATA.listPopupEvent and manages a
 * once-per-day toggle. SetEventInfo rebuilds the banners and records their heights. Update
 * restacks them every frame and resets the scroll view when a height changes. ClickBanner maps a
 * tapped banner back to its entry, and SetDailyCheck stores or clears today's date.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

public class EventScript : MonoBehaviour {
    #region MEMBER VARIALBLES
    public static EventScript instance = null;

    private GameObject objEventTexture;
    public GameObject objScrollView;
    public UIToggle tglDaily;
    
    /// <summary>
    /// Holds one height per banner, in child order. Update indexes it by the position of each
    /// UITexture it finds.
    /// </summary>
    private List<int> listBannerHeight = new List<int>();
    #endregion

    #region UNITY FUNCTIONS
    void Awake()
    {
        // Only the first instance to wake is assigned, and later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }

        objEventTexture = Resources.Load("Prefabs/EventTexture") as GameObject;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update () {
        #region .
        bool isChanged = false;
        UITexture[] listTexture = objScrollView.GetComponentsInChildren<UITexture>();
        int position = 0;
        for (int i = 0; i < listTexture.Length; i++)
        {
            listTexture[i].MakePixelPerfect();
            // Any height that differs from the stored one is recorded and triggers a single
            // ResetPosition after the loop.
            if (listBannerHeight[i] != listTexture[i].height)
            {
                isChanged = true;
                listBannerHeight[i] = listTexture[i].height;
            }
            objScrollView.transform.GetChild(i).localPosition = new Vector3(0, position, 0);
            // Banners stack downward with a 20-unit gap: heights 300 and 200 place them at 0 and
            // -320, and the next one at -540.
            position = position - listTexture[i].height - 20;
        }
        if (isChanged)
        {
            objScrollView.GetComponent<UIScrollView>().ResetPosition();
        }
        #endregion
    }
    #endregion

    #region MEMBER FUNCTIONS

    public void SetEventInfo()
    {
        #region .
        // A null list returns before anything is cleared, so existing banners stay.
        if (GAME_DATA.listPopupEvent == null)
            return;

        listBannerHeight.Clear();
        int childCount = objScrollView.transform.childCount;
        for(int i = 0; i < childCount; i++)
        {
            // DestroyImmediate removes the child at once, so index 0 is always the next remaining
            // child.
            DestroyImmediate(objScrollView.transform.GetChild(0).gameObject);
        }

        string todayStr = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
        // The toggle is checked only when the saved string equals today's local yyyyMMdd. This
        // runs even when the list is empty.
        if (todayStr != GAME_DATA.strDailyEvent)
        {
            // 체크 해제
            tglDaily.value = false;
        }
        else
        {
            // 체크
            tglDaily.value = true;
        }

        int bannerCount = GAME_DATA.listPopupEvent.Count;
        if (bannerCount <= 0)
        {
            return;
        }
        
        int bannerPosition = 0;

        for (int i = 0; i < bannerCount; i++)
        {
            if(string.IsNullOrEmpty(GAME_DATA.listPopupEvent[i].image))
            {
                continue;
            }

            GameObject banner = Instantiate(objEventTexture) as GameObject;
            // The name is the index into listPopupEvent, not the banner count, so ClickBanner
            // still finds the right entry when entries without images are skipped.
            banner.name = i.ToString();
            banner.transform.parent = objScrollView.transform;
            banner.layer = objScrollView.layer;
            string url = GAME_DATA.listPopupEvent[i].image;
            UITexture texture = banner.GetComponent<UITexture>();
            PhotoManager.instance.GetPhoto(url, texture, (int)PhotoManager.TYPE.POPUP);
            texture.depth = 26;
            texture.MakePixelPerfect();

            // Only entries with a url get a click handler, and it passes this banner to
            // ClickBanner through parameters[0].
            if(!string.IsNullOrEmpty(GAME_DATA.listPopupEvent[i].url))
            {
                EventDelegate delegateClick = new EventDelegate();
                delegateClick.Set(this, "ClickBanner");
                delegateClick.parameters[0].obj = banner;
                banner.GetComponent<UIButton>().onClick.Add(delegateClick);
            }

            banner.transform.localPosition = new Vector3(0, bannerPosition, 0);

            bannerPosition = bannerPosition - texture.height - 20;

            listBannerHeight.Add(texture.height);
        }
        objScrollView.GetComponent<UIScrollView>().ResetPosition();
        #endregion
    }

    public void ClickBanner(GameObject obj)
    {
        #region .
        // This relies on listPopupEvent being unchanged since SetEventInfo named the banner.
        int index = int.Parse(obj.name);
        string url = GAME_DATA.listPopupEvent[index].url;
        Application.OpenURL(url);
        #endregion
    }

    public void SetDailyCheck(bool value)
    {
        #region .
        if (value)
        {
            // A checked toggle stores today's date in the same format SetEventInfo compares
            // against. Unchecking clears it, and SaveDailyEvent is called either way.
            GAME_DATA.strDailyEvent = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
        }
        else
        {
            GAME_DATA.strDailyEvent = string.Empty;
        }
        UtilManager.instance.SaveDailyEvent();
        #endregion
    }
    #endregion
}
