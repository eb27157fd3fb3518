using UnityEngine;

namespace Player
{
    /// <summary>
    /// The MAIN scene: "MainUIManager" with one page object per MainUIManager.PageID (named after
    /// it) and the screens on them, "Main Camera" with the song loader, and the result and song buy
    /// popups. StatusBar, SubMenu and SideMenu are kept objects that Setup makes.
    /// </summary>
    static class MainScene
    {
        public static void Build()
        {
            // The pages stay active while the screens are added, so every screen wakes;
            // MainUIManager.Start then shows one.
            MainUIManager ui = new GameObject("MainUIManager").AddComponent<MainUIManager>();
            for (int i = 0; i < ui.objPages.Length; i++)
            {
                ui.objPages[i].name = ((MainUIManager.PageID)i).ToString();
            }

            GameObject home = ui.objPages[(int)MainUIManager.PageID.HOME];
            home.AddComponent<HomeScript>();
            home.AddComponent<RecommendedUsersScript>();

            // MusicListScript's Awake fills the list, so its scroll view, sort header and sort
            // buttons are laid out before it is added.
            GameObject musicPage = ui.objPages[(int)MainUIManager.PageID.MUSICLIST];
            GameObject musicList = Child(musicPage, "MusicList");
            Child(musicList, "objScrollView").AddComponent<UIScrollView2>();
            GameObject curType = Child(musicList, "objCurType");
            curType.AddComponent<UISprite>();
            curType.AddComponent<UIButton>();
            GameObject dropMenu = Child(musicList, "objDropMenu");
            foreach (string sort in new string[] { "New", "MyAlbum", "Round", "Level", "Free" })
            {
                Child(dropMenu, sort);
            }
            musicList.AddComponent<MusicListScript>();
            musicPage.AddComponent<TopRankerScript>();
            musicPage.AddComponent<MusicListRankingCellMaster>();

            GameObject profile = ui.objPages[(int)MainUIManager.PageID.PROFILE];
            profile.AddComponent<ProfileScript>();
            EditIntroduceScript editIntroduce = profile.AddComponent<ProfileEditScript>().editIntroduce;
            // Typing in the introduction updates its counter.
            EventDelegate.Add(editIntroduce.uiInput.onChange, editIntroduce.UpdateTextArea);

            GameObject shop = ui.objPages[(int)MainUIManager.PageID.SHOP];
            shop.AddComponent<ShopScript>();
            Hidden(Child(shop, "SpiritOpen"), typeof(SpiritOpenMaster));

            ui.objPages[(int)MainUIManager.PageID.SPIRIT].AddComponent<SpiritCellListMaster>();

            new GameObject("Main Camera").AddComponent<CsLoadingMusicData>();
            Hidden(new GameObject("Result"), typeof(ResultScript));
            Hidden(new GameObject("SongBuyPopup"), typeof(SongBuyPopupMaster));
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        // A popup wakes (its instance is set) and then waits hidden until it is opened.
        static void Hidden(GameObject go, System.Type screen)
        {
            go.AddComponent(screen);
            go.SetActive(false);
        }
    }
}
