using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// SPIRIT page: the player's spirit cards (GAME_DATA.listMyCardIndex), the main card first.
/// </summary>
public class SpiritCellListMaster : MonoBehaviour
{
    public UILabel[] lblCard = new UILabel[15];

    private long deleting_card_idx;

    public static SpiritCellListMaster instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// The card list arrived.
    /// </summary>
    public void CallBack()
    {
        for (int i = 0; i < lblCard.Length; i++)
        {
            lblCard[i].text = string.Empty;
            if (i >= GAME_DATA.listMyCardIndex.Count)
            {
                continue;
            }

            long idx = GAME_DATA.listMyCardIndex[i];
            SPIRIT_CARD card;
            if (GAME_DATA.dicSpiritCardlist.TryGetValue(idx, out card))
            {
                lblCard[i].text = string.Format("{0} grade {1} star {2}{3}", card.card_id, card.grade, card.star, idx == GAME_DATA.main_card_id ? " MAIN" : string.Empty);
            }
        }
    }

    /// <summary>
    /// A card became the main card.
    /// </summary>
    public void CallBack_PutOn()
    {
        CallBack();
    }

    /// <summary>
    /// The card asked for in ClickDelete is gone.
    /// </summary>
    public void RemoveCallBack()
    {
        GAME_DATA.listMyCardIndex.Remove(deleting_card_idx);
        GAME_DATA.dicSpiritCardlist.Remove(deleting_card_idx);
        deleting_card_idx = 0;
        CallBack();
    }

    public void ClickPutOn(int index)
    {
        NetworkManager.instance.GetCardMain(GAME_DATA.listMyCardIndex[index]);
    }

    public void ClickDelete(int index)
    {
        deleting_card_idx = GAME_DATA.listMyCardIndex[index];
        NetworkManager.instance.GetCardDelete(deleting_card_idx);
    }
}
