/*
 * Picking a category shows the cached items at once and also sends a list request. SetItemList
 * fills six fixed label slots and records curCategory. ClickBuy uses curCategory both to find the
 * item and to choose which purchase request to send.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// SHOP page: the items of one category (GAME_DATA.listShopItemList) with their buy buttons.
/// Categories: 0 diamond, 1 point, 2 spirit card (shows the card vouchers), 3 note, 4 song voucher.
/// </summary>
public class ShopScript : MonoBehaviour
{
    public UILabel[] lblItemName = new UILabel[6];
    public UILabel[] lblItemPrice = new UILabel[6];
    public UILabel lblVoucher;

    /// <summary>
    /// Only SetItemList sets this, so a buy always applies to the category shown last.
    /// </summary>
    private int curCategory = 0;

    public static ShopScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public int GetCurCategory()
    {
        return curCategory;
    }

    /// <summary>
    /// Shows what is cached at once; NetworkManager asks the server unless within the cool-down.
    /// </summary>
    public void ClickCategory(int category)
    {
        SetItemList(category);
        NetworkManager.instance.GetStoreItemList(category, false);
    }

    public void SetItemList(int category)
    {
        curCategory = category;
        // The category must index listShopItemList. A null list blanks every slot; with 4 items,
        // slots 4 and 5 are blanked.
        List<SHOP_ITEM> list = GAME_DATA.listShopItemList[category];

        for (int i = 0; i < lblItemName.Length; i++)
        {
            if (list != null && i < list.Count)
            {
                lblItemName[i].text = list[i].item_name;
                lblItemPrice[i].text = string.Format("{0}", list[i].item_price);
            }
            else
            {
                lblItemName[i].text = string.Empty;
                lblItemPrice[i].text = string.Empty;
            }
        }

        if (category == 2)
        {
            lblVoucher.text = string.Format("{0} / {1} / {2}", GAME_DATA.card_voucher_low, GAME_DATA.card_voucher_mid, GAME_DATA.card_voucher_high);
        }
        else
        {
            lblVoucher.text = string.Empty;
        }
    }

    public void ClickBuy(int index)
    {
        List<SHOP_ITEM> list = GAME_DATA.listShopItemList[curCategory];
        // A slot with no item does nothing, for example slot 5 when the list holds 4 items.
        if (list == null || index >= list.Count)
        {
            return;
        }

        int itemcode = list[index].item_code;
        // Any other category value sends no request.
        switch (curCategory)
        {
            case 0: NetworkManager.instance.GetStoreDiamondBuy(itemcode); break;
            case 1: NetworkManager.instance.GetStorePointBuy(itemcode); break;
            case 2: NetworkManager.instance.GetStoreCardBuy(itemcode); break;
            case 3: NetworkManager.instance.GetStoreNoteBuy(itemcode); break;
            case 4: NetworkManager.instance.GetStoreVoucherBuy(itemcode); break;
        }
    }
}
