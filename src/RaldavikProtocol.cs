/*
 * Each constant is both the path appended to SERVER_URL.game for the POST and the key
 * RaldavikServer looks up in dicReplyType once a reply's result is 0. A command therefore needs a
 * constant and an entry: without the entry its successful replies reach onServerReqError as code
 * 1000. Commands whose reply holds nothing past result share StoC_Base. Log commands are sent
 * through RequestLog, whose replies are never looked up.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Command names of the game server, each the last part of the address a request is posted to,
/// and the reply class each command's answer is read into.
/// </summary>
public class RaldavikProtocol
{
    // Sign-in
    public const string POST_AUTH_INFO = "auth_info";
    /// <summary>
    /// Sent with only the account fields every body carries.
    /// </summary>
    public const string POST_AUTH_GET_GUEST_ACCOUNT = "auth_get_guest_account";
    /// <summary>
    /// Sent with convert 0, or with convert 1 plus sns_id (overwriting the account one) and
    /// guest_sns_id.
    /// </summary>
    public const string POST_AUTH_LOGIN = "auth_login";
    /// <summary>
    /// Withdrawal and its cancel send only the account fields and are read as StoC_Base.
    /// </summary>
    public const string POST_AUTH_WITHDRAWAL = "auth_withdrawal";
    public const string POST_AUTH_WITHDRAWAL_CANCEL = "auth_withdrawal_cancel";
    /// <summary>
    /// Sends guest_sns_id and convert_sns_id from ACCOUNT_DATA; only the result is read.
    /// </summary>
    public const string POST_AUTH_CONVERT_GUESTID = "auth_convert_guestid";
    /// <summary>
    /// Sends appid, channelid, userid and token as given by the caller.
    /// </summary>
    public const string POST_SDK_CHANNEL_INFO = "sdk_channel_info";
    /// <summary>
    /// Sends one auth_code value.
    /// </summary>
    public const string POST_CHANNEL_INFO_360 = "channel_info_360";

    // Profile and lobby
    public const string POST_PROFILE_NICKNAME_CHECK = "profile_nickname_check";
    /// <summary>
    /// Sends nickname, birth, gender, areano, blood_type and constellation as held in GAME_DATA.
    /// </summary>
    public const string POST_PROFILE_CREATE = "profile_create";
    /// <summary>
    /// Sends player_uid; ProfileScript.RefreshProfileInfo reaches it through
    /// NetworkManager.GetProfileInfo.
    /// </summary>
    public const string POST_PROFILE_INFO = "profile_info";
    /// <summary>
    /// Each edit sends only the fields it changes.
    /// </summary>
    public const string POST_PROFILE_NICKNAME_EDIT = "profile_nickname_edit";
    /// <summary>
    /// Sends blood_type and constellation along with birth.
    /// </summary>
    public const string POST_PROFILE_BIRTH_EDIT = "profile_birth_edit";
    public const string POST_PROFILE_INTRODUCTION_EDIT = "profile_introduction_edit";
    /// <summary>
    /// Sends the photo name with the slot it goes into.
    /// </summary>
    public const string POST_PROFILE_PHOTO_EDIT = "profile_photo_edit";
    /// <summary>
    /// Sends nothing extra; RaldavikServer first records the diamond balance for the slot-buy log.
    /// </summary>
    public const string POST_PROFILE_PHOTO_SLOT_BUY = "profile_photo_slot_buy";
    /// <summary>
    /// RaldavikServer sends only player_uid with this command.
    /// </summary>
    public const string POST_PROFILE_HEART_SEND = "profile_heart_send";
    /// <summary>
    /// Only the account fields.
    /// </summary>
    public const string POST_LOBBY_INFO = "lobby_info";
    /// <summary>
    /// Sends latitude, longitude and gender from GAME_DATA, as the two nearby-friend commands do.
    /// </summary>
    public const string POST_FRIEND_RECOMMENDATION = "friend_recommendation";

    // Shop, cards, rewards
    public const string POST_STORE_ITEM_LIST = "store_item_list";
    /// <summary>
    /// The category goes under the key item_cate, the same key store_item_list uses.
    /// </summary>
    public const string POST_INVENTORY_LIST = "inventory_list";
    /// <summary>
    /// The four plain buys send only item_code.
    /// </summary>
    public const string POST_STORE_NOTESYMBOLS_BUY = "store_notesymbols_buy";
    public const string POST_STORE_POINT_BUY = "store_point_buy";
    public const string POST_STORE_CARD_BUY = "store_card_buy";
    public const string POST_STORE_VOUCHER_BUY = "store_voucher_buy";
    /// <summary>
    /// Sends item_code only; the fail and check commands below add IAP_DATA values.
    /// </summary>
    public const string POST_STORE_DIAMOND_BUY = "store_diamond_buy";
    /// <summary>
    /// Adds order_id to item_code.
    /// </summary>
    public const string POST_STORE_DIAMOND_BUY_FAIL = "store_diamond_buy_fail";
    /// <summary>
    /// Adds order_id and market_tid to item_code.
    /// </summary>
    public const string POST_STORE_DIAMOND_BUY_CHECK = "store_diamond_buy_check";
    /// <summary>
    /// Adds order_id to item_code.
    /// </summary>
    public const string POST_STORE_DIAMOND_BUY_CHECK_FAIL = "store_diamond_buy_check_fail";
    /// <summary>
    /// Sends nothing extra; delete and main send one card_idx.
    /// </summary>
    public const string POST_CARD_LIST = "card_list";
    public const string POST_CARD_DELETE = "card_delete";
    public const string POST_CARD_MAIN = "card_main";
    /// <summary>
    /// List sends nothing extra; buy sends day_no.
    /// </summary>
    public const string POST_DAILY_REWARD_LIST = "daily_reward_list";
    public const string POST_DAILY_REWARD_BUY = "daily_reward_buy";
    /// <summary>
    /// Sends coupon_code as typed.
    /// </summary>
    public const string POST_COUPON_INSERT = "coupon_insert";

    // Music and play
    public const string POST_MUSIC_TOP1 = "music_top1";
    /// <summary>
    /// Top-1 and top-ranker requests send song_idx.
    /// </summary>
    public const string POST_MUSIC_TOP_RANKER = "music_top_ranker";
    /// <summary>
    /// Sends nothing extra.
    /// </summary>
    public const string POST_MY_PLAY_RANK = "my_play_rank";
    public const string POST_BUY_SONG_LIST = "buy_song_list";
    /// <summary>
    /// Sends song_idx.
    /// </summary>
    public const string POST_SONG_BUY = "song_buy";
    /// <summary>
    /// Sends six PLAY_DATA values: song, difficulty, item info and cost, spirit and speed.
    /// </summary>
    public const string POST_GAME_START = "game_start";
    /// <summary>
    /// Sends sixteen PLAY_DATA values, enter_key first.
    /// </summary>
    public const string POST_GAME_RESULT = "game_result";
    /// <summary>
    /// Sends song_idx with PLAY_DATA.enter_key.
    /// </summary>
    public const string POST_GAME_EXP50PRO_ITEM_BUY = "game_exp50pro_item_buy";

    // Clubs
    public const string POST_CLUB_NAME_CHECK = "club_name_check";
    /// <summary>
    /// Sends clubname, club_photo and introduction.
    /// </summary>
    public const string POST_CLUB_CREATE = "club_create";
    /// <summary>
    /// Sends the player's own club id from GAME_DATA.club_id.
    /// </summary>
    public const string POST_CLUB_INFO = "club_info";
    /// <summary>
    /// Sends a caller-chosen club_id, which need not be the player's own.
    /// </summary>
    public const string POST_CLUB_HOME = "club_home";
    /// <summary>
    /// Sends nothing extra.
    /// </summary>
    public const string POST_CLUB_GM_CLUB_LIST = "club_gm_club_list";
    /// <summary>
    /// Sends a page number.
    /// </summary>
    public const string POST_CLUB_LIST = "club_list";
    /// <summary>
    /// Sends the club_id to join.
    /// </summary>
    public const string POST_CLUB_JOIN = "club_join";
    /// <summary>
    /// Sends GAME_DATA.club_id.
    /// </summary>
    public const string POST_CLUB_WITHDRAWAL = "club_withdrawal";
    /// <summary>
    /// Sends nothing extra.
    /// </summary>
    public const string POST_CLUB_REJOIN_ITEM_BUY = "club_rejoin_item_buy";
    /// <summary>
    /// Sends GAME_DATA.joining_club_id, not the current club id.
    /// </summary>
    public const string POST_CLUB_JOIN_CANCEL = "club_join_cancel";
    /// <summary>
    /// Read into the same class as the member list and sends GAME_DATA.club_id with a page.
    /// </summary>
    public const string POST_CLUB_WAITING_LIST = "club_waiting_list";
    /// <summary>
    /// Sends FLAG.club_home_id, the club on screen, with a page.
    /// </summary>
    public const string POST_CLUB_MEMBER_LIST = "club_member_list";
    /// <summary>
    /// Approve and delete send GAME_DATA.club_id and target_uid; only the result is read.
    /// </summary>
    public const string POST_CLUB_MEMBER_APPROVE = "club_member_approve";
    public const string POST_CLUB_MEMBER_DELETE = "club_member_delete";
    /// <summary>
    /// Sends GAME_DATA.club_id and a medal count.
    /// </summary>
    public const string POST_CLUB_MEDAL_SEND = "club_medal_send";
    /// <summary>
    /// Sends the new club_join_type; only the result is read.
    /// </summary>
    public const string POST_CLUB_JOIN_TYPE_EDIT = "club_join_type_edit";
    /// <summary>
    /// Photo and introduction edits send GAME_DATA.club_id with the new value.
    /// </summary>
    public const string POST_CLUB_PHOTO_EDIT = "club_photo_edit";
    public const string POST_CLUB_INTRODUCTION_EDIT = "club_introduction_edit";
    /// <summary>
    /// Sends the clubname searched for.
    /// </summary>
    public const string POST_CLUB_SEARCH = "club_search";
    /// <summary>
    /// Sends FLAG.club_home_id and a nickname.
    /// </summary>
    public const string POST_CLUB_MEMBER_SEARCH = "club_member_search";
    /// <summary>
    /// Sends FLAG.club_home_id and a page.
    /// </summary>
    public const string POST_CLUB_GM_CLUB_MEMBER_LIST = "club_gm_club_member_list";

    // Rankings
    public const string POST_FRIEND_RANKING = "friend_ranking";
    /// <summary>
    /// Sends only the account fields, as do the club, gm-club, all-player and cash rankings.
    /// </summary>
    public const string POST_CLUB_RANKING = "club_ranking";
    public const string POST_GM_CLUB_RANKING = "gm_club_ranking";
    public const string POST_ALL_POPULARITY_RANKING = "all_popularity_ranking";
    public const string POST_ALL_GAME_SCORE_RANKING = "all_game_score_ranking";
    /// <summary>
    /// The three in-club rankings send GAME_DATA.club_id.
    /// </summary>
    public const string POST_IN_CLUB_POPULARITY_RANKING = "in_club_popularity_ranking";
    public const string POST_IN_CLUB_MEDAL_RANKING = "in_club_medal_ranking";
    public const string POST_IN_CLUB_GAME_RANKING = "in_club_game_ranking";
    public const string POST_CASH_RANKING = "cash_ranking";
    /// <summary>
    /// Sends latitude, longitude and gender from GAME_DATA.
    /// </summary>
    public const string POST_FRIEND_NEARBY_OTHER_GENDER = "friend_nearby_other_gender";
    /// <summary>
    /// Same fields as the other-gender request.
    /// </summary>
    public const string POST_FRIEND_NEARBY_EQUAL_GENDER = "friend_nearby_equal_gender";

    // Friends and messages
    public const string POST_FRIEND_LIST = "friend_list";
    /// <summary>
    /// Sends the number of slots to buy.
    /// </summary>
    public const string POST_FRIEND_SLOT_BUY = "friend_slot_buy";
    /// <summary>
    /// Add and delete send friend_uid.
    /// </summary>
    public const string POST_FRIEND_ADD = "friend_add";
    public const string POST_FRIEND_DELETE = "friend_delete";
    /// <summary>
    /// List and new-check send only the account fields.
    /// </summary>
    public const string POST_POSTBOX_LIST = "postbox_list";
    public const string POST_POSTBOX_NEW_CHECK = "postbox_new_check";
    /// <summary>
    /// Sends the post_id to use.
    /// </summary>
    public const string POST_POSTBOX_USE = "postbox_use";
    public const string POST_CHAT_NEW_CHECK = "chat_new_check";
    public const string POST_CHAT_LIST = "chat_list";
    /// <summary>
    /// Sends the sender_uid whose messages are listed.
    /// </summary>
    public const string POST_CHAT_CONTENTS_LIST = "chat_contents_list";
    /// <summary>
    /// Sends receiver_uid and chatmessage.
    /// </summary>
    public const string POST_CHAT_SEND = "chat_send";
    /// <summary>
    /// Sends target_uid.
    /// </summary>
    public const string POST_CHAT_BOX_DELETE = "chat_box_delete";

    // Votes and notices
    public const string POST_VOTE_LIST = "vote_list";
    public const string POST_VOTE_ALREADY_CHECK = "vote_already_check";
    /// <summary>
    /// Sends singer_idx; the other vote commands send only the account fields.
    /// </summary>
    public const string POST_VOTE_INSERT = "vote_insert";
    public const string POST_VOTE_SINGER_LIST = "vote_singer_list";
    public const string POST_POPUP_NOTICE = "popup_notice";
    public const string POST_POPUP_EVENT = "popup_event";

    // Logs (their replies are only logged)
    public const string POST_LOG_GAME_JOIN = "log_game_join";
    /// <summary>
    /// Login, logout and join all send experience and the current goods as their description.
    /// </summary>
    public const string POST_LOG_GAME_LOGIN = "log_game_login";
    public const string POST_LOG_GAME_LOGOUT = "log_game_logout";
    public const string POST_LOG_GAME_PLAY_START = "log_game_play_start";
    public const string POST_LOG_GAME_PLAY_END = "log_game_play_end";
    /// <summary>
    /// Sends one unit priced from the shop list and the market_tid from IAP_DATA.
    /// </summary>
    public const string POST_LOG_IAP = "log_iap";
    public const string POST_LOG_ITEM_POINT_BUY = "log_item_point_buy";
    public const string POST_LOG_ITEM_NOTESYMBOLS_BUY = "log_item_notesymbols_buy";
    public const string POST_LOG_ITEM_ETC_BUY = "log_item_etc_buy";
    /// <summary>
    /// Its price is the diamond balance before the buy minus the balance after it.
    /// </summary>
    public const string POST_LOG_CHARACTER_BUY = "log_character_buy";
    public const string POST_LOG_SONG_BUY = "log_song_buy";
    public const string POST_LOG_GAME_ITEM_BUY = "log_game_item_buy";
    /// <summary>
    /// Photo and friend slot logs both price from the balance recorded when the slot buy was sent.
    /// </summary>
    public const string POST_LOG_PHOTO_SLOT_BUY = "log_photo_slot_buy";
    public const string POST_LOG_FRIEND_SLOT_BUY = "log_friend_slot_buy";
    public const string POST_LOG_HEART_SEND = "log_heart_send";
    public const string POST_LOG_POST_RECEIVE = "log_post_receive";

    /// <summary>
    /// Reply class of each command. Commands whose reply carries nothing of its own use StoC_Base.
    /// </summary>
    public static Dictionary<string, Type> dicReplyType = new Dictionary<string, Type>()
    {
        { POST_AUTH_INFO, typeof(StoC_AuthInfo) },
        { POST_AUTH_GET_GUEST_ACCOUNT, typeof(StoC_GetGuestAccount) },
        { POST_AUTH_LOGIN, typeof(StoC_AuthLogin) },
        { POST_AUTH_WITHDRAWAL, typeof(StoC_Base) },
        { POST_AUTH_WITHDRAWAL_CANCEL, typeof(StoC_Base) },
        { POST_AUTH_CONVERT_GUESTID, typeof(StoC_Base) },
        { POST_SDK_CHANNEL_INFO, typeof(StoC_SdkChannelInfo) },
        { POST_CHANNEL_INFO_360, typeof(StoC_ChannelInfo360) },

        { POST_PROFILE_NICKNAME_CHECK, typeof(StoC_Base) },
        { POST_PROFILE_CREATE, typeof(StoC_ProfileCreate) },
        { POST_PROFILE_INFO, typeof(StoC_ProfileInfo) },
        { POST_PROFILE_NICKNAME_EDIT, typeof(StoC_ProfileNicknameEdit) },
        { POST_PROFILE_BIRTH_EDIT, typeof(StoC_ProfileBirthEdit) },
        { POST_PROFILE_INTRODUCTION_EDIT, typeof(StoC_ProfileIntroductionEdit) },
        { POST_PROFILE_PHOTO_EDIT, typeof(StoC_ProfilePhotoEdit) },
        { POST_PROFILE_PHOTO_SLOT_BUY, typeof(StoC_ProfilePhotoSlotBuy) },
        { POST_PROFILE_HEART_SEND, typeof(StoC_ProfileHeartSend) },
        { POST_LOBBY_INFO, typeof(StoC_LobbyInfo) },
        { POST_FRIEND_RECOMMENDATION, typeof(StoC_FriendRecommendation) },

        { POST_STORE_ITEM_LIST, typeof(StoC_StoreItemList) },
        { POST_INVENTORY_LIST, typeof(StoC_InventoryList) },
        { POST_STORE_NOTESYMBOLS_BUY, typeof(StoC_StoreNotesymbolsBuy) },
        { POST_STORE_POINT_BUY, typeof(StoC_StorePointBuy) },
        { POST_STORE_CARD_BUY, typeof(StoC_StoreCardBuy) },
        { POST_STORE_VOUCHER_BUY, typeof(StoC_StoreVoucherBuy) },
        { POST_STORE_DIAMOND_BUY, typeof(StoC_StoreDiamondBuy) },
        { POST_STORE_DIAMOND_BUY_FAIL, typeof(StoC_StoreDiamondBuyFail) },
        { POST_STORE_DIAMOND_BUY_CHECK, typeof(StoC_StoreDiamondBuyCheck) },
        { POST_STORE_DIAMOND_BUY_CHECK_FAIL, typeof(StoC_StoreDiamondBuyCheckFail) },
        { POST_CARD_LIST, typeof(StoC_CardList) },
        { POST_CARD_DELETE, typeof(StoC_CardDelete) },
        { POST_CARD_MAIN, typeof(StoC_CardMain) },
        { POST_DAILY_REWARD_LIST, typeof(StoC_DailyRewardList) },
        { POST_DAILY_REWARD_BUY, typeof(StoC_DailyRewardBuy) },
        { POST_COUPON_INSERT, typeof(StoC_CouponInsert) },

        { POST_MUSIC_TOP1, typeof(StoC_MusicTop1) },
        { POST_MUSIC_TOP_RANKER, typeof(StoC_MusicTopRanker) },
        { POST_MY_PLAY_RANK, typeof(StoC_MyPlayRank) },
        { POST_BUY_SONG_LIST, typeof(StoC_BuySongList) },
        { POST_SONG_BUY, typeof(StoC_SongBuy) },
        { POST_GAME_START, typeof(StoC_GameStart) },
        { POST_GAME_RESULT, typeof(StoC_GameResult) },
        { POST_GAME_EXP50PRO_ITEM_BUY, typeof(StoC_GameExp50ProItemBuy) },

        { POST_CLUB_NAME_CHECK, typeof(StoC_Base) },
        { POST_CLUB_CREATE, typeof(StoC_ClubCreate) },
        { POST_CLUB_INFO, typeof(StoC_ClubInfo) },
        { POST_CLUB_HOME, typeof(StoC_ClubHome) },
        { POST_CLUB_GM_CLUB_LIST, typeof(StoC_ClubGmClubList) },
        { POST_CLUB_LIST, typeof(StoC_ClubList) },
        { POST_CLUB_JOIN, typeof(StoC_ClubJoin) },
        { POST_CLUB_WITHDRAWAL, typeof(StoC_ClubWithdrawal) },
        { POST_CLUB_REJOIN_ITEM_BUY, typeof(StoC_ClubRejoinItemBuy) },
        { POST_CLUB_JOIN_CANCEL, typeof(StoC_ClubJoinCancel) },
        { POST_CLUB_WAITING_LIST, typeof(StoC_ClubMemberList) },
        { POST_CLUB_MEMBER_LIST, typeof(StoC_ClubMemberList) },
        { POST_CLUB_MEMBER_APPROVE, typeof(StoC_Base) },
        { POST_CLUB_MEMBER_DELETE, typeof(StoC_Base) },
        { POST_CLUB_MEDAL_SEND, typeof(StoC_ClubMedalSend) },
        { POST_CLUB_JOIN_TYPE_EDIT, typeof(StoC_Base) },
        { POST_CLUB_PHOTO_EDIT, typeof(StoC_ClubPhotoEdit) },
        { POST_CLUB_INTRODUCTION_EDIT, typeof(StoC_ClubIntroductionEdit) },
        { POST_CLUB_SEARCH, typeof(StoC_ClubSearch) },
        { POST_CLUB_MEMBER_SEARCH, typeof(StoC_ClubMemberSearch) },
        { POST_CLUB_GM_CLUB_MEMBER_LIST, typeof(StoC_ClubGmClubMemberList) },

        { POST_FRIEND_RANKING, typeof(StoC_FriendRanking) },
        { POST_CLUB_RANKING, typeof(StoC_ClubRanking) },
        { POST_GM_CLUB_RANKING, typeof(StoC_GmClubRanking) },
        { POST_ALL_POPULARITY_RANKING, typeof(StoC_AllPopularityRanking) },
        { POST_ALL_GAME_SCORE_RANKING, typeof(StoC_AllGameScoreRanking) },
        { POST_IN_CLUB_POPULARITY_RANKING, typeof(StoC_InClubPopularityRanking) },
        { POST_IN_CLUB_MEDAL_RANKING, typeof(StoC_InClubMedalRanking) },
        { POST_IN_CLUB_GAME_RANKING, typeof(StoC_InClubGameRanking) },
        { POST_CASH_RANKING, typeof(StoC_CashRanking) },
        { POST_FRIEND_NEARBY_OTHER_GENDER, typeof(StoC_FriendNearbyOtherGender) },
        { POST_FRIEND_NEARBY_EQUAL_GENDER, typeof(StoC_FriendNearbyEqualGender) },

        { POST_FRIEND_LIST, typeof(StoC_FriendList) },
        { POST_FRIEND_SLOT_BUY, typeof(StoC_FriendSlotBuy) },
        { POST_FRIEND_ADD, typeof(StoC_FriendAdd) },
        { POST_FRIEND_DELETE, typeof(StoC_FriendDelete) },
        { POST_POSTBOX_LIST, typeof(StoC_PostboxList) },
        { POST_POSTBOX_NEW_CHECK, typeof(StoC_PostboxNewCheck) },
        { POST_POSTBOX_USE, typeof(StoC_PostboxUse) },
        { POST_CHAT_NEW_CHECK, typeof(StoC_ChatNewCheck) },
        { POST_CHAT_LIST, typeof(StoC_ChatList) },
        { POST_CHAT_CONTENTS_LIST, typeof(StoC_ChatContentsList) },
        { POST_CHAT_SEND, typeof(StoC_ChatSend) },
        { POST_CHAT_BOX_DELETE, typeof(StoC_ChatBoxDelete) },

        { POST_VOTE_LIST, typeof(StoC_VoteList) },
        { POST_VOTE_ALREADY_CHECK, typeof(StoC_VoteAlreadyCheck) },
        { POST_VOTE_INSERT, typeof(StoC_VoteInsert) },
        { POST_VOTE_SINGER_LIST, typeof(StoC_VoteSingerList) },
        { POST_POPUP_NOTICE, typeof(StoC_PopupNotice) },
        { POST_POPUP_EVENT, typeof(StoC_PopupEvent) },

        { POST_LOG_GAME_JOIN, typeof(StoC_Base) },
        { POST_LOG_GAME_LOGIN, typeof(StoC_Base) },
        { POST_LOG_GAME_LOGOUT, typeof(StoC_Base) },
        { POST_LOG_GAME_PLAY_START, typeof(StoC_Base) },
        { POST_LOG_GAME_PLAY_END, typeof(StoC_Base) },
        { POST_LOG_IAP, typeof(StoC_Base) },
        { POST_LOG_ITEM_POINT_BUY, typeof(StoC_Base) },
        { POST_LOG_ITEM_NOTESYMBOLS_BUY, typeof(StoC_Base) },
        { POST_LOG_ITEM_ETC_BUY, typeof(StoC_Base) },
        { POST_LOG_CHARACTER_BUY, typeof(StoC_Base) },
        { POST_LOG_SONG_BUY, typeof(StoC_Base) },
        { POST_LOG_GAME_ITEM_BUY, typeof(StoC_Base) },
        { POST_LOG_PHOTO_SLOT_BUY, typeof(StoC_Base) },
        { POST_LOG_FRIEND_SLOT_BUY, typeof(StoC_Base) },
        { POST_LOG_HEART_SEND, typeof(StoC_Base) },
        { POST_LOG_POST_RECEIVE, typeof(StoC_Base) },
    };
}
