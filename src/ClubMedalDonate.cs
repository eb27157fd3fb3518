/*
 * Holds the number of medals to donate and mirrors it in UILabel_DonateNumber, which
 * ClubMedalDonateButton reads back as text on confirm.
 */
using UnityEngine;

public class ClubMedalDonate : MonoBehaviour
{
    [SerializeField]
    public UILabel UILabel_DonateNumber;

    int DonateNumber = 0;

    public void SetDonateNumberZero()
    {
        DonateNumber = 0;
        UILabel_DonateNumber.text = "0";
    }
    
	void Start ()
    {
        UILabel_DonateNumber.text = DonateNumber.ToString();
    }
	
	void Update ()
    {
	    
	}

    public void DonateNumberUp()
    {
        DonateNumber++;

        UILabel_DonateNumber.text = DonateNumber.ToString();

    }

    /// <summary>
    /// The count is clamped at 0; there is no upper limit here.
    /// </summary>
    public void DonateNumberDown()
    {
        DonateNumber--;
        if(DonateNumber < 0)
        {
            DonateNumber = 0;
        }
        UILabel_DonateNumber.text = DonateNumber.ToString();
    }
}
