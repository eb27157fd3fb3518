using UnityEngine;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// SINGER_VOTE menu of the PopupMenu: the singers with their votes. A singer is picked, then the
/// server says whether the vote is free (SendVoteInsert) or paid (ClickVote).
/// </summary>
public class SingerVoteScript : MonoBehaviour
{
    public UILabel[] lblSinger = new UILabel[8];
    public UILabel[] lblVote = new UILabel[8];
    public UILabel lblPicked;

    private int picked_singer = 0;

    public static SingerVoteScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SetVoteSingerInfo()
    {
        List<VOTE_SINGER_INFO> singers = new List<VOTE_SINGER_INFO>(GAME_DATA.dicVoteSingerList.Values);

        for (int i = 0; i < lblSinger.Length; i++)
        {
            if (i < singers.Count)
            {
                int votes = 0;
                foreach (VOTE_OBJECT vote in GAME_DATA.listVoteList)
                {
                    if (vote.singer_idx == singers[i].singer_idx)
                        votes = vote.vote_count;
                }
                lblSinger[i].text = singers[i].singer_name;
                lblVote[i].text = string.Format("{0}", votes);
            }
            else
            {
                lblSinger[i].text = string.Empty;
                lblVote[i].text = string.Empty;
            }
        }
    }

    public void ClickSinger(int singer_idx)
    {
        picked_singer = singer_idx;
        lblPicked.text = GAME_DATA.dicVoteSingerList.ContainsKey(singer_idx) ? GAME_DATA.dicVoteSingerList[singer_idx].singer_name : string.Empty;

        NetworkManager.instance.GetVoteAlreadyCheck();
    }

    /// <summary>
    /// Free vote for the picked singer.
    /// </summary>
    public void SendVoteInsert()
    {
        NetworkManager.instance.GetVoteInsert(picked_singer);
    }

    /// <summary>
    /// Paid vote: asks first (message 43), votes on OK.
    /// </summary>
    public void ClickVote()
    {
        PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[43], PopupManager.PopupType.OK_CANCEL, OnPopupVote);
    }

    private void OnPopupVote(int res)
    {
        if (res == 0)
        {
            SendVoteInsert();
        }
    }
}
