using UnityEngine;
using Raldavik;

/// <summary>
/// DAILY_REWARD menu of the PopupMenu: today's shared reward item and the player's own message.
/// </summary>
public class DailyRewardMaster : MonoBehaviour
{
    public UILabel lblItem;
    public UILabel lblBuff;
    public UILabel lblMessage;

    public static DailyRewardMaster instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void OnEnable()
    {
        CallBack();
    }

    /// <summary>
    /// The reward list or a reward buy arrived.
    /// </summary>
    public void CallBack()
    {
        DAILY_REWARD_ITEM item = GAME_DATA.daily_reward_item;
        DAILY_REWARD_CHECK check = GAME_DATA.daily_reward_check;

        lblItem.text = string.IsNullOrEmpty(item.item_name) ? string.Empty : string.Format("{0} x{1}", item.item_name, item.item_count);
        lblBuff.text = check.buff;
        lblMessage.text = check.message;
    }

    public void ClickBuy(int day)
    {
        NetworkManager.instance.GetDailyRewardBuy(day);
    }
}
