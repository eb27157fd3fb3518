/*
 * Declares the reply types that the client fills from server JSON. Every class except StoC_Base
 * extends StoC_Base, so each reply carries result, session_id, user_uid and seq along with its own
 * fields. Field names and types are the whole contract: a reader that binds JSON keys to public
 * fields by name leaves any field without a matching key at its default value. Lists arrive as
 * string arrays, and each element holds one row that the caller still has to parse. The classes
 * only hold data: they have no methods and share no state.
 */
using UnityEngine;
using JsonFx.Json;

public class StoC_CashRanking : StoC_Base
{
    /// <summary>
    /// This field has no initializer, so it stays null when the reply has no UserListData key. Code
    /// that reads it must test for null before looping, unlike the lists further down that default
    /// to new string[0].
    /// </summary>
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

/// <summary>
/// The reply carries both diamond and friends_slot_count, so a single response can refresh both
/// values on the caller's side without another request.
/// </summary>
public class StoC_FriendSlotBuy : StoC_Base
{
    public int diamond;
    public int friends_slot_count;
}

public class StoC_FriendAdd : StoC_Base
{
    /// <summary>
    /// This is a single string, not an array like UserListData, so it needs its own splitting. The
    /// field of the same name in StoC_LobbyInfo is documented as comma separated uids.
    /// </summary>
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
    /// Keep this as long to match every other *_utc and utc_date field in the file, so stamps taken
    /// from different replies can be compared without casts.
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
    /// <summary>
    /// The id is a long, like every uid and club id here, so it is not narrowed to int when stored.
    /// </summary>
    public long chat_id;
}

/// <summary>
/// This class adds no fields, so the caller learns the outcome only from the inherited result.
/// </summary>
public class StoC_ChatBoxDelete : StoC_Base
{
}

public class StoC_VoteList : StoC_Base
{
    public string[] arrSingerVoteData;
    public int VotePeriod;
}

//--[Reply classes read by NetworkManager]--------------------------------------

/// <summary>
/// Common part of every reply. result 0 means success; any other value is an error code.
/// </summary>
public class StoC_Base
{
    public int result;
    public string session_id;
    /// <summary>
    /// The type is long, matching player_uid, master_user_uid and the *_club_id fields, so uids
    /// from any reply can be compared directly.
    /// </summary>
    public long user_uid;
    public int seq;
}

public class StoC_AuthInfo : StoC_Base
{
    public string json_key;
}

public class StoC_GetGuestAccount : StoC_Base
{
    public string guest_sns_id;
}

public class StoC_AuthLogin : StoC_Base
{
    public int dbno;
    public int blocktype;
    /// <summary>
    /// This is the only DateTime field in the file, since every other time value is a long. Filling
    /// it therefore relies on the JSON reader's own conversion from the reply's date text.
    /// </summary>
    public System.DateTime blockdate;
    public int daily_loginreward_check;
    public int friends_slot_count;
    public int first_payment_check;
    /// <summary>
    /// The initializer means a reply without CardData leaves an empty array here, not null.
    /// StoC_CardMain.CardData has no initializer and does stay null.
    /// </summary>
    public string[] CardData = new string[0];   // main card only
    public long CardDataExp;
}

public class StoC_ProfileCreate : StoC_Base
{
    public int dbno;
}

public class StoC_LobbyInfo : StoC_Base
{
    public string nickname;
    public string photo;
    public int birth;
    public int gender;
    public int areano;
    public string blood_type;
    public int constellation;
    public int popularity;
    public long exp;
    public int cash_exp;
    public long club_id;
    public int point;
    public int diamond;
    public int medal;
    public int heart;
    public int dailyheart;
    public int notesymbols;
    public string friend_list;      // comma separated uids
    public int gamerank;
    public int popularityrank;
    public int weekno;
    public long notesymbols_utc;
    public long dailyheart_recharge_utc;
    public long club_rejoin_utc;
    public long song_voucher_utc;
    public long utc_date;
}

public class StoC_FriendRecommendation : StoC_Base
{
    /// <summary>
    /// Lists initialised to new string[0] stay empty rather than null when the reply omits them, so
    /// callers can loop over them without a null check. A reply that does send the key replaces the
    /// empty array.
    /// </summary>
    public string[] UserListData = new string[0];
}

public class StoC_MusicTop1 : StoC_Base
{
    public int song_idx;
    public int result_cnt;
    public string[] UserListData = new string[0];
}

public class StoC_MusicTopRanker : StoC_Base
{
    public int result_cnt;
    public string[] UserListData = new string[0];
}

public class StoC_ProfileInfo : StoC_Base
{
    public long player_uid;
    public string nickname;
    public string photo;
    public string photo2;
    public string photo3;
    public string photo4;
    public int photo_slot_count;
    public int birth;
    public int gender;
    public int areano;
    public string blood_type;
    public int constellation;
    public int popularity;
    public long exp;
    public int cash_exp;
    public int gamerank;
    public int popularityrank;
    public string introduction;
    public long club_id;
    public string clubname;
    public int club_rank;
    public int myclub_rank;
    public int medal;               // the club's medals
}

/// <summary>
/// This class and the three edit replies after it add no fields. Success or failure is read from
/// result alone, and the caller keeps the value it sent if it wants to show it.
/// </summary>
public class StoC_ProfileNicknameEdit : StoC_Base
{
}

public class StoC_ProfileBirthEdit : StoC_Base
{
}

public class StoC_ProfileIntroductionEdit : StoC_Base
{
}

public class StoC_ProfilePhotoEdit : StoC_Base
{
}

public class StoC_ProfilePhotoSlotBuy : StoC_Base
{
    /// <summary>
    /// A purchase reply returns diamond and photo_slot_count together, so both displayed values can
    /// be updated from this one object.
    /// </summary>
    public int diamond;
    public int photo_slot_count;
}

public class StoC_ProfileHeartSend : StoC_Base
{
    public int heart;
    public int dailyheart;
    public long dailyheart_recharge_utc;
    /// <summary>
    /// utc_date comes in the same reply as dailyheart_recharge_utc, so both stamps are read from a
    /// single server response.
    /// </summary>
    public long utc_date;
}

public class StoC_StoreItemList : StoC_Base
{
    public int item_cate;           // 1 to 7
    public string[] ItemListData = new string[0];
}

public class StoC_InventoryList : StoC_Base
{
    public string[] ItemListData = new string[0];
}

public class StoC_CardList : StoC_Base
{
    public string[] CardListData = new string[0];
}

public class StoC_CardDelete : StoC_Base
{
    public long card_idx;
    public int point;
}

public class StoC_CardMain : StoC_Base
{
    /// <summary>
    /// There is no initializer here, unlike StoC_AuthLogin.CardData, so an omitted key leaves this
    /// null and readers must check before indexing.
    /// </summary>
    public string[] CardData;
    public long CardDataExp;
}

public class StoC_BuySongList : StoC_Base
{
    public string[] BuySongListData = new string[0];
}

public class StoC_SongBuy : StoC_Base
{
    public int diamond;
}

public class StoC_SongVoucherCheck : StoC_Base
{
    public long song_voucher_utc;
}

public class StoC_MyPlayRank : StoC_Base
{
    public string[] RankListData = new string[0];
}

public class StoC_GameStart : StoC_Base
{
    public string enter_key;
    public int notesymbols;
    public long notesymbols_utc;
    public int point;
    public int diamond;
    public int medal;
    public long exp;
    public long utc_date;
    public int HpKeeper;
    public int GuardGage;
    public int ComboGuard;
    public int FeverGage;
    /// <summary>
    /// This is a plain string, not the string[] used by StoC_AuthLogin and StoC_CardMain, so it
    /// takes its own parse step before any card value can be read.
    /// </summary>
    public string CardData;         // the play card, one JSON object
    public long CardDataExp;
}

public class StoC_GameResult : StoC_Base
{
    /// <summary>
    /// The get_* fields sit beside point, medal, heart and exp in one reply, so the caller can show
    /// both figures from the same object without combining them itself.
    /// </summary>
    public int get_point;
    public int get_exp;
    public int get_medal;
    public int get_heart;
    public int get_score;
    public int point;
    public int diamond;
    public int medal;
    public int heart;
    public long exp;
}

public class StoC_StoreNotesymbolsBuy : StoC_Base
{
    public int item_code;
    public int notesymbols;
    public long notesymbols_utc;
    public long utc_date;
    public int point;
    public int diamond;
}

public class StoC_StorePointBuy : StoC_Base
{
    public int item_code;
    public int point;
    public int diamond;
}

public class StoC_StoreCardBuy : StoC_Base
{
    public int item_code;
    public int point;
    public int diamond;
    /// <summary>
    /// The bought card's values arrive as flat typed fields rather than a JSON string like
    /// CardData, so the reader fills them directly and no second parse is needed.
    /// </summary>
    public int card_id;
    public int grade;
    public int star;
    public long exp;
    public int skill1;
    public int skill1_point;
    public int skill2;
    public int skill2_point;
    public int skill3;
    public int skill3_point;
}

public class StoC_StoreVoucherBuy : StoC_Base
{
    public int point;
    public int diamond;
    public long song_voucher_utc;
}

public class StoC_StoreDiamondBuy : StoC_Base
{
    public int item_code;
    /// <summary>
    /// order_id is a long, which keeps it in the same numeric type as the other ids in this file.
    /// </summary>
    public long order_id;
}

/// <summary>
/// This class has no fields of its own, so a failed purchase is reported only through the inherited
/// result.
/// </summary>
public class StoC_StoreDiamondBuyFail : StoC_Base
{
}

public class StoC_StoreDiamondBuyCheck : StoC_Base
{
    public int item_code;
    public int status;              // 0: not paid yet, 1: paid
    public int point;
    public int diamond;
    public int cash_exp;
}

/// <summary>
/// Like StoC_StoreDiamondBuyFail, this carries only the base fields.
/// </summary>
public class StoC_StoreDiamondBuyCheckFail : StoC_Base
{
}

public class StoC_ChannelInfo360 : StoC_Base
{
    public string access_token;
    /// <summary>
    /// expires_in is an int while every time stamp in this file is a long, so it should not be
    /// mixed with the *_utc values without a conversion.
    /// </summary>
    public int expires_in;
    public string refresh_token;
    public long channel_id;
    public string channel_name;
    public string channel_avatar;
}

public class StoC_ClubCreate : StoC_Base
{
    public long club_id;
}

public class StoC_ClubSearch : StoC_Base
{
    public long user_club_id;
    public long waiting_club_id;
    public long club_id;
    public string clubname;
    public string club_photo;
    public int medal;
    public int club_join_type;
    public int member_count;
}

public class StoC_ClubInfo : StoC_Base
{
    public string clubname;
    public string club_photo;
    public string introduction;
    public int member_count;
    public long master_user_uid;
    public int club_join_type;
    public string new_notice;
    public string new_board;
    public string new_member;       // comma separated uids
    public int medal;
    public int club_rank;
    public int myclub_rank;
}

public class StoC_ClubHome : StoC_Base
{
    public long user_club_id;
    public long club_id;
    public int gm_club_type;
    public string clubname;
    public string club_photo;
    public string introduction;
    public int member_count;
    public int club_join_type;
    public string new_notice;
    public string new_board;
    public string new_member;       // comma separated uids
    public int medal;
    public int club_rank;
    public int myclub_rank;
    public long master_user_uid;
    public long game_1st;
    public long medal_1st;
    public long popularity_1st;
    public long popularity_2nd;
    /// <summary>
    /// UserListData defaults to empty, so a club reply that lists no members can still be iterated
    /// safely.
    /// </summary>
    public string[] UserListData = new string[0];
}

public class StoC_ClubGmClubList : StoC_Base
{
    public long user_club_id;
    public string[] ClubListData = new string[0];
}

public class StoC_ClubList : StoC_Base
{
    public long user_club_id;
    public long waiting_club_id;
    /// <summary>
    /// totalcount is a long while member_count elsewhere is an int, so casting between them needs
    /// care.
    /// </summary>
    public long totalcount;
    public string[] ClubListData = new string[0];
}

public class StoC_ClubJoin : StoC_Base
{
}

public class StoC_ClubJoinCancel : StoC_Base
{
}

public class StoC_ClubWithdrawal : StoC_Base
{
    public long club_rejoin_utc;
    public long utc_date;
}

public class StoC_ClubRejoinItemBuy : StoC_Base
{
    public int point;
    public int diamond;
}

public class StoC_ClubMemberList : StoC_Base
{
    public long totalcount;
    public string[] UserListData = new string[0];
}

public class StoC_ClubGmClubMemberList : StoC_Base
{
    public long totalcount;
    public string[] UserListData = new string[0];
}

public class StoC_ClubMemberSearch : StoC_Base
{
    public string[] UserListData = new string[0];
}

public class StoC_ClubMedalSend : StoC_Base
{
    public int medal;
}

public class StoC_ClubPhotoEdit : StoC_Base
{
}

public class StoC_ClubIntroductionEdit : StoC_Base
{
}

public class StoC_FriendRanking : StoC_Base
{
    public int this_weekno;
    public string[] UserListData = new string[0];
}

public class StoC_ClubRanking : StoC_Base
{
    public string[] ClubListData = new string[0];
}

public class StoC_GmClubRanking : StoC_Base
{
    public string[] ClubListData = new string[0];
}

public class StoC_AllPopularityRanking : StoC_Base
{
    public string[] UserListData = new string[0];
    /// <summary>
    /// myRankDataInfo also defaults to an empty array, so code that reads its first element must
    /// check Length first.
    /// </summary>
    public string[] myRankDataInfo = new string[0];
}

public class StoC_AllGameScoreRanking : StoC_Base
{
    public string[] UserListData = new string[0];
    public string[] myRankDataInfo = new string[0];
}

public class StoC_InClubPopularityRanking : StoC_Base
{
    public string[] UserListData = new string[0];
    public string[] myRankDataInfo = new string[0];
}

public class StoC_InClubMedalRanking : StoC_Base
{
    public string[] UserListData = new string[0];
    public string[] myRankDataInfo = new string[0];
}

public class StoC_InClubGameRanking : StoC_Base
{
    public string[] UserListData = new string[0];
    public string[] myRankDataInfo = new string[0];
}

/// <summary>
/// A missing list is left null, which keeps the notices already shown.
/// </summary>
public class StoC_PopupNotice : StoC_Base
{
    public string[] NoticeListData;
}

public class StoC_PopupEvent : StoC_Base
{
    /// <summary>
    /// Like NoticeListData, this has no initializer, so an omitted list stays null rather than
    /// empty.
    /// </summary>
    public string[] EventListData;
}
