using UnityEngine;

namespace Player
{
    /// <summary>
    /// The RANK scene: "RankHome_Absolute" (tabs and top bar), "RankSubMenuTap", and
    /// "RankUIManager" with its ranking page (the list "RankList") and its profile page.
    /// </summary>
    static class RankScene
    {
        public static void Build()
        {
            // RankCellListMaster's Start finds RankHome_Absolute.
            new GameObject("RankHome_Absolute").AddComponent<RankHome>();

            RankUIManager ui = new GameObject("RankUIManager").AddComponent<RankUIManager>();
            ui.objRankingPage.name = "RANKING";
            ui.objProfilePage.name = "PROFILE";

            RankCellListMaster list = ClubScene.Child(ui.objRankingPage, "RankList").AddComponent<RankCellListMaster>();
            list.objScrollView.AddComponent<UIScrollView2>();

            ui.objProfilePage.AddComponent<ProfileScript>();

            new GameObject("RankSubMenuTap").AddComponent<RankSubMenuTap>();
        }
    }
}
