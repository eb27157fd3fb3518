/*
 * Builds each request body from ACCOUNT_DATA's account fields plus the call's own key, value
 * pairs, posts it as JSON, and passes the reply on through two events. A reply is first read as
 * StoC_Base for its result. Only a result of 0 is read again, as the command's class from
 * RaldavikProtocol.dicReplyType, and passed to onServerReqComplete; every other outcome goes to
 * onServerReqError. Ordinary requests start NetworkManager's indicator and stop it when the reply
 * arrives, while log requests touch neither the indicator nor the events. The two slot-buy
 * requests share slotBuyBeforeDiamond with their later logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using JsonFx.Json;
using Raldavik;

/// <summary>
/// Sends each request to the game server as a JSON POST to SERVER_URL.game + command, and hands
/// the reply to NetworkManager through the two events. Log requests only write their answer to the
/// log.
/// </summary>
public class RaldavikServer : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their GameObject in Awake.
    /// </summary>
    public static RaldavikServer instance = null;
    /// <summary>
    /// Sent as seq in every body MakeBody builds; this class only reads it.
    /// </summary>
    public static int sequence;

    /// <summary>
    /// Raised with the command name and the reply already read into the class dicReplyType gives
    /// for that command.
    /// </summary>
    public delegate void ServerReqCompleteHandler(string cmd, System.Object data);
    public event ServerReqCompleteHandler onServerReqComplete;

    /// <summary>
    /// For a failed transfer, errCode is 0 and emsg is true. Otherwise emsg is false and errCode is
    /// the reply's nonzero result, or JSON_ERROR when the reply could not be read.
    /// </summary>
    public delegate void ServerReqErrorHandler(string cmd, int errCode, bool emsg);
    public event ServerReqErrorHandler onServerReqError;

    // Reply code used when a reply can not be read (NetworkManager shows message 1000 and quits).
    const int JSON_ERROR = 1000;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Kept across scene loads, so the coroutines of requests still waiting for replies are
            // not ended by a scene change.
            DontDestroyOnLoad(this);
        }
        else
        {
            // Removes the whole GameObject of the later copy, not only this component.
            Destroy(gameObject);
        }
    }

    public void InitEncKey()
    {
        ACCOUNT_DATA.json_key = string.Empty;
    }

    //---------------------------------------------------------------//
    // Sending
    //---------------------------------------------------------------//

    /// <summary>
    /// Account fields that every request carries.
    /// </summary>
    Dictionary<string, object> MakeBody()
    {
        // Built fresh for each request, so the current ACCOUNT_DATA values go out each time.
        Dictionary<string, object> body = new Dictionary<string, object>();
        body["sns_id"] = ACCOUNT_DATA.GetSnsId();
        body["sns_type"] = ACCOUNT_DATA.sns_type;
        body["store_type"] = ACCOUNT_DATA.store_type;
        body["user_uid"] = ACCOUNT_DATA.user_uid;
        body["session_id"] = ACCOUNT_DATA.session_id;
        body["seq"] = sequence;
        body["dbno"] = ACCOUNT_DATA.dbno;
        return body;
    }

    /// <summary>
    /// Sends a request whose reply goes to the events. args are key, value pairs added to the body.
    /// </summary>
    void Request(string cmd, params object[] args)
    {
        Dictionary<string, object> body = MakeBody();
        // Reads the arguments two at a time, so an odd last argument is skipped. ("nickname",
        // "abc") sets body["nickname"] to "abc". A key equal to an account field overwrites it, as
        // RequestAuthlogin does with sns_id. A key that is not a string makes the cast throw.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            body[(string)args[i]] = args[i + 1];
        }

        NetworkManager nm = NetworkManager.instance;
        if (nm != null)
        {
            // Started only here, matching the StopIndicator that Post calls only for non-log
            // requests.
            nm.StartIndicator();
        }
        StartCoroutine(Post(cmd, body, false));
    }

    /// <summary>
    /// Sends a log record: its description goes into log_desc as JSON, its fields into the body.
    /// </summary>
    void RequestLog(string cmd, LOG_Game log, DESC_Game desc)
    {
        // OS is 2 on iPhone and 1 on every other platform, including the editor.
        desc.OS = (Application.platform == RuntimePlatform.IPhonePlayer) ? 2 : 1;
        log.cmd = cmd;
        log.dbno = ACCOUNT_DATA.dbno;
        // The description travels as one JSON string inside the body, so it is serialized here and
        // again with the whole body.
        log.log_desc = JsonWriter.Serialize(desc);

        Dictionary<string, object> body = MakeBody();
        // Takes the public fields of the log object's actual class, so subclass fields such as
        // LOG_IAP's item_price are included. A field named like an account field, dbno for one, is
        // skipped, so MakeBody's value stays.
        foreach (FieldInfo field in log.GetType().GetFields())
        {
            if (!body.ContainsKey(field.Name))
            {
                body[field.Name] = field.GetValue(log);
            }
        }
        StartCoroutine(Post(cmd, body, true));
    }

    IEnumerator Post(string cmd, Dictionary<string, object> body, bool isLog)
    {
        // The body goes out as UTF-8 JSON with an explicit content type; giving WWW post data
        // makes it send a POST.
        string json = JsonWriter.Serialize(body);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";

        Debug.Log(string.Format("[Server] >> {0} {1}", cmd, json));
        WWW www = new WWW(SERVER_URL.game + cmd, Encoding.UTF8.GetBytes(json), headers);
        // Waits for the reply across frames without blocking the game.
        yield return www;

        // Log replies are only printed. No event is raised, and no indicator is stopped because
        // RequestLog never started one.
        if (isLog)
        {
            Debug.Log(string.Format("[Server] << {0} {1}", cmd, www.error != null ? www.error : www.text));
            yield break;
        }

        // The indicator stops before the handlers run, since they may send the next request.
        NetworkManager nm = NetworkManager.instance;
        // Stopped before any event is raised, since a handler may send the next request and start
        // it again.
        if (nm != null)
        {
            nm.StopIndicator();
        }

        // A transfer failure, either no connection or an HTTP error status, ends here with code 0
        // and emsg true.
        if (www.error != null)
        {
            Debug.LogError(string.Format("[Server] << {0} error : {1}", cmd, www.error));
            if (onServerReqError != null)
            {
                onServerReqError(cmd, 0, true);
            }
            yield break;
        }

        // Only transfers that succeeded are printed in full.
        Debug.Log(string.Format("[Server] << {0} {1}", cmd, www.text));

        // Stays JSON_ERROR unless the reply is read and carries a result.
        int result = JSON_ERROR;
        object data = null;
        try
        {
            // The first read takes only result, so failure replies do not have to match the
            // command's full class.
            StoC_Base baseData = JsonReader.Deserialize<StoC_Base>(www.text);
            // A reply that reads as null leaves result at JSON_ERROR.
            if (baseData != null)
            {
                result = baseData.result;
                if (result == 0)
                {
                    // The full class is read only on success. A command missing from dicReplyType
                    // throws KeyNotFoundException here and ends as JSON_ERROR.
                    data = JsonReader.Deserialize(www.text, RaldavikProtocol.dicReplyType[cmd]);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("[Server] {0} reply not readable : {1}", cmd, e.Message));
            // Any read failure, including malformed JSON, is reported as JSON_ERROR.
            result = JSON_ERROR;
        }

        // Example: {"result":0,...} read into its class raises onServerReqComplete, while
        // {"result":7} raises onServerReqError(cmd, 7, false).
        if (result == 0 && data != null)
        {
            if (onServerReqComplete != null)
            {
                onServerReqComplete(cmd, data);
            }
        }
        else if (onServerReqError != null)
        {
            // A result of 0 with no data is sent on as JSON_ERROR, since 0 would otherwise read as
            // success.
            onServerReqError(cmd, result == 0 ? JSON_ERROR : result, false);
        }
    }

    // Finds a shop item in any category that was loaded, for the logs' prices. Null when unknown.
    SHOP_ITEM FindShopItem(int item_code)
    {
        // Categories are searched in list order and the first one holding the code wins; null
        // categories are skipped.
        foreach (Dictionary<int, SHOP_ITEM> dic in GAME_DATA.dicShopItemList)
        {
            if (dic != null && dic.ContainsKey(item_code))
            {
                return dic[item_code];
            }
        }
        return null;
    }

    int GetItemPrice(int item_code)
    {
        SHOP_ITEM item = FindShopItem(item_code);
        // Gives 0 when no loaded category holds the item, so such logs carry a price of 0.
        return (item != null) ? item.item_price : 0;
    }

    string GetMyGoods()
    {
        // Current balances as one text, for example
        // point:1200,diamond:30,heart:5,medal:2,notesymbols:40.
        return string.Format("point:{0},diamond:{1},heart:{2},medal:{3},notesymbols:{4}",
            GAME_DATA.point, GAME_DATA.diamond, GAME_DATA.heart, GAME_DATA.medal, GAME_DATA.notesymbols);
    }

    //---------------------------------------------------------------//
    // Sign-in
    //---------------------------------------------------------------//
    public void RequestAuthinfo()
    {
        Request(RaldavikProtocol.POST_AUTH_INFO);
    }

    public void RequestGetGuestAccount()
    {
        Request(RaldavikProtocol.POST_AUTH_GET_GUEST_ACCOUNT);
    }

    /// <summary>
    /// convert: signs in with the newly linked sns id while the account is still a guest.
    /// </summary>
    public void RequestAuthlogin(bool convert)
    {
        if (convert)
        {
            // The sns_id pair overwrites the value MakeBody took from ACCOUNT_DATA.GetSnsId() with
            // ACCOUNT_DATA.sns_id, and guest_sns_id names the guest account being converted.
            Request(RaldavikProtocol.POST_AUTH_LOGIN, "convert", 1, "sns_id", ACCOUNT_DATA.sns_id, "guest_sns_id", ACCOUNT_DATA.guest_sns_id);
        }
        else
        {
            // With convert 0, the sns_id set by MakeBody is kept.
            Request(RaldavikProtocol.POST_AUTH_LOGIN, "convert", 0);
        }
    }

    public void RequestAuthWithdrawal()
    {
        Request(RaldavikProtocol.POST_AUTH_WITHDRAWAL);
    }

    public void RequestAuthWithdrawalCancel()
    {
        Request(RaldavikProtocol.POST_AUTH_WITHDRAWAL_CANCEL);
    }

    public void RequestAuthConvertGuest()
    {
        Request(RaldavikProtocol.POST_AUTH_CONVERT_GUESTID, "guest_sns_id", ACCOUNT_DATA.guest_sns_id, "convert_sns_id", ACCOUNT_DATA.sns_id);
    }

    public void RequestSdkChannelInfo(string appid, string channelid, string userid, string token)
    {
        Request(RaldavikProtocol.POST_SDK_CHANNEL_INFO, "appid", appid, "channelid", channelid, "userid", userid, "token", token);
    }

    public void RequestChannelInfo360(string authcode)
    {
        Request(RaldavikProtocol.POST_CHANNEL_INFO_360, "auth_code", authcode);
    }

    //---------------------------------------------------------------//
    // Profile and lobby
    //---------------------------------------------------------------//
    public void RequestGetNicknameCheck(string nickname)
    {
        Request(RaldavikProtocol.POST_PROFILE_NICKNAME_CHECK, "nickname", nickname);
    }

    public void RequestProfileCreate()
    {
        // Sends the values held in GAME_DATA, so they must be set there before this call.
        Request(RaldavikProtocol.POST_PROFILE_CREATE, "nickname", GAME_DATA.nickname, "birth", GAME_DATA.birth, "gender", GAME_DATA.gender,
            "areano", GAME_DATA.areano, "blood_type", GAME_DATA.blood_type, "constellation", GAME_DATA.constellation);
    }

    public void RequestProfilePhotoEdit(string name, int slot)
    {
        // The photo name and its slot go together, so one request changes one slot.
        Request(RaldavikProtocol.POST_PROFILE_PHOTO_EDIT, "photo", name, "slot", slot);
    }

    public void RequestLobbyInfo()
    {
        Request(RaldavikProtocol.POST_LOBBY_INFO);
    }

    public void RequestRecommendedUsers()
    {
        Request(RaldavikProtocol.POST_FRIEND_RECOMMENDATION, "latitude", GAME_DATA.latitude, "longitude", GAME_DATA.longitude, "gender", GAME_DATA.gender);
    }

    public void RequestProfileInfo(long player_uid)
    {
        // Any player's uid may be sent, not only the signed-in player's.
        Request(RaldavikProtocol.POST_PROFILE_INFO, "player_uid", player_uid);
    }

    public void RequestProfileNicknameEdit(string nickname)
    {
        Request(RaldavikProtocol.POST_PROFILE_NICKNAME_EDIT, "nickname", nickname);
    }

    public void RequestProfileBirthEdit(int birth, string blood_type, int constellation)
    {
        Request(RaldavikProtocol.POST_PROFILE_BIRTH_EDIT, "birth", birth, "blood_type", blood_type, "constellation", constellation);
    }

    public void RequestProfileIntroductionEdit(string introduction)
    {
        Request(RaldavikProtocol.POST_PROFILE_INTRODUCTION_EDIT, "introduction", introduction);
    }

    public void RequestProfilePhotoSlotBuy()
    {
        // Recorded before sending, so RequestLogPhotoSlotBuy can take the price from the drop in
        // GAME_DATA.diamond once the reply has updated it.
        slotBuyBeforeDiamond = GAME_DATA.diamond;
        Request(RaldavikProtocol.POST_PROFILE_PHOTO_SLOT_BUY);
    }

    public void RequestProfileHeartSend(long player_uid)
    {
        Request(RaldavikProtocol.POST_PROFILE_HEART_SEND, "player_uid", player_uid);
    }

    //---------------------------------------------------------------//
    // Shop, cards, rewards
    //---------------------------------------------------------------//
    public void RequestStoreItemList(int item_cate)
    {
        Request(RaldavikProtocol.POST_STORE_ITEM_LIST, "item_cate", item_cate);
    }

    public void RequestInventoryList(int category)
    {
        // The category argument goes under the key item_cate.
        Request(RaldavikProtocol.POST_INVENTORY_LIST, "item_cate", category);
    }

    public void RequestStoreNotesymbolsBuy(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_NOTESYMBOLS_BUY, "item_code", item_code);
    }

    public void RequestStorePointBuy(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_POINT_BUY, "item_code", item_code);
    }

    public void RequestStoreCardBuy(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_CARD_BUY, "item_code", item_code);
    }

    public void RequestStoreVoucherBuy(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_VOUCHER_BUY, "item_code", item_code);
    }

    public void RequestStoreDiamondBuy(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_DIAMOND_BUY, "item_code", item_code);
    }

    public void RequestStoreDiamondBuyFail(int item_code)
    {
        // order_id comes from IAP_DATA, which must hold the current purchase's values when this is
        // sent.
        Request(RaldavikProtocol.POST_STORE_DIAMOND_BUY_FAIL, "item_code", item_code, "order_id", IAP_DATA.order_id);
    }

    public void RequestStoreDiamondBuyCheck(int item_code)
    {
        // Also sends market_tid; both IAP values are read at send time.
        Request(RaldavikProtocol.POST_STORE_DIAMOND_BUY_CHECK, "item_code", item_code, "order_id", IAP_DATA.order_id, "market_tid", IAP_DATA.market_tid);
    }

    public void RequestStoreDiamondBuyCheckFail(int item_code)
    {
        Request(RaldavikProtocol.POST_STORE_DIAMOND_BUY_CHECK_FAIL, "item_code", item_code, "order_id", IAP_DATA.order_id);
    }

    public void RequestCardList()
    {
        Request(RaldavikProtocol.POST_CARD_LIST);
    }

    public void RequestCardDelete(long card_idx)
    {
        Request(RaldavikProtocol.POST_CARD_DELETE, "card_idx", card_idx);
    }

    public void RequestCardMain(long card_idx)
    {
        Request(RaldavikProtocol.POST_CARD_MAIN, "card_idx", card_idx);
    }

    public void RequestGetDailyRewardList()
    {
        Request(RaldavikProtocol.POST_DAILY_REWARD_LIST);
    }

    public void RequestGetDailyRewardBuy(int day_no)
    {
        Request(RaldavikProtocol.POST_DAILY_REWARD_BUY, "day_no", day_no);
    }

    public void RequestGetCouponInsert(string coupon_code)
    {
        Request(RaldavikProtocol.POST_COUPON_INSERT, "coupon_code", coupon_code);
    }

    //---------------------------------------------------------------//
    // Music and play
    //---------------------------------------------------------------//
    public void RequestMusicTop1(int song_idx)
    {
        Request(RaldavikProtocol.POST_MUSIC_TOP1, "song_idx", song_idx);
    }

    public void RequestMusicTopRanker(int song_idx)
    {
        Request(RaldavikProtocol.POST_MUSIC_TOP_RANKER, "song_idx", song_idx);
    }

    public void RequestMyPlayRank()
    {
        Request(RaldavikProtocol.POST_MY_PLAY_RANK);
    }

    public void RequestBuySongList()
    {
        Request(RaldavikProtocol.POST_BUY_SONG_LIST);
    }

    public void RequestSongBuy(int song_idx)
    {
        Request(RaldavikProtocol.POST_SONG_BUY, "song_idx", song_idx);
    }

    public void RequestGameStart()
    {
        // Every value comes from PLAY_DATA at send time, so PLAY_DATA must be filled before the
        // game starts.
        Request(RaldavikProtocol.POST_GAME_START, "song_idx", PLAY_DATA.song_idx, "song_difficulty", PLAY_DATA.song_difficulty,
            "use_item_info", PLAY_DATA.use_item_info, "use_item_cost", PLAY_DATA.use_item_cost,
            "spirit_idx", PLAY_DATA.spirit_idx, "music_speed", PLAY_DATA.music_speed);
    }

    public void RequestGameResult()
    {
        // Sends PLAY_DATA.enter_key with the play's counts; the exp item buy and the play logs
        // read the same enter_key.
        Request(RaldavikProtocol.POST_GAME_RESULT, "enter_key", PLAY_DATA.enter_key, "song_idx", PLAY_DATA.song_idx,
            "song_difficulty", PLAY_DATA.song_difficulty, "score", PLAY_DATA.score, "clear_flag", PLAY_DATA.clear_flag,
            "clear_rank", PLAY_DATA.clear_rank, "perfect", PLAY_DATA.perfect, "perfect2", PLAY_DATA.perfect2,
            "good", PLAY_DATA.good, "bad", PLAY_DATA.bad, "miss", PLAY_DATA.miss, "maxcombo", PLAY_DATA.maxcombo,
            "play_time", PLAY_DATA.play_time, "spirit_idx", PLAY_DATA.spirit_idx, "spirit_level", PLAY_DATA.spirit_level,
            "music_speed", PLAY_DATA.music_speed);
    }

    public void RequestGetGameExp50ProItemBuy(int song_idx)
    {
        // Passes the enter_key of the current play along with the song.
        Request(RaldavikProtocol.POST_GAME_EXP50PRO_ITEM_BUY, "song_idx", song_idx, "enter_key", PLAY_DATA.enter_key);
    }

    //---------------------------------------------------------------//
    // Clubs
    //---------------------------------------------------------------//
    public void RequestGetClubNameCheck(string clubname)
    {
        Request(RaldavikProtocol.POST_CLUB_NAME_CHECK, "clubname", clubname);
    }

    public void RequestGetClubCreate(string clubname, string club_photo, string introduction)
    {
        Request(RaldavikProtocol.POST_CLUB_CREATE, "clubname", clubname, "club_photo", club_photo, "introduction", introduction);
    }

    public void RequestGetClubInfo()
    {
        // Uses the player's own club, unlike RequestGetClubHome, which takes any club id.
        Request(RaldavikProtocol.POST_CLUB_INFO, "club_id", GAME_DATA.club_id);
    }

    public void RequestGetClubHome(long club_id)
    {
        Request(RaldavikProtocol.POST_CLUB_HOME, "club_id", club_id);
    }

    public void RequestGetClubGmClubList()
    {
        Request(RaldavikProtocol.POST_CLUB_GM_CLUB_LIST);
    }

    public void RequestGetClubList(int page)
    {
        Request(RaldavikProtocol.POST_CLUB_LIST, "page", page);
    }

    public void RequestGetClubJoin(long club_id)
    {
        Request(RaldavikProtocol.POST_CLUB_JOIN, "club_id", club_id);
    }

    public void RequestGetClubWithdrawal()
    {
        Request(RaldavikProtocol.POST_CLUB_WITHDRAWAL, "club_id", GAME_DATA.club_id);
    }

    public void RequestGetClubRejoinItemBuy()
    {
        Request(RaldavikProtocol.POST_CLUB_REJOIN_ITEM_BUY);
    }

    public void RequestGetClubJoinCancel()
    {
        // Cancels the club still waited on, GAME_DATA.joining_club_id, not the current club_id.
        Request(RaldavikProtocol.POST_CLUB_JOIN_CANCEL, "club_id", GAME_DATA.joining_club_id);
    }

    public void RequestGetClubWaitingList(int page)
    {
        // The waiting list is of the player's own club, while the member list below is of the club
        // on screen.
        Request(RaldavikProtocol.POST_CLUB_WAITING_LIST, "club_id", GAME_DATA.club_id, "page", page);
    }

    // Member lists are of the club on screen.
    public void RequestGetClubMemberList(int page)
    {
        Request(RaldavikProtocol.POST_CLUB_MEMBER_LIST, "club_id", FLAG.club_home_id, "page", page);
    }

    public void RequestGetClubGmClubMemberList(int page)
    {
        Request(RaldavikProtocol.POST_CLUB_GM_CLUB_MEMBER_LIST, "club_id", FLAG.club_home_id, "page", page);
    }

    public void RequestGetClubMemberSearch(string nickname)
    {
        Request(RaldavikProtocol.POST_CLUB_MEMBER_SEARCH, "club_id", FLAG.club_home_id, "nickname", nickname);
    }

    public void RequestGetClubMemberApprove(long target_uid)
    {
        // Approve, delete, medal, join-type, photo and introduction requests all target
        // GAME_DATA.club_id, the player's own club, not the club on screen.
        Request(RaldavikProtocol.POST_CLUB_MEMBER_APPROVE, "club_id", GAME_DATA.club_id, "target_uid", target_uid);
    }

    public void RequestGetClubMemberDelete(long target_uid)
    {
        Request(RaldavikProtocol.POST_CLUB_MEMBER_DELETE, "club_id", GAME_DATA.club_id, "target_uid", target_uid);
    }

    public void RequestGetClubMedalSend(int medal)
    {
        Request(RaldavikProtocol.POST_CLUB_MEDAL_SEND, "club_id", GAME_DATA.club_id, "medal", medal);
    }

    public void RequestGetClubJoinTypeEdit(int club_join_type)
    {
        Request(RaldavikProtocol.POST_CLUB_JOIN_TYPE_EDIT, "club_id", GAME_DATA.club_id, "club_join_type", club_join_type);
    }

    public void RequestGetClubPhotoEdit(string club_photo)
    {
        Request(RaldavikProtocol.POST_CLUB_PHOTO_EDIT, "club_id", GAME_DATA.club_id, "club_photo", club_photo);
    }

    public void RequestGetClubIntroEdit(string introduction)
    {
        Request(RaldavikProtocol.POST_CLUB_INTRODUCTION_EDIT, "club_id", GAME_DATA.club_id, "introduction", introduction);
    }

    public void RequestGetClubSearch(string clubname)
    {
        Request(RaldavikProtocol.POST_CLUB_SEARCH, "clubname", clubname);
    }

    //---------------------------------------------------------------//
    // Rankings
    //---------------------------------------------------------------//
    public void RequestGetFriendRanking()
    {
        Request(RaldavikProtocol.POST_FRIEND_RANKING);
    }

    public void RequestGetClubRanking()
    {
        Request(RaldavikProtocol.POST_CLUB_RANKING);
    }

    public void RequestGetGmClubRanking()
    {
        Request(RaldavikProtocol.POST_GM_CLUB_RANKING);
    }

    public void RequestGetAllPopularityRanking()
    {
        Request(RaldavikProtocol.POST_ALL_POPULARITY_RANKING);
    }

    public void RequestGetAllGameScoreRanking()
    {
        Request(RaldavikProtocol.POST_ALL_GAME_SCORE_RANKING);
    }

    public void RequestGetInClubPopularityRanking()
    {
        // The three in-club rankings use the player's own club id.
        Request(RaldavikProtocol.POST_IN_CLUB_POPULARITY_RANKING, "club_id", GAME_DATA.club_id);
    }

    public void RequestGetInClubMedalRanking()
    {
        Request(RaldavikProtocol.POST_IN_CLUB_MEDAL_RANKING, "club_id", GAME_DATA.club_id);
    }

    public void RequestGetInClubGameRanking()
    {
        Request(RaldavikProtocol.POST_IN_CLUB_GAME_RANKING, "club_id", GAME_DATA.club_id);
    }

    public void RequestGetCashRanking()
    {
        Request(RaldavikProtocol.POST_CASH_RANKING);
    }

    public void RequestGetFriendNearbyOtherGender()
    {
        // Both nearby requests send the player's own gender, and the server chooses the other or
        // the same gender by command.
        Request(RaldavikProtocol.POST_FRIEND_NEARBY_OTHER_GENDER, "latitude", GAME_DATA.latitude, "longitude", GAME_DATA.longitude, "gender", GAME_DATA.gender);
    }

    public void RequestGetFriendNearbyEqualGender()
    {
        Request(RaldavikProtocol.POST_FRIEND_NEARBY_EQUAL_GENDER, "latitude", GAME_DATA.latitude, "longitude", GAME_DATA.longitude, "gender", GAME_DATA.gender);
    }

    //---------------------------------------------------------------//
    // Friends and messages
    //---------------------------------------------------------------//
    public void RequestGetFriendList()
    {
        Request(RaldavikProtocol.POST_FRIEND_LIST);
    }

    public void RequestGetFriendSlotBuy(int count)
    {
        // Overwrites the same field the photo slot buy sets, so the next slot-buy log measures
        // against whichever slot buy was sent last.
        slotBuyBeforeDiamond = GAME_DATA.diamond;
        Request(RaldavikProtocol.POST_FRIEND_SLOT_BUY, "count", count);
    }

    public void RequestGetFriendAdd(long friend_uid)
    {
        Request(RaldavikProtocol.POST_FRIEND_ADD, "friend_uid", friend_uid);
    }

    public void RequestGetFriendDelete(long friend_uid)
    {
        Request(RaldavikProtocol.POST_FRIEND_DELETE, "friend_uid", friend_uid);
    }

    public void RequestGetPostboxList()
    {
        Request(RaldavikProtocol.POST_POSTBOX_LIST);
    }

    public void RequestGetPostboxNewCheck()
    {
        Request(RaldavikProtocol.POST_POSTBOX_NEW_CHECK);
    }

    public void RequestGetPostboxUse(long post_id)
    {
        Request(RaldavikProtocol.POST_POSTBOX_USE, "post_id", post_id);
    }

    public void RequestGetChatNewCheck()
    {
        Request(RaldavikProtocol.POST_CHAT_NEW_CHECK);
    }

    public void RequestGetChatList()
    {
        Request(RaldavikProtocol.POST_CHAT_LIST);
    }

    public void RequestGetChatContentsList(long sender_uid)
    {
        Request(RaldavikProtocol.POST_CHAT_CONTENTS_LIST, "sender_uid", sender_uid);
    }

    public void RequestGetChatSend(long receiver_uid, string chatmessage)
    {
        // The message text is sent as given.
        Request(RaldavikProtocol.POST_CHAT_SEND, "receiver_uid", receiver_uid, "chatmessage", chatmessage);
    }

    public void RequestGetChatBoxDelete(long target_uid)
    {
        Request(RaldavikProtocol.POST_CHAT_BOX_DELETE, "target_uid", target_uid);
    }

    //---------------------------------------------------------------//
    // Votes and notices
    //---------------------------------------------------------------//
    public void RequestGetVoteList()
    {
        Request(RaldavikProtocol.POST_VOTE_LIST);
    }

    public void RequestGetVoteAlreadyCheck()
    {
        Request(RaldavikProtocol.POST_VOTE_ALREADY_CHECK);
    }

    public void RequestGetVoteInsert(int singer_idx)
    {
        Request(RaldavikProtocol.POST_VOTE_INSERT, "singer_idx", singer_idx);
    }

    public void RequestGetVoteSingerList()
    {
        Request(RaldavikProtocol.POST_VOTE_SINGER_LIST);
    }

    public void RequestGetPopupNotice()
    {
        Request(RaldavikProtocol.POST_POPUP_NOTICE);
    }

    public void RequestGetPopupEvent()
    {
        Request(RaldavikProtocol.POST_POPUP_EVENT);
    }

    //---------------------------------------------------------------//
    // Logs
    //---------------------------------------------------------------//
    void RequestLogLoginout(string cmd)
    {
        // Join, login and logout share this description: experience plus the current goods text.
        DESC_GameLoginout desc = new DESC_GameLoginout();
        desc.Exp = GAME_DATA.exp;
        desc.MyGoods = GetMyGoods();
        RequestLog(cmd, new LOG_Game(), desc);
    }

    public void RequestLogGameJoin()
    {
        RequestLogLoginout(RaldavikProtocol.POST_LOG_GAME_JOIN);
    }

    public void RequestLogGameLogin()
    {
        RequestLogLoginout(RaldavikProtocol.POST_LOG_GAME_LOGIN);
    }

    public void RequestLogGameLogout()
    {
        RequestLogLoginout(RaldavikProtocol.POST_LOG_GAME_LOGOUT);
    }

    public void RequestLogGamePlayStart()
    {
        DESC_GamePlayStart desc = new DESC_GamePlayStart();
        desc.Exp = GAME_DATA.exp;
        desc.CharacterIdx = PLAY_DATA.spirit_idx;
        desc.RemainNoteCnt = GAME_DATA.notesymbols;
        // Item entries are joined with no separator here, so codes 3 and 5 give "35", while
        // RequestLogGamePlayEnd writes "3,5".
        desc.ItemIdx = string.Join("", PLAY_DATA.use_item_info.ToArray());
        desc.EnterKey = PLAY_DATA.enter_key;
        RequestLog(RaldavikProtocol.POST_LOG_GAME_PLAY_START, new LOG_Game(), desc);
    }

    public void RequestLogGamePlayEnd()
    {
        DESC_GamePlayEnd desc = new DESC_GamePlayEnd();
        desc.CharacterIdx = PLAY_DATA.spirit_idx;
        desc.arrUserItem = string.Join(",", PLAY_DATA.use_item_info.ToArray());
        desc.PlayTime = PLAY_DATA.play_time;
        desc.Score = PLAY_DATA.score;
        desc.Rank = PLAY_DATA.clear_rank;
        desc.Difficulty = PLAY_DATA.song_difficulty;
        // Goods earned in the play, for example point:300,exp:50,medal:1,heart:0.
        desc.GetGoods = string.Format("point:{0},exp:{1},medal:{2},heart:{3}", PLAY_DATA.get_point, PLAY_DATA.get_exp, PLAY_DATA.get_medal, PLAY_DATA.get_heart);
        // 'Y' when clear_flag is above 0; 'N' for 0 or below.
        desc.Result = (PLAY_DATA.clear_flag > 0) ? 'Y' : 'N';
        desc.PlayKey = PLAY_DATA.enter_key;
        RequestLog(RaldavikProtocol.POST_LOG_GAME_PLAY_END, new LOG_Game(), desc);
    }

    public void RequestLogIAP(int item_code)
    {
        LOG_IAP log = new LOG_IAP();
        // One unit per log, priced from the shop list, or 0 if the item is in no loaded category.
        log.item_cnt = 1;
        log.item_price = GetItemPrice(item_code);
        log.receive_snsid = ACCOUNT_DATA.GetSnsId();

        DESC_Iap desc = new DESC_Iap();
        desc.GetItem = item_code.ToString();
        desc.GetItemCnt = log.item_cnt;
        desc.PayAmount = log.item_price;
        desc.ReceiveSnsId = log.receive_snsid;
        // The same IAP_DATA.market_tid that RequestStoreDiamondBuyCheck sends.
        desc.MarketTID = IAP_DATA.market_tid;
        RequestLog(RaldavikProtocol.POST_LOG_IAP, log, desc);
    }

    LOG_ItemBuy MakeItemBuyLog(int item_code)
    {
        LOG_ItemBuy log = new LOG_ItemBuy();
        log.item_code = item_code;
        log.item_cnt = 1;
        log.item_price = GetItemPrice(item_code);
        log.receive_snsid = ACCOUNT_DATA.GetSnsId();
        return log;
    }

    void RequestLogItemBuy(string cmd, int item_code, string getGoods)
    {
        LOG_ItemBuy log = MakeItemBuyLog(item_code);

        DESC_ItemBuy desc = new DESC_ItemBuy();
        desc.GetItem = item_code.ToString();
        desc.GetItemCnt = log.item_cnt;
        desc.ItemPrice = log.item_price;
        // UseGoods always names diamonds at the shop price. getGoods comes from the caller as the
        // GAME_DATA balance at log time, for example point:1500.
        desc.UseGoods = "diamond:" + log.item_price;
        desc.GetGoods = getGoods;
        desc.ReceiveSnsId = log.receive_snsid;
        RequestLog(cmd, log, desc);
    }

    public void RequestLogItemPointBuy(int item_code)
    {
        RequestLogItemBuy(RaldavikProtocol.POST_LOG_ITEM_POINT_BUY, item_code, "point:" + GAME_DATA.point);
    }

    public void RequestLogItemNotesymbolsBuy(int item_code)
    {
        RequestLogItemBuy(RaldavikProtocol.POST_LOG_ITEM_NOTESYMBOLS_BUY, item_code, "notesymbols:" + GAME_DATA.notesymbols);
    }

    public void RequestLogItemEtcBuy(int item_code)
    {
        LOG_ItemBuy log = MakeItemBuyLog(item_code);

        // Same log object as RequestLogItemBuy, but the description has no GetGoods.
        DESC_EtcBuy desc = new DESC_EtcBuy();
        desc.GetItem = item_code.ToString();
        desc.GetItemCnt = log.item_cnt;
        desc.ItemPrice = log.item_price;
        desc.UseGoods = "diamond:" + log.item_price;
        desc.ReceiveSnsId = log.receive_snsid;
        RequestLog(RaldavikProtocol.POST_LOG_ITEM_ETC_BUY, log, desc);
    }

    /// <summary>
    /// The price is what the diamond balance went down by.
    /// </summary>
    public void RequestLogCharacterBuy(int item_code, SPIRIT_CARD card, int beforeDiamond)
    {
        LOG_CharBuy log = new LOG_CharBuy();
        log.item_type = card.card_id;
        // Must run after the reply has updated GAME_DATA.diamond: a balance of 500 before and 200
        // now gives 300. card must not be null.
        log.item_price = beforeDiamond - GAME_DATA.diamond;
        log.char_grade = card.grade;

        DESC_CharBuy desc = new DESC_CharBuy();
        desc.CharacterIdx = card.card_id.ToString();
        // Three skill:point pairs, for example 11:2,14:1,0:0.
        desc.CharacterSkill = string.Format("{0}:{1},{2}:{3},{4}:{5}", card.skill1, card.skill1_point, card.skill2, card.skill2_point, card.skill3, card.skill3_point);
        desc.UseGoods = string.Format("item:{0},diamond:{1}", item_code, log.item_price);
        RequestLog(RaldavikProtocol.POST_LOG_CHARACTER_BUY, log, desc);
    }

    public void RequestLogSongBuy(int song_idx)
    {
        LOG_SongBuy log = new LOG_SongBuy();
        log.song_idx = song_idx;
        // A song missing from dicMusicList keeps whatever song_price a new LOG_SongBuy holds.
        if (GAME_DATA.dicMusicList.ContainsKey(song_idx))
        {
            log.song_price = GAME_DATA.dicMusicList[song_idx].Cost;
        }

        DESC_SongBuy desc = new DESC_SongBuy();
        desc.SongIdx = song_idx;
        desc.UseGoods = "diamond:" + log.song_price;
        RequestLog(RaldavikProtocol.POST_LOG_SONG_BUY, log, desc);
    }

    public void RequestLogGameItemBuy()
    {
        LOG_GameItemBuy log = new LOG_GameItemBuy();
        // Items are joined with commas, and the price logged is the total PLAY_DATA.use_item_cost,
        // spent in points.
        log.item_arr = string.Join(",", PLAY_DATA.use_item_info.ToArray());
        log.sum_price = PLAY_DATA.use_item_cost;

        DESC_GameItemBuy desc = new DESC_GameItemBuy();
        desc.GameItemCode = log.item_arr;
        desc.UseGoods = "point:" + log.sum_price;
        RequestLog(RaldavikProtocol.POST_LOG_GAME_ITEM_BUY, log, desc);
    }

    // The diamonds before the last slot buy; its log's price is what the reply's balance is below it.
    int slotBuyBeforeDiamond;

    void RequestLogSlotBuy(string cmd, int slot)
    {
        LOG_SlotBuy log = new LOG_SlotBuy();
        // For example, 120 recorded and 90 after the reply gives 30; if GAME_DATA.diamond has not
        // changed yet, the price is 0.
        log.slot_price = slotBuyBeforeDiamond - GAME_DATA.diamond;

        DESC_SlotBuy desc = new DESC_SlotBuy();
        // The slot number is logged as text.
        desc.SlotNum = slot.ToString();
        desc.UseGoods = "diamond:" + log.slot_price;
        RequestLog(cmd, log, desc);
    }

    public void RequestLogPhotoSlotBuy(int slot)
    {
        RequestLogSlotBuy(RaldavikProtocol.POST_LOG_PHOTO_SLOT_BUY, slot);
    }

    public void RequestLogFriendSlotBuy(int slot)
    {
        RequestLogSlotBuy(RaldavikProtocol.POST_LOG_FRIEND_SLOT_BUY, slot);
    }

    public void RequestLogHeartSend(int count, string receiver)
    {
        LOG_HeartSend log = new LOG_HeartSend();
        log.heart_cnt = count;
        // The receiver is logged as given, in both the log and its description.
        log.receiver_snsid = receiver;

        DESC_HeartSend desc = new DESC_HeartSend();
        desc.HeartCnt = count.ToString();
        desc.ReceiveSnsId = receiver;
        RequestLog(RaldavikProtocol.POST_LOG_HEART_SEND, log, desc);
    }

    public void RequestLogPostReceive(int post_type, int count, long sender)
    {
        LOG_PostReceive log = new LOG_PostReceive();
        log.item = post_type;
        log.item_cnt = count;
        // The sender's uid is sent as text in sender_snsid.
        log.sender_snsid = sender.ToString();

        DESC_PostReceive desc = new DESC_PostReceive();
        desc.GetItem = post_type.ToString();
        desc.GetItemCnt = count;
        desc.SendSnsId = log.sender_snsid;
        RequestLog(RaldavikProtocol.POST_LOG_POST_RECEIVE, log, desc);
    }
}
