/*
 * Registered as LOGIN by Setup.Start. Build names LoginManager's sign-in and new-profile page
 * objects, gives each a label and buttons whose clicks call LoginManager's handlers, and gathers
 * the profile inputs under the profile page.
 */
using UnityEngine;

namespace Player
{
    // LOGIN scene: the sign-in page and the new profile page with its inputs.
    static class LoginScene
    {
        public static void Build()
        {
            LoginManager lm = new GameObject("LoginManager").AddComponent<LoginManager>();
            GameObject login = lm.objPage[(int)LoginManager.PageID.WEIBOLOGIN];
            GameObject profile = lm.objPage[(int)LoginManager.PageID.NEWPROFILE];
            // Named so commands and dump paths can refer to the pages.
            login.name = "WEIBOLOGIN";
            profile.name = "NEWPROFILE";

            login.AddComponent<UILabel>().text = "Sign in with Weibo, or play as a guest";
            AddButton(login, "btnWeiboLogin", lm.ClickWeiboLogin);
            AddButton(login, "btnGuestLogin", lm.ClickGuestLogin);

            profile.AddComponent<UILabel>().text = "Create your profile";
            foreach (UIInput input in new UIInput[] { lm.inputNickname, lm.inputGender, lm.inputBirth, lm.inputArea, lm.inputBloodType, lm.inputConstellation })
            {
                // Parented under the profile page, the inputs are active or hidden together with
                // it.
                input.transform.parent = profile.transform;
            }
            AddButton(profile, "btnCheckNickname", lm.ClickCheckNickname);
            AddButton(profile, "btnCreateProfile", lm.ClickCreateProfile);
        }

        /// <summary>
        /// Each button is a named child of its page, so it shares the page's active state and
        /// appears under it in paths.
        /// </summary>
        static void AddButton(GameObject page, string name, EventDelegate.Callback onClick)
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = page.transform;
            EventDelegate.Add(obj.AddComponent<UIButton>().onClick, onClick);
        }
    }
}
