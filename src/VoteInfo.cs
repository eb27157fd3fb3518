//--[Server -> Client]--------------------------------------

// 유저가 이미 투표했는지 여부
public class StoC_VoteAlreadyCheck : StoC_Base
{
    /// <summary>
    /// Per the existing comment, 0 means the user has not voted yet and any positive count means a
    /// vote is already recorded.
    /// </summary>
    public int getVoteChkCnt = 0;          // 이미 투표했으면 0 이상 , 0이면 미투표
    public int VotePeriod = 0;  // 투표 기간
}

// VOTE_SAVE
public class StoC_VoteInsert : StoC_Base
{
    /// <summary>
    /// Same vote-count meaning as in StoC_VoteAlreadyCheck; the diamond field that follows is the
    /// balance after the vote.
    /// </summary>
    public int getVoteChkCnt = 0;
    public int diamond = 0; // 결과적으로 보유한 다이아
}


// VOTE_SAVE
public class StoC_VoteSingerList : StoC_Base
{
    /// <summary>
    /// Left null unless the server sends it, so callers should check for null before reading it.
    /// </summary>
    public string[] singerInfoData;
    public int VotePeriod = 0;  // 투표 기간
}
