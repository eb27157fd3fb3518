using UnityEngine;

/// <summary>
/// VIP badge on a user row; hidden for players without a VIP level.
/// </summary>
public class VipIconScript : MonoBehaviour
{
    public UILabel lblVip;

    public void SetLevel(int level)
    {
        lblVip.text = string.Format("VIP{0}", level);
        gameObject.SetActive(level > 0);
    }
}
