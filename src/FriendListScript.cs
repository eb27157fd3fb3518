/*
 * Fills a scroll view with one row per entry of GAME_DATA.listFriendList, each row made from a
 * prefab that is loaded once in Awake. RefreshFriendList only sends the server request and draws
 * nothing itself.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// The friend list (MESSAGE scene, FRIEND page): one row a friend slot of GAME_DATA.listFriendList.
/// </summary>
public class FriendListScript : MonoBehaviour
{
    public static FriendListScript instance = null;

    public UIScrollView2 scrollView;
    private GameObject objPF;

    void Awake()
    {
        if (instance == null) instance = this;

        objPF = Resources.Load("Prefabs/FriendListObject") as GameObject;
    }

    public void SetFriendList()
    {
        List<FRIEND_OBJECT> list = GAME_DATA.listFriendList;
        int count = list.Count;
        // The callback captures this list and its count, so rows drawn later still show the data
        // of this call; an index out of range leaves its row unset.
        scrollView.Init(count, (UIListItem item, int index) =>
        {
            if (0 <= index && index < count)
            {
                item.Target.GetComponent<FriendListObjectScript>().SetData(list[index]);
            }
        }, objPF);
        scrollView.ResetPosition();
    }

    public void RefreshFriendList()
    {
        NetworkManager.instance.GetFriendList();
    }
}
