using UnityEngine;

namespace Player
{
    // TITLE scene: the title screen with its start button.
    static class TitleScene
    {
        public static void Build()
        {
            TitleManager tm = new GameObject("TitleManager").AddComponent<TitleManager>();
            tm.objStart.AddComponent<UILabel>().text = "TOUCH TO START";
            EventDelegate.Add(tm.objStart.AddComponent<UIButton>().onClick, tm.ClickStart);
        }
    }
}
