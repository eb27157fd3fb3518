/*
 * Fills the labels from the given card: its id, then grade and star, then three skill and point
 * pairs. ClickClose hides the object through ThisObject.
 */
using UnityEngine;
using Raldavik;

/// <summary>
/// Shows the spirit card just bought in the shop. NetworkManager activates ThisObject first.
/// </summary>
public class SpiritOpenMaster : MonoBehaviour
{
    public UILabel lblCard;
    public UILabel lblGrade;
    public UILabel lblSkill;

    public static SpiritOpenMaster instance = null;

    public GameObject ThisObject
    {
        get { return gameObject; }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SetCardData(SPIRIT_CARD card, int itemcode)
    {
        lblCard.text = string.Format("{0}", card.card_id);
        lblGrade.text = string.Format("grade {0} star {1}", card.grade, card.star);
        // Skill 5 with 20 points shows as "5:20".
        lblSkill.text = string.Format("{0}:{1} {2}:{3} {4}:{5}", card.skill1, card.skill1_point, card.skill2, card.skill2_point, card.skill3, card.skill3_point);
    }

    public void ClickClose()
    {
        ThisObject.SetActive(false);
    }
}
