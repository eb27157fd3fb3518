/*
 * Builds one child object per MenuID in code, each named after its enum entry and given its
 * component; only the first instance does this. LoadMenu hides the shown menu, shows the one asked
 * for and fills NOTICE, EVENT or SINGER_VOTE from their data. DAILY_REWARD redraws in its own
 * OnEnable, and the other menus get no call here. IsOpen follows whether the current menu object
 * is still active.
 */
using UnityEngine;

/// <summary>
/// The menu popups kept across scenes: one child page per MenuID, named after it, one shown at a time.
/// </summary>
public class PopupMenuScript : MonoBehaviour
{
    public enum MenuID
    {
        NOTICE,
        EVENT,
        DAILY_REWARD,
        SINGER_VOTE,
        CLUB_INTRO,
        RANK_GUIDE,
    }

    public static PopupMenuScript instance = null;

    private GameObject[] objMenu;
    private GameObject objCurMenu = null;

    public bool IsOpen
    {
        get { return objCurMenu != null && objCurMenu.activeSelf; }
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        // The menu screens are made active so their Awake sets their instance, then hidden.
        string[] names = System.Enum.GetNames(typeof(MenuID));
        // objMenu is indexed by the MenuID value, so the enum order and the names array match:
        // MenuID.CLUB_INTRO is 4 and sits at objMenu[4].
        objMenu = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            objMenu[i] = new GameObject(names[i]);
            objMenu[i].transform.parent = transform;
        }
        objMenu[(int)MenuID.NOTICE].AddComponent<UILabel>();
        objMenu[(int)MenuID.EVENT].AddComponent<EventScript>().objScrollView.AddComponent<UIScrollView>();
        objMenu[(int)MenuID.DAILY_REWARD].AddComponent<DailyRewardMaster>();
        objMenu[(int)MenuID.SINGER_VOTE].AddComponent<SingerVoteScript>();
        objMenu[(int)MenuID.CLUB_INTRO].AddComponent<ClubIntroEdit>();
        objMenu[(int)MenuID.RANK_GUIDE].AddComponent<UILabel>();
        for (int i = 0; i < objMenu.Length; i++)
        {
            objMenu[i].SetActive(false);
        }
    }

    public void LoadMenu(MenuID id)
    {
        Debug.Log("PopupMenuScript -> LoadMenu(" + id + ")");
        Clear();
        objCurMenu = objMenu[(int)id];
        objCurMenu.SetActive(true);

        switch (id)
        {
            case MenuID.NOTICE:
                // Only the first notice's content is shown; with no notice the label keeps the
                // text it had before.
                if (Raldavik.GAME_DATA.listPopupNotice.Count > 0)
                {
                    objCurMenu.GetComponent<UILabel>().text = Raldavik.GAME_DATA.listPopupNotice[0].content;
                }
                break;
            case MenuID.EVENT:
                objCurMenu.GetComponent<EventScript>().SetEventInfo();
                break;
            case MenuID.SINGER_VOTE:
                objCurMenu.GetComponent<SingerVoteScript>().SetVoteSingerInfo();
                break;
        }
    }

    public void Clear()
    {
        if (objCurMenu != null)
        {
            objCurMenu.SetActive(false);
        }
        // With the reference cleared, IsOpen reads false until the next LoadMenu.
        objCurMenu = null;
    }
}
