/*
 * Runs the club introduction edit popup. Button_ClubIntroEdit_OK keeps a copy of the typed text,
 * sends it through NetworkManager and clears the input. The server's answer then reaches
 * ServerIntroEditComplete, which filters banned words and passes the text to the scene's ClubHome,
 * or ServerIntroEditFail, which puts the copy back into the input. UpdateTextArea keeps the 120
 * counter and the scroll position in step with the caret.
 */
using UnityEngine;

public class ClubIntroEdit : MonoBehaviour
{
    public UILabel       UILabel_120limit;
    public UIInput       UIInput_IntroEdit;
    public UIScrollView scrollView = null;

    /// <summary>
    /// Set by OK and cleared by either server callback.
    /// </summary>
    bool ButtonDisable = false;
    string ChangedIntroText = string.Empty;

    void Awake()
    {
		
    }
    
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void Button_ClubIntroEdit_OK()
    {
        // Blocks repeat sends until the server answers, with the new text or with an error.
        if(ButtonDisable == true)
            return;

        Debug.Log("ClubIntroEdit -> Button_ClubIntroEdit_OK TextValue : " + UIInput_IntroEdit.value);
        // The copy is needed because ClearTextArea empties the input before the server answers.
        ChangedIntroText = UIInput_IntroEdit.value;
        NetworkManager.instance.GetClubIntroEdit(UIInput_IntroEdit.value);
        ButtonDisable = true;
        ClearTextArea();
    }

    public void Button_ClubIntroEdit_CANCEL()
    {
        Debug.Log("ClubIntroEdit -> Button_ClubIntroEdit_CANCEL");
        ClearTextArea();

        //메뉴닫음
        PopupMenuScript.instance.Clear();
    }

    public void ServerIntroEditComplete()
    {
        Debug.Log("ClubIntroEdit -> ServerIntroEditComplete() -> ChangedIntro[1] : " + ChangedIntroText);

        // Filtering is applied only to the local copy, after the server has answered; the text
        // that was sent is the unfiltered input.
        ChangedIntroText = UtilManager.instance.FilteringBanWord(ChangedIntroText);
        Debug.Log("ClubIntroEdit -> ServerIntroEditComplete() -> ChangedIntro[2] : " + ChangedIntroText);
        // ClubHome is found by object name, so an object named ClubHome with that component must
        // exist at this point.
        ClubHome CH = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
        CH.ClubIntroEdit(ChangedIntroText);
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[52]);

        ButtonDisable = false;

        //메뉴닫음
        PopupMenuScript.instance.Clear();
    }

    public void ServerIntroEditFail()
    {
        // Restores the text that OK cleared, so the user can send it again.
        UIInput_IntroEdit.value = ChangedIntroText;
        ButtonDisable = false;
    }

    /// <summary>
    /// The counter shows the current length out of 120; no limit is enforced here.
    /// </summary>
    public void UpdateTextArea() {
        //글자 수 체크
        UILabel_120limit.text = string.Format( "{0} / 120", UIInput_IntroEdit.value.Length );

        //캐럿 위치에 맞춰 스크롤
        float caretMaxX = float.MinValue;
        float caretMinX = float.MaxValue;
        float caretMinY = float.MaxValue;
        float caretMaxY = float.MinValue;
        // Builds the bounding box of the caret vertices; with no vertices caretMaxX stays
        // float.MinValue and no scrolling happens.
        foreach (Vector3 vert in UIInput_IntroEdit.caret.geometry.verts)
        {
            if (vert.x > caretMaxX) caretMaxX = vert.x;
            if (vert.x < caretMinX) caretMinX = vert.x;
            if (vert.y > caretMaxY) caretMaxY = vert.y;
            if (vert.y < caretMinY) caretMinY = vert.y;
        }

        if (caretMaxX != float.MinValue)
        {
            UIPanel panel = scrollView.GetComponent<UIPanel>();
            float left   = panel.clipOffset.x;
            float right  = left + panel.finalClipRegion.z;
            float top    = panel.clipOffset.y;
            // bottom is top minus the clip height, since y grows upward.
            float bottom = top + panel.finalClipRegion.w * -1f;

            if (caretMaxX > left && caretMaxX < right)
            {
            }
            else if (caretMaxX > right)
            {
                // A caret past the right edge moves the content left by the overshoot: with right
                // 300 and caretMaxX 320 it moves by -20.
                scrollView.MoveRelative(new Vector3(right - caretMaxX, 0f, 0f));
            }
            else if (caretMinX < left)
            {
                scrollView.MoveRelative(new Vector3(left - caretMinX, 0f, 0f));
            }

            if (!(caretMinY > top && caretMinY < bottom))
            {
                // A caret below the bottom edge moves the content up by the gap: with bottom -200
                // and caretMinY -230 it moves by 30.
                if (caretMinY < bottom)
                {
                    scrollView.MoveRelative(new Vector3(0f, bottom - caretMinY, 0f));
                }
                else if (caretMaxY > top)
                {
                    scrollView.MoveRelative(new Vector3(0f, top - caretMaxY, 0f));
                }
            }
        }

        scrollView.UpdateScrollbars(true);
    }

    public void ClearTextArea() {
        UIInput_IntroEdit.value = string.Empty;
    }
}
