/*
 * Button handlers on member list rows: a member row opens the profile for the stored uid, and the
 * page rows move ClubMemberListMaster one page back or forward and request that page.
 */
using UnityEngine;

/// <summary>
/// MemberUid holds a user uid, not a list position. -1 means unset.
/// </summary>
public class ClubMemberListButton : MonoBehaviour
{
	long MemberUid = -1;
	
	void Awake ()
    {
	
	}

	void Start ()
    {
	
	}
	
	void Update ()
    {
	    
	}

	public void SetMemberUid(long _uid)
    {
        MemberUid = _uid;
	}

	public void MemberListButtonClick()
	{
        ClubUIManager.instance.SetUserProfileUID(MemberUid);
		NetworkManager.instance.GetProfileInfo( MemberUid );

    }

	public void MemberListPrevClick()
	{
        Debug.Log("MemberListPrevClick()");

        ClubMemberListMaster CMLM = GameObject.Find("UserList" ).transform.GetComponent<ClubMemberListMaster>();
        // The page is stored before the request because ClubMemberListMaster.CallBack works out
        // its row counts from the current page.
        CMLM.SetNowPage(CMLM.GetNowPage() - 1);
        NetworkManager.instance.GetClubMemberList(CMLM.GetNowPage());
	}

	public void MemberListNextClick()
	{
		Debug.Log("MemberListNextClick()");

		ClubMemberListMaster CMLM = GameObject.Find("UserList" ).transform.GetComponent<ClubMemberListMaster>();
		CMLM.SetNowPage(CMLM.GetNowPage() + 1);
		NetworkManager.instance.GetClubMemberList(CMLM.GetNowPage());
	}
}
