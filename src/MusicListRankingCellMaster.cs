/*
 * Writes the selected song's top rankers into a fixed row of label pairs; with hasData false every
 * label is blanked.
 */
using UnityEngine;
using Raldavik;

/// <summary>
/// Top ten players of the selected song (GAME_DATA.listMusicTopRanker).
/// </summary>
public class MusicListRankingCellMaster : MonoBehaviour
{
    public UILabel[] lblNickname = new UILabel[10];
    public UILabel[] lblScore = new UILabel[10];

    public static MusicListRankingCellMaster instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SetListItem(bool hasData)
    {
        // Only as many rankers as there are labels are shown: with 14 rankers the loop still stops
        // at the tenth label, and with 3 rankers rows 4 to 10 are blanked.
        int count = hasData ? GAME_DATA.listMusicTopRanker.Count : 0;

        for (int i = 0; i < lblNickname.Length; i++)
        {
            if (i < count)
            {
                lblNickname[i].text = GAME_DATA.listMusicTopRanker[i].nickname;
                lblScore[i].text = string.Format("{0}", GAME_DATA.listMusicTopRanker[i].gamescore);
            }
            else
            {
                lblNickname[i].text = string.Empty;
                lblScore[i].text = string.Empty;
            }
        }
    }
}
