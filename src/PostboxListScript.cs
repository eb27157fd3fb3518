using UnityEngine;
using System.Text;
using Raldavik;

/// <summary>
/// The postbox (MESSAGE scene, POSTBOX page): one line a post of GAME_DATA.listPostboxList:
/// post id, sender, post type and count.
/// </summary>
public class PostboxListScript : MonoBehaviour
{
    public static PostboxListScript instance = null;

    public UILabel lblPostList;

    private long target_post_id = 0;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    public void SetPostboxList()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < GAME_DATA.listPostboxList.Count; i++)
        {
            POSTBOX_OBJECT post = GAME_DATA.listPostboxList[i];
            if (i > 0) sb.Append("\n");
            sb.AppendFormat("{0} {1} [{2}] x{3}", post.post_id, post.sender_nickname, post.post_type, post.post_cnt);
        }
        lblPostList.text = sb.ToString();
    }

    /// <summary>
    /// The post is kept until the reply (or its error) deletes it.
    /// </summary>
    public void ClickUse(long post_id, long sender)
    {
        target_post_id = post_id;
        NetworkManager.instance.GetPostboxUse(post_id, sender);
    }

    public void DeleteTargetPostboxObject()
    {
        GAME_DATA.listPostboxList.RemoveAll(p => p.post_id == target_post_id);
        target_post_id = 0;
        SetPostboxList();
    }
}
