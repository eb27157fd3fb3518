using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Field names are the reply's JSON keys, so renaming or recasing one leaves it at its default
/// value instead of failing.
/// </summary>
public class StoC_CashRanking : StoC_Base
{
    public string[] UserListData;
}

public class StoC_FriendNearbyOtherGender : StoC_Base
{
    public string[] UserListData;
}

public class StoC_FriendNearbyEqualGender : StoC_Base
{
    public string[] UserListData;
}

public class StoC_FriendList : StoC_Base
{
    public int friends_slot_count;
    public string[] UserListData;
}

public class StoC_FriendSlotBuy : StoC_Base
{
    public int diamond;
    public int friends_slot_count;
}

public class StoC_FriendAdd : StoC_Base
{
    public string friend_list;
}

public class StoC_FriendDelete : StoC_Base
{
    public string friend_list;
}

public class StoC_PostboxList : StoC_Base
{
    public string[] PostBoxListData;
}

public class StoC_PostboxNewCheck : StoC_Base
{
    public int PostBoxNewCheck;
}

public class StoC_PostboxUse : StoC_Base
{
    public int  post_kind;
    public int post_type;
    public int post_cnt;
    public int      diamond;        // 보유 다이아몬드
    public int      point;          // 보유 포인트
    public int      notesymbols;
    /// <summary>
    /// Kept as long, because narrowing it to int can overflow on large values.
    /// </summary>
    public long song_voucher_utc;
}

public class StoC_ChatNewCheck : StoC_Base
{
    public int ChatBoxNewCheck;
}

public class StoC_ChatList : StoC_Base
{
    public string[] ChatBoxListData;
}

public class StoC_ChatContentsList : StoC_Base
{
    public string[] ChatBoxContentsListData;
    public string[] ChatBoxUserInfo;
}

public class StoC_ChatSend : StoC_Base
{
    public long chat_id;
}

/// <summary>
/// No fields of its own, so only the base reply data is read.
/// </summary>
public class StoC_ChatBoxDelete : StoC_Base
{
}

public class StoC_VoteList : StoC_Base
{
    public string[] arrSingerVoteData;
    public int VotePeriod;
}
