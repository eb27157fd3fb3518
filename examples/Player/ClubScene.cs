using UnityEngine;

namespace Player
{
    /// <summary>
    /// The CLUB scene: the tab bar "SubMenu_ClubTap", "NewMember", the hidden medal donation popup
    /// "ClubPop_MedalDonate", and "Club" with one page object per ClubUIManager.PageID (named
    /// after it): "ClubHome" on HOME, "ClubJoin" on JOIN, "ClubCreat" on CREATE, "UserList" on
    /// MEMBER, the profile on PROFILE.
    /// </summary>
    static class ClubScene
    {
        public static void Build()
        {
            // ClubHome's Start finds the tab bar and uses NewMemberScript.instance.
            new GameObject("SubMenu_ClubTap").AddComponent<ClubSubMenuTap>();
            new GameObject("NewMember").AddComponent<NewMemberScript>();

            GameObject donate = new GameObject("ClubPop_MedalDonate");
            donate.AddComponent<ClubMedalDonate>();
            donate.AddComponent<ClubMedalDonateButton>();
            donate.SetActive(false);

            // ClubUIManager hides its pages in Awake, so each screen wakes when its page is shown.
            ClubUIManager ui = new GameObject("Club").AddComponent<ClubUIManager>();
            for (int i = 0; i < ui.objPages.Length; i++)
            {
                ui.objPages[i].name = ((ClubUIManager.PageID)i).ToString();
            }

            ClubHome home = Child(ui.objPages[(int)ClubUIManager.PageID.HOME], "ClubHome").AddComponent<ClubHome>();
            Child(home.objClubIntro, "ClubIntroDetailUiLabel").AddComponent<UILabel>();
            // Each featured slot holds its picture, buttons and name, so hiding an empty slot hides them all.
            for (int i = 0; i < home.BottomDisplayObj.Length; i++)
            {
                Transform slot = home.BottomDisplayObj[i].transform;
                home.BottomDisplayUit[i].transform.parent = slot;
                home.BottomDisplayPan[i].transform.parent = slot;
                home.BottomDisplayPan2[i].transform.parent = slot;
                home.BottomDisplayLab[i].transform.parent = slot;
            }

            Child(ui.objPages[(int)ClubUIManager.PageID.JOIN], "ClubJoin").AddComponent<Club_JoinCreat>();
            Child(ui.objPages[(int)ClubUIManager.PageID.CREATE], "ClubCreat").AddComponent<CreatController>();

            ClubMemberListMaster members = Child(ui.objPages[(int)ClubUIManager.PageID.MEMBER], "UserList").AddComponent<ClubMemberListMaster>();
            members.objScrollView.AddComponent<UIScrollView2>();

            ui.objPages[(int)ClubUIManager.PageID.PROFILE].AddComponent<ProfileScript>();
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
    }
}
