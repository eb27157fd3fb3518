/*
 * Plus, minus, confirm and cancel handlers for the medal donation popup; the steps go to the
 * ClubMedalDonate found by name in Start.
 */
using UnityEngine;
using System;

public class ClubMedalDonateButton : MonoBehaviour
{
    ClubMedalDonate CMD;

    void Start()
    {
        CMD = GameObject.Find("ClubPop_MedalDonate").transform.GetComponent<ClubMedalDonate>();
    }

	void Update ()
    {
	
	}

    public void MedalDonatePlus()
    {
        Debug.Log("MedalDonatePlus()");
        CMD.DonateNumberUp();
    }

    public void MedalDonateMinus()
    {
        Debug.Log("MedalDonateMinus()");
        CMD.DonateNumberDown();
    }

    public void MedalDonateConfirm()
    {
        Debug.Log("MedalDonateConfirm()");
        // The amount is parsed from the label text, so the label must hold a plain integer, as
        // ClubMedalDonate writes it.
        int _DonateMedalNumber = Convert.ToInt32(CMD.UILabel_DonateNumber.text);
        int _MyMedalNumber = Raldavik.GAME_DATA.medal;
        Debug.Log("MedalDonateConfirm() -> _DonateMedalNumber : " + _DonateMedalNumber);
        Debug.Log("MedalDonateConfirm() -> _MyMedalNumber : " + _MyMedalNumber);
        // Asking to donate more than GAME_DATA.medal shows message 67 and sends nothing.
        if(_DonateMedalNumber > _MyMedalNumber)
        {
            PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[67]);
            return;
        }

        ClubHome CH = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
        // The amount is stored on ClubHome before the request so ClubMedalDonateComplete can add
        // it to the cached total.
        CH.SetSentDonateMedal(_DonateMedalNumber);

        NetworkManager.instance.GetClubMedalSend(_DonateMedalNumber);
        PopupMenuScript PMS = GameObject.Find("PopupMenu").transform.GetComponent<PopupMenuScript>();
        PMS.Clear();
    }

    public void MedalDonateCancel()
    {
        Debug.Log("MedalDonateCancel()");

        PopupMenuScript PMS = GameObject.Find("PopupMenu").transform.GetComponent<PopupMenuScript>();
        PMS.Clear();
    }
}
