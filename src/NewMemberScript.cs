using UnityEngine;

/// <summary>
/// Shows the club's newest member on the club home.
/// </summary>
public class NewMemberScript : MonoBehaviour
{
    public static NewMemberScript instance = null;

    public UILabel lblNickname;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    public void SetNewMember(Raldavik.USER_PROFILE member)
    {
        // A new member missing from the reply's member list is null.
        if (member == null)
            return;

        lblNickname.text = member.nickname;
    }
}
