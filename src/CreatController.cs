using UnityEngine;
using Raldavik;

/// <summary>
/// Club creation, on "ClubCreat" (CREATE page). The name must pass the server's check before the
/// club is created with it.
/// </summary>
public class CreatController : MonoBehaviour
{
    public UIInput UIInput_ClubName;
    public UIInput UIInput_ClubIntro;
    public GameObject objNameOK;       // shown while the checked name is in the input

    private string checkedName = string.Empty;
    private bool isNameOK = false;

    void OnEnable()
    {
        isNameOK = false;
        NGUITools.SetActive(objNameOK, false);
    }

    public void ClickNameCheck()
    {
        isNameOK = false;
        NGUITools.SetActive(objNameOK, false);
        checkedName = UIInput_ClubName.value;
        if (string.IsNullOrEmpty(checkedName))
            return;

        NetworkManager.instance.GetClubNameCheck(checkedName);
    }

    public void FeedbackToClubNameOK()
    {
        Debug.Log("CreatController -> FeedbackToClubNameOK() : " + checkedName);
        isNameOK = true;
        NGUITools.SetActive(objNameOK, true);
    }

    public void ClickCreate()
    {
        // A name changed after its check has to be checked again.
        if (isNameOK == false || UIInput_ClubName.value != checkedName)
        {
            Debug.Log("CreatController -> ClickCreate() : the name is not checked");
            return;
        }

        NetworkManager.instance.GetClubCreate(checkedName, "", UIInput_ClubIntro.value);
    }

    /// <summary>
    /// The reply made the new club the player's (GAME_DATA.club_id); its home is opened.
    /// </summary>
    public void FeedbackToClubCreatOK()
    {
        Debug.Log("CreatController -> FeedbackToClubCreatOK() : " + GAME_DATA.club_id);
        isNameOK = false;
        NetworkManager.instance.GetClubHome(GAME_DATA.club_id);
    }
}
