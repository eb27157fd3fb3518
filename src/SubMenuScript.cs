using UnityEngine;
using Raldavik;

/// <summary>
/// Bottom menu, kept across scenes: new chat and post marks, and the first payment mark.
/// </summary>
public class SubMenuScript : MonoBehaviour
{
    public GameObject objMessageNewChat;
    public GameObject objMessageNewPost;
    public GameObject objFirstPayment;

    public static SubMenuScript instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // The new marks show only after a check says so.
        NGUITools.SetActive(objMessageNewChat, false);
        NGUITools.SetActive(objMessageNewPost, false);
    }

    void Start()
    {
        UpdateSubtitle();
    }

    public void UpdateSubtitle()
    {
        // first_payment_check 1: the first payment bonus is still open.
        NGUITools.SetActive(objFirstPayment, GAME_DATA.first_payment_check == 1);
    }
}
