using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Singleton that survives scene loads. Many handlers below reach UI objects through their static
/// instance fields or GameObject.Find, so each reply is processed against whatever scene is loaded
/// when it arrives, not the scene that sent the request.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run. Any later copy destroys its own GameObject, so the static
    /// accessor keeps returning the first one.
    /// </summary>
    private static NetworkManager _instance = null;
    /// <summary>
    /// Interval lengths are added to UtilManager.GetClientTimeUTC to build the next-allowed-call
    /// timestamps below. For example, a lobby reply handled at clock 1,000,000 blocks GetLobbyInfo
    /// until the clock reaches 1,000,600.
    /// </summary>
    private static int interval1min = 60;
    private static int interval5min = 300;
    private static int interval10min = 600;
    private static int interval1hour = 3600;

    /// <summary>
    /// Static cooldown stamps, compared with `&lt;=` against the client clock. A value of 0 lets
    /// the next call through at once, which is how the Reset* methods and Start clear them.
    /// </summary>
    private static long nextRecommendCallTime;
    private static long nextLobbyInfoCallTime;
    /// <summary>
    /// One stamp per shop category, indexed by the zero-based client category (0..6).
    /// GetStoreItemList sends that index plus one to the server. An index outside 0..6 throws
    /// IndexOutOfRangeException in the Is/Next/Reset methods.
    /// </summary>
    private static long[] nextShopListCallTime = new long[7];
    private static Dictionary<int, int> dicMusicTopRankerCallTime = new Dictionary<int, int>();
    /// <summary>
    /// Ten ranking cooldown slots indexed by rankId. Start zeroes them. OnGotoTitle resets the
    /// lobby, recommendation and shop stamps but leaves these untouched.
    /// </summary>
    private static long[] nextRankingCallTime = new long[ 10 ];

    /// <summary>
    /// Maps a server error code to display text. LoadNetworkMessage fills it once from a bundled
    /// JSON resource. OnServerReqError reads keys 1000 and 1001 directly as fallbacks, and reads
    /// several specific codes directly too, so those entries must be present in the resource or the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, string> dicNetworkMessage = new Dictionary<int, string>();
    /// <summary>
    /// Counts how many times RetryOrderCheck has re-queried a pending diamond purchase. It is reset
    /// to 0 when the purchase completes or when retries are abandoned.
    /// </summary>
    private int ordering_count;
    private int recommended_call_count;
    /// <summary>
    /// heart_count and heart_receiver are stashed by GetProfileHeartSend before the request goes
    /// out. The StoC_ProfileHeartSend reply reads them to send the log entry, then clears them,
    /// because the reply itself does not carry these values.
    /// </summary>
    private int heart_count;
    private string heart_receiver;
    /// <summary>
    /// Song id remembered between GetSongBuy and the StoC_SongBuy reply, which logs the purchase
    /// with it and then sets it back to 0.
    /// </summary>
    private int buying_song_id;
    /// <summary>
    /// Sender id remembered between GetPostboxUse and the StoC_PostboxUse reply, which passes it to
    /// SetLogPostReceive and then zeroes it.
    /// </summary>
    private long post_sender;
    /// <summary>
    /// Drives the guest-account conversion sequence. GetConvertAuthLogin sets it to 1. The next
    /// login reply moves it to 1→2 and requests the conversion; the conversion reply logs in again.
    /// The login reply after that sees 2, resets it to 0, clears the guest id and shows the success
    /// message. At 0, a login reply takes the normal lobby path.
    /// </summary>
    private int convert_account;
    /// <summary>
    /// Chooses what a StoC_VoteList reply does. When true (set after a successful vote), it redraws
    /// the open singer-vote screen; when false (set after a singer list arrives), it opens the vote
    /// menu.
    /// </summary>
    private bool isVoteUpdate;
    /// <summary>
    /// Starts true in Awake, so a failed or empty server-check download leaves the client allowed
    /// to proceed. Only a status of 2 in servercheck.txt sets it to false.
    /// </summary>
    private bool isServerOK;
    /// <summary>
    /// Busy flag set by StartIndicator and cleared by StopIndicator. SetProcessing lets other code
    /// change it directly, so it does not always match the spinner's state.
    /// </summary>
    private bool isProcessing;

    public static NetworkManager instance
    {
        // Logs when read before any Awake has run, but still returns null in that case, so callers
        // that run very early must handle a null instance.
        get
        {
            if (NetworkManager._instance == null)
            {
                Debug.Log("[Error] NetworkManager is null.");
            }
            return NetworkManager._instance;
        }
    }

    //---------------------------------------------------------------//
    // Method
    //---------------------------------------------------------------//
    void Awake()
    {
        // Keep the first instance and mark it DontDestroyOnLoad. A second copy arriving with a
        // newly loaded scene destroys its GameObject, so handlers never run twice for one reply.
        if( _instance == null )
        {
            _instance = this;
            DontDestroyOnLoad( this );
        }
        else
        {
            Destroy( gameObject );
        }

        //최초 서버 접속 체크
        isServerOK = true;
        // The flag is set to true before the check starts, so until the download finishes, and
        // whenever it fails, IsServerOK reports true.
        StartCoroutine( GetServerCheck( Raldavik.SERVER_URL.patch ) );
    }

    /// <summary>
    /// Downloads "&lt;patch url&gt;/servercheck.txt" and reads it as a ServerCheck JSON object.
    /// Status 0 lets play continue. Status 1 shows its message and continues. Status 2 shows its
    /// message with OnQuit as the callback and sets isServerOK to false. Other status values, a
    /// download error or an empty body leave the flag as it was.
    /// </summary>
    IEnumerator GetServerCheck(string url)
    {
        string urlCheck = string.Format("{0}/{1}", url, "servercheck.txt" );
        WWW www = new WWW(urlCheck);

        yield return www;
        Debug.Log(urlCheck);

        // A transport error is only logged, so an unreachable check file never blocks the game.
        if (www.error != null)
        {
            Debug.LogError(string.Format("{0}:{1}", urlCheck, www.error));
        }
        else if (www.isDone == true && www.text.Length > 0)
        {
            string decstr = www.text;

            Debug.Log("SERVERCHECK DEC : "+decstr);

            ServerCheck sc = JsonReader.Deserialize<ServerCheck>(decstr);
            if( sc.status == 0 )
            {
                isServerOK = true;
            }
            else if( sc.status == 1 )
            {
                PopupManager.instance.OpenPopup( sc.message );
                isServerOK = true;
            }
            else if( sc.status == 2 )
            {
                PopupManager.instance.OpenPopup( sc.message, OnQuit );
                isServerOK = false;
            }
        }         
    }
    

    /// <summary>
    /// Resets per-session counters and cooldown stamps, subscribes to the server events, and loads
    /// the error-message table. Replies that arrive before this runs would have no subscriber and
    /// no message text.
    /// </summary>
    void Start()
    {
        ordering_count = 0;

        // 게임 데이터 초기화
        recommended_call_count = 0;
        heart_count = 0;
        heart_receiver = string.Empty;
        isVoteUpdate = false;
        nextRecommendCallTime = 0;
        nextLobbyInfoCallTime = 0;

        // Loop bound 7 matches the length of nextShopListCallTime; the loop below uses 10 to match
        // nextRankingCallTime.
        for (int i = 0; i < 7; i++)
        {
            nextShopListCallTime[i] = 0;
        }

        for( int i=0 ; i<10 ; ++i )
        {
            nextRankingCallTime[ i ] = 0;
        }

        // Event Subscribe
        RaldavikServer.instance.onServerReqComplete -= OnServerReqComplete;
        // Removing the handler before adding it keeps exactly one subscription of this delegate on
        // the server's event, even if this code runs again against the same RaldavikServer
        // instance.
        RaldavikServer.instance.onServerReqComplete += OnServerReqComplete;

        RaldavikServer.instance.onServerReqError -= OnServerReqError;
        RaldavikServer.instance.onServerReqError += OnServerReqError;

        // Network Message 로드
        LoadNetworkMessage();
    }


    void Update()
    {

    }
    

    /// <summary>
    /// Reads the TextAsset at Resources/Jsons/network_message, which must exist. It deserializes
    /// the asset as an array of NET_MSG and adds each error_code once. When a code appears twice in
    /// the JSON, the first message is kept, because later duplicates fail the ContainsKey test and
    /// are skipped.
    /// </summary>
    void LoadNetworkMessage()
    {
        string jsonString = (Resources.Load("Jsons/network_message") as TextAsset).text;
        Raldavik.NET_MSG[] netArr = JsonReader.Deserialize<Raldavik.NET_MSG[]>(jsonString);

        for (int count = netArr.Length, j = 0; j < count; j++)
        {
            Raldavik.NET_MSG newNetMsg = new Raldavik.NET_MSG();

            newNetMsg = netArr[j];
            if (!dicNetworkMessage.ContainsKey(newNetMsg.error_code))
            {
                dicNetworkMessage.Add(newNetMsg.error_code, newNetMsg.message);
            }
            
        }
    }
    
    /// <summary>
    /// Sets the native spinner style, starts it, and yields once. The coroutine is started by name
    /// so StopIndicator can stop it by the same string.
    /// </summary>
    IEnumerator LoadIndicator()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Blocks touches through PopupManager when it exists, starts the spinner and marks the manager
    /// busy. Every call needs a matching StopIndicator; nothing here counts nested calls, so one
    /// Stop ends any number of Starts.
    /// </summary>
    public void StartIndicator()
    {
        if (PopupManager.instance != null)
        {
            PopupManager.instance.SetActiveTouchBlock(true);            
        }

        StartCoroutine("LoadIndicator");
        SetProcessing(true);
        Debug.Log("[Network] StartIndicator & TouchBlock ==>>");
    }
    /// <summary>
    /// Undoes StartIndicator in the same order: touch block, coroutine, native spinner, busy flag.
    /// The spinner is stopped directly because the coroutine has already finished after its single
    /// yield.
    /// </summary>
    public void StopIndicator()
    {
        if (PopupManager.instance != null)
        {
            PopupManager.instance.SetActiveTouchBlock(false);
        }

        StopCoroutine("LoadIndicator");
        Handheld.StopActivityIndicator();
        SetProcessing(false);
        Debug.Log("<<== [Network] StopIndicator & TouchBlock");
    }
    public bool IsServerOK()
    {
        return isServerOK;
    }
    public bool IsProcessing()
    {
        return isProcessing;
    }
    public void SetProcessing(bool value)
    {
        isProcessing = value;
    }

    /// <summary>
    /// Keeps listUserDetailRef as a recency list for dicUserDetailList. The uid is moved to the
    /// end, and when the list exceeds 50 entries the 30 oldest are evicted from both collections.
    /// For example, adding a 51st uid drops the first 30 and leaves 21. Every uid in the list must
    /// have a dictionary entry, because eviction looks each one up with the indexer, which throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    void UpdateGameDataUserListRef(long uid)
    {
        // Removing an existing uid before re-adding it keeps the list free of duplicates, so each
        // uid counts once toward the limit of 50.
        if (Raldavik.GAME_DATA.listUserDetailRef.Contains(uid))
        {
            Raldavik.GAME_DATA.listUserDetailRef.Remove(uid);
        }

        Raldavik.GAME_DATA.listUserDetailRef.Add(uid);

        if (Raldavik.GAME_DATA.listUserDetailRef.Count > 50)
        {
            int count = 30;
            for (int i = 0; i < count; i++)
            {
                Raldavik.USER_PROFILE_DETAIL tmp = Raldavik.GAME_DATA.dicUserDetailList[Raldavik.GAME_DATA.listUserDetailRef[0]];
                Raldavik.GAME_DATA.dicUserDetailList.Remove(Raldavik.GAME_DATA.listUserDetailRef[0]);
                Raldavik.GAME_DATA.listUserDetailRef.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Same recency scheme as UpdateGameDataUserListRef, applied to listClubDetailRef and
    /// dicClubDetailList: above 50 entries, the 30 oldest club ids are evicted from both.
    /// </summary>
    void UpdateGameDataClubListRef(long clubId)
    {
        if (Raldavik.GAME_DATA.listClubDetailRef.Contains(clubId))
        {
            Raldavik.GAME_DATA.listClubDetailRef.Remove(clubId);
        }

        Raldavik.GAME_DATA.listClubDetailRef.Add(clubId);

        if (Raldavik.GAME_DATA.listClubDetailRef.Count > 50)
        {
            int count = 30;
            for (int i = 0; i < count; i++)
            {
                Raldavik.CLUB_PROFILE_DETAIL tmp = Raldavik.GAME_DATA.dicClubDetailList[Raldavik.GAME_DATA.listClubDetailRef[0]];
                Raldavik.GAME_DATA.dicClubDetailList.Remove(Raldavik.GAME_DATA.listClubDetailRef[0]);
                Raldavik.GAME_DATA.listClubDetailRef.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Same recency scheme for the per-song top-1 cache, with larger limits: above 100 entries the
    /// 50 oldest song indices are dropped. A 101st song therefore leaves 51 entries in
    /// listMusicTop1Ref and dicMusicTop1List.
    /// </summary>
    void UpdateGameDataMusicTop1Ref(int songIdx)
    {
        if (Raldavik.GAME_DATA.listMusicTop1Ref.Contains(songIdx))
        {
            Raldavik.GAME_DATA.listMusicTop1Ref.Remove(songIdx);
        }

        Raldavik.GAME_DATA.listMusicTop1Ref.Add(songIdx);

        if (Raldavik.GAME_DATA.listMusicTop1Ref.Count > 100 )
        {
            int count = 50;
            for (int i = 0; i < count; i++)
            {
                Raldavik.USER_PROFILE tmp = Raldavik.GAME_DATA.dicMusicTop1List[Raldavik.GAME_DATA.listMusicTop1Ref[0]];
                Raldavik.GAME_DATA.dicMusicTop1List.Remove(Raldavik.GAME_DATA.listMusicTop1Ref[0]);
                Raldavik.GAME_DATA.listMusicTop1Ref.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Dispatches a successful reply. Commands listed as cases have dedicated payload types. Every
    /// other reply falls into default, which casts it to StoC_Base, copies the session id, uid and
    /// sequence, and then picks a handler by testing the runtime type through an else-if chain. A
    /// reply type that matches no test only gets the StoC_Base fields applied.
    /// </summary>
    public void OnServerReqComplete(string cmd, System.Object rcvData)
    {
        switch (cmd)
        {
            case RaldavikProtocol.POST_AUTH_INFO:
                StoC_AuthInfo authInfoData = (StoC_AuthInfo)rcvData;
                // The sequence number is taken from the reply only when it is positive, so a 0 in
                // the payload keeps RaldavikServer's current counter.
                if (authInfoData.seq > 0)
                {
                    RaldavikServer.sequence = authInfoData.seq;
                }
                Raldavik.ACCOUNT_DATA.json_key = authInfoData.json_key;

                // With a stored SNS id, the login path depends on SYSTEM_CONFIG.guest_login: 0
                // first asks the SDK channel-info endpoint, whose StoC_SdkChannelInfo reply then
                // calls GetAuthLogin, and any other value logs in directly. With no stored id, a
                // guest account is requested, and its reply stores the id and then logs in.
                if (!string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.GetSnsId()))
                {
                    if (Raldavik.SYSTEM_CONFIG.guest_login == 0)
                    {
                        instance.GetSdkChannelInfo(Raldavik.ACCOUNT_DATA.ProductCode, Raldavik.ACCOUNT_DATA.ChannelId, Raldavik.ACCOUNT_DATA.ChannelUserId, Raldavik.ACCOUNT_DATA.Token);
                    }
                    else if (Raldavik.SYSTEM_CONFIG.guest_login == 2)
                    {
                        GetAuthLogin();
                    }
                    else
                    {
                        GetAuthLogin();
                    }
                }
                else
                {
                    GetGuestAccount();
                }
                
                break;
            case RaldavikProtocol.POST_AUTH_GET_GUEST_ACCOUNT:
                StoC_GetGuestAccount getGuestAccount = (StoC_GetGuestAccount)rcvData;
                // SNS type follows the runtime platform. On any platform other than iPhone or
                // Android, such as the editor, sns_type keeps its previous value.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                   Raldavik.ACCOUNT_DATA.SetSnsType(30);
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    Raldavik.ACCOUNT_DATA.SetSnsType(2);
                }
                Raldavik.ACCOUNT_DATA.SetSnsId(getGuestAccount.guest_sns_id, 1);

                // The new guest id is saved through UtilManager before logging in, so the account
                // survives a restart even if the login below fails.
                UtilManager.instance.SaveAccountData();
                if (LoginManager.instance != null)
                {
                    LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
                }

                System.Text.StringBuilder sbLobby = new System.Text.StringBuilder();
                sbLobby.AppendFormat("guest account save : id={0} type={1}", Raldavik.ACCOUNT_DATA.GetSnsId(), Raldavik.ACCOUNT_DATA.sns_type );
                Debug.Log(sbLobby.ToString());
                //로비 정보 호출
                GetAuthLogin();
                break;
            case RaldavikProtocol.POST_AUTH_WITHDRAWAL:
                //회원탈퇴사후 게임 종료
                PopupManager.instance.OpenPopup( string.Empty, OnQuit );
                break;
            case RaldavikProtocol.POST_AUTH_WITHDRAWAL_CANCEL:
                break;
            // Second step of the guest conversion: once the server has converted the account, log
            // in again so the login reply can see convert_account == 2 and finish the sequence.
            case RaldavikProtocol.POST_AUTH_CONVERT_GUESTID:
                GetAuthLogin();
                break;
            case RaldavikProtocol.POST_PROFILE_NICKNAME_CHECK:
                // A nickname that passes the check is reported differently per context. On the
                // login scene it sets LoginManager.isNicknameOK; elsewhere the open profile editor
                // is called with 1. The nickname-edit reply further down calls the same callback
                // with 2.
                if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.LOGIN)
                {
                    LoginManager.instance.isNicknameOK = true;
                }
                else if (ProfileEditScript.instance != null)
                {
                    ProfileEditScript.instance.CallbackNicknameOK(1);
                }
                break;
            case RaldavikProtocol.POST_PROFILE_CREATE:
                // A newly created profile supplies the account's dbno and uid. The join log is
                // sent before logging in, and the login reply then continues to the lobby.
                StoC_ProfileCreate profileCreate = (StoC_ProfileCreate)rcvData;

                Raldavik.ACCOUNT_DATA.dbno = profileCreate.dbno;
                Raldavik.ACCOUNT_DATA.user_uid = profileCreate.user_uid;

                //프로필 생성 로그 전송
                SetLogGameJoin();
                GetAuthLogin();
                break;
            case RaldavikProtocol.POST_CLUB_NAME_CHECK:
                // Requires a GameObject named "ClubCreat" with a CreatController in the loaded
                // scene; otherwise Find returns null and the call throws.
                CreatController creatController = GameObject.Find("ClubCreat").transform.GetComponent<CreatController>();
                creatController.FeedbackToClubNameOK();
                break;
            case RaldavikProtocol.POST_POPUP_NOTICE:
                // Rebuilds listPopupNotice from the non-empty JSON strings whose content is
                // non-empty. If any notice remains, the NOTICE menu opens. If none remains, the
                // event popup is requested, but only when today's client-local date formatted as
                // yyyyMMdd differs from GAME_DATA.strDailyEvent. When NoticeListData is null,
                // nothing is cleared or requested.
                StoC_PopupNotice popupNotice = (StoC_PopupNotice)rcvData;

                if (popupNotice.NoticeListData != null)
                {
                    int count = popupNotice.NoticeListData.Length;
                    Raldavik.GAME_DATA.listPopupNotice.Clear();

                    for (int i = 0; i < count; i++)
                    {
                        if (!string.IsNullOrEmpty(popupNotice.NoticeListData[i]))
                        {
                            Raldavik.POPUP_NOTICE newNotice = new Raldavik.POPUP_NOTICE();

                            newNotice = JsonReader.Deserialize<Raldavik.POPUP_NOTICE>(popupNotice.NoticeListData[i]);
                            if (!string.IsNullOrEmpty(newNotice.content))
                            {
                                Raldavik.GAME_DATA.listPopupNotice.Add(newNotice);
                            }
                        }
                    }

                    if (Raldavik.GAME_DATA.listPopupNotice.Count > 0)
                    {
                        if (PopupMenuScript.instance != null)
                        {
                            PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.NOTICE);
                        }
                    }
                    else
                    {
                        string date = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");

                        if (date != Raldavik.GAME_DATA.strDailyEvent)
                        {
                            instance.GetPopupEvent();
                        }
                    }
                }
                break;
            case RaldavikProtocol.POST_POPUP_EVENT:
                // Rebuilds listPopupEvent from every non-empty entry. Each event's image is
                // requested through PhotoManager, and its url is copied into content. If the menu
                // is available and events exist, the EVENT menu opens; otherwise, when
                // daily_loginreward_check is 1, the daily reward list is requested. Together with
                // the notice handler this forms the chain notice → event → daily reward.
                StoC_PopupEvent popupEvent = (StoC_PopupEvent)rcvData;

                if (popupEvent.EventListData != null)
                {
                    int count = popupEvent.EventListData.Length;
                    Raldavik.GAME_DATA.listPopupEvent.Clear();

                    for (int i = 0; i < count; i++)
                    {
                        UnityEngine.Debug.Log(string.Format("for i={0} count={1}", i, count));
                        if (!string.IsNullOrEmpty(popupEvent.EventListData[i]))
                        {
                            UnityEngine.Debug.Log(string.Format("insert i={0} count={1}", i, count));
                
                            Raldavik.POPUP_EVENT newEvent = new Raldavik.POPUP_EVENT();

                            newEvent = JsonReader.Deserialize<Raldavik.POPUP_EVENT>(popupEvent.EventListData[i]);

                            PhotoManager.instance.GetPhoto(newEvent.image, null, (int)PhotoManager.TYPE.POPUP);
                            newEvent.content = newEvent.url;
                            Raldavik.GAME_DATA.listPopupEvent.Add(newEvent);
                        }
                    }

                    if (PopupMenuScript.instance != null && Raldavik.GAME_DATA.listPopupEvent.Count > 0)
                    { 
                        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.EVENT);
                    }
                    else if (Raldavik.GAME_DATA.daily_loginreward_check == 1)
                    {
                        instance.GetDailyRewardList();
                    }
                }
                break;
            default:
                // Every reply handled here must derive from StoC_Base, or this cast throws
                // InvalidCastException before any type test runs.
                StoC_Base baseData = (StoC_Base)rcvData;

                // Session id and uid are only overwritten by non-empty or positive values, so
                // replies that leave these fields blank keep the current login.
                if (!string.IsNullOrEmpty(baseData.session_id))
                {
                    Raldavik.ACCOUNT_DATA.session_id = baseData.session_id;
                }

                if (baseData.user_uid > 0)
                {
                    Raldavik.ACCOUNT_DATA.user_uid = baseData.user_uid;
                }

                if (baseData.seq > 0)
                {
                    RaldavikServer.sequence = baseData.seq;
                }

                Debug.Log( string.Format( "default: {0}", rcvData.GetType() ) );

                // Login reply: stores account and block data, daily-reward and payment flags, and
                // the equipped card. It then advances the guest-conversion state or requests lobby
                // info, and sends a login log on every path.
                if (rcvData is StoC_AuthLogin)
                {                    
                    StoC_AuthLogin loginData = (StoC_AuthLogin)rcvData;

                    Raldavik.ACCOUNT_DATA.dbno = loginData.dbno;

                    Raldavik.ACCOUNT_DATA.block_type = loginData.blocktype;
                    Raldavik.ACCOUNT_DATA.block_date = loginData.blockdate;

                    Raldavik.GAME_DATA.daily_loginreward_check = loginData.daily_loginreward_check;
                    Raldavik.GAME_DATA.friends_slot_count = loginData.friends_slot_count;
                    Raldavik.GAME_DATA.first_payment_check = loginData.first_payment_check;

                    // CardData must not be null here; its Length is read before the count check.
                    // Only element 0 is used, and it becomes the main card.
                    int cardCount = loginData.CardData.Length;
                    if (cardCount > 0 )
                    {
                        if( loginData.CardData[ 0 ] != null )
                        {
                            Raldavik.SPIRIT_CARD tempCard = new Raldavik.SPIRIT_CARD();

                            // The card JSON does not include experience, so exp is taken from
                            // CardDataExp. The card is then inserted or replaced under its
                            // card_idx.
                            tempCard = JsonReader.Deserialize<Raldavik.SPIRIT_CARD>(loginData.CardData[0]);

                            Raldavik.GAME_DATA.main_card_id = tempCard.card_idx;
                            tempCard.exp = loginData.CardDataExp;

                            if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey(tempCard.card_idx))
                            {
                                Raldavik.GAME_DATA.dicSpiritCardlist[tempCard.card_idx] = tempCard;
                            }
                            else
                            {
                                Raldavik.GAME_DATA.dicSpiritCardlist.Add(tempCard.card_idx, tempCard);
                            }
                        }
                    }

                    // Conversion state machine; see convert_account. State 1 goes to 2 and
                    // requests the conversion, state 2 finishes and resets to 0, and state 0 takes
                    // the normal lobby path.
                    if (convert_account == 1)
                    {
                        convert_account = 2;

                        GetAuthConvertGuest(); 
                    }
                    else if (convert_account == 2)
                    {
                        convert_account = 0;

                        Raldavik.ACCOUNT_DATA.guest_sns_id = string.Empty;
                        Raldavik.ACCOUNT_DATA.guest_type = 2;

                        UtilManager.instance.SaveAccountData();

                        //계정 전환 성공
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[121]);
                    }
                    else
                    {
                        //로비 정보 호출
                        instance.GetLobbyInfo();

                        Raldavik.GAME_DATA.isFirstStep = true;
                    }

                    SetLogGameLogin();
                }
                else if (rcvData is StoC_LobbyInfo)
                {
                    // Lobby reply: copies currencies, profile and timer stamps into GAME_DATA,
                    // re-syncs the client clock, schedules local timers, moves to the MAIN scene
                    // or refreshes it, requests club info when in a club, and restarts the lobby
                    // cooldown.
                    StoC_LobbyInfo lobbyInfoData = (StoC_LobbyInfo)rcvData;
                    Raldavik.GAME_DATA.point = lobbyInfoData.point;
                    Raldavik.GAME_DATA.dailyHeart = lobbyInfoData.dailyheart;
                    Raldavik.GAME_DATA.heart = lobbyInfoData.heart;
                    Raldavik.GAME_DATA.medal = lobbyInfoData.medal;
                    Raldavik.GAME_DATA.diamond = lobbyInfoData.diamond;
                    Raldavik.GAME_DATA.notesymbols = lobbyInfoData.notesymbols;

                    Raldavik.GAME_DATA.photo = lobbyInfoData.photo;
                    Raldavik.GAME_DATA.nickname = lobbyInfoData.nickname;
                    Raldavik.GAME_DATA.birth = lobbyInfoData.birth;
                    Raldavik.GAME_DATA.gender = lobbyInfoData.gender;
                    Raldavik.GAME_DATA.areano = lobbyInfoData.areano;
                    Raldavik.GAME_DATA.blood_type = lobbyInfoData.blood_type;
                    Raldavik.GAME_DATA.constellation = lobbyInfoData.constellation;
                    Raldavik.GAME_DATA.popularity = lobbyInfoData.popularity;
                    Raldavik.GAME_DATA.SetExp( lobbyInfoData.exp );
                    Raldavik.GAME_DATA.club_id = lobbyInfoData.club_id;
                    Raldavik.GAME_DATA.SetCashExp( lobbyInfoData.cash_exp );
                    Raldavik.GAME_DATA.friend_count = 0;
                    // friend_uid is cleared and friend_count set to 0 first, so an empty
                    // friend_list leaves no friends. Otherwise the list is comma-separated:
                    // "12,34" gives [12, 34] and a count of 2. long.Parse throws FormatException
                    // on a non-numeric or empty segment, such as the one a trailing comma creates.
                    Raldavik.GAME_DATA.friend_uid.Clear();
                    if ( !string.IsNullOrEmpty( lobbyInfoData.friend_list ) )
                    {
                        string[] tmpArr = lobbyInfoData.friend_list.Split( ',' );
                        for( int i = 0 ; i < tmpArr.Length ; i++ )
                        {
                            Raldavik.GAME_DATA.friend_uid.Add( long.Parse( tmpArr[ i ] ) );
                        }
                        Raldavik.GAME_DATA.friend_count = Raldavik.GAME_DATA.friend_uid.Count;
                    }

                    

                    Raldavik.GAME_DATA.gamerank = lobbyInfoData.gamerank;
                    Raldavik.GAME_DATA.popularityrank = lobbyInfoData.popularityrank;
                    Raldavik.GAME_DATA.notesymbols_utc = lobbyInfoData.notesymbols_utc;
                    Raldavik.GAME_DATA.dailyheart_utc = lobbyInfoData.dailyheart_recharge_utc;
                    Raldavik.GAME_DATA.weekno = lobbyInfoData.weekno;
                    Raldavik.GAME_DATA.club_rejoin_utc = lobbyInfoData.club_rejoin_utc;
                    Raldavik.GAME_DATA.song_voucher_utc = lobbyInfoData.song_voucher_utc;
                    Raldavik.GAME_DATA.utc_date = lobbyInfoData.utc_date;

                    //시간정보 갱신
                    UtilManager.instance.SetClientTimeUTC(Raldavik.GAME_DATA.utc_date);
                    UtilManager.instance.GetClientLocalTime();

                    //다음 노트 시간 설정
                    if (Raldavik.GAME_DATA.notesymbols < 5
                        && Raldavik.GAME_DATA.notesymbols_utc != 0
                        && Raldavik.GAME_DATA.utc_date != 0)
                    {
                        UtilManager.instance.SetNextNoteIncreaseTime(Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);
                    }

                    //다음 자유이용권 시간 설정
                    if (Raldavik.GAME_DATA.dailyheart_utc != 0)
                    {
                        UtilManager.instance.SetNextDailyHeartChargeTime(Raldavik.GAME_DATA.dailyheart_utc);
                    }

                    //클럽재가입 시간 설정
                    if (Raldavik.GAME_DATA.club_rejoin_utc != 0)
                    {
                        UtilManager.instance.SetNextClubRejoinTime(Raldavik.GAME_DATA.club_rejoin_utc);
                    }

                    //음악이용권 시간 설정
                    if (Raldavik.GAME_DATA.song_voucher_utc != 0)
                    {
                        UtilManager.instance.SetSongVoucherExpireTime(Raldavik.GAME_DATA.song_voucher_utc);
                    }

                    //메인이 아니면 메인 씬 이동 
                    if (SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.MAIN)
                    {
                        SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN);                        
                    }
                    else
                    {
                        //메인뷰 콜백 정보 세팅
                        if (HomeScript.instance != null)
                        {
                            HomeScript.instance.SetProfileInfo();
                        }

                        if (StatusBarScript.instance != null)
                        {
                            StatusBarScript.instance.UpdateStatusInfo();
                        }
                    }
                    
                    //클럽이 있으면 클럽 정보 받아 오기
                    if (Raldavik.GAME_DATA.club_id > 0)
                    {
                        GetClubInfo();
                    }

                    // 쿨타임 새로 재기
                    NextLobbyInfoCallTime();
                }
                else if (rcvData is StoC_FriendRecommendation)
                {
                    // The previous list is cleared only when the reply has entries, so an empty
                    // reply keeps the old recommendations on screen. The recommendations UI is
                    // redrawn only on the MAIN scene's HOME page, and the cooldown restarts either
                    // way.
                    StoC_FriendRecommendation recommendationData = (StoC_FriendRecommendation)rcvData;
                    int count = recommendationData.UserListData.Length;
                    if (count > 0)
                    {
                        Raldavik.GAME_DATA.listRecommendedUsers.Clear();
                    }

                    for (int i = 0; i < count; i++)
                    {
                        if (recommendationData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE newUser = new Raldavik.USER_PROFILE();

                            newUser = JsonReader.Deserialize<Raldavik.USER_PROFILE>(recommendationData.UserListData[i]);
                            Raldavik.GAME_DATA.listRecommendedUsers.Add(newUser);
                        }                        

                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.HOME)
                    {
                        RecommendedUsersScript.instance.SetRecommendedUsers();
                    }                    

                    NextRecommendCallTime();
                }
                else if (rcvData is StoC_MusicTop1)
                {
                    // A song_idx of 0 or less falls back to PLAY_DATA.song_idx, the song currently
                    // in play, so the result is stored under the song the player is looking at.
                    StoC_MusicTop1 music1Info = (StoC_MusicTop1)rcvData;
                    if (music1Info.song_idx <= 0)
                    {
                        music1Info.song_idx = Raldavik.PLAY_DATA.song_idx;
                    }

                    // Any cached top-1 entry is removed first. A fresh result can then be added
                    // without Add throwing on a duplicate key, and a reply with no ranker leaves
                    // no stale entry.
                    if (Raldavik.GAME_DATA.dicMusicTop1List.ContainsKey(music1Info.song_idx)){
                        Raldavik.GAME_DATA.dicMusicTop1List.Remove(music1Info.song_idx);
                    }

                    // With a result, the first user is cached and moved to the recent end of the
                    // top-1 list, and the ranker widget is updated on the music list or music info
                    // page. With result_cnt 0, the widget shows "nobody" on those pages instead.
                    if( music1Info.result_cnt > 0 )
                    {   
                        Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();

                        if (music1Info.UserListData[0] != null)
                        {
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(music1Info.UserListData[0]);

                            Raldavik.GAME_DATA.dicMusicTop1List.Add(music1Info.song_idx, user);

                            UpdateGameDataMusicTop1Ref( music1Info.song_idx );

                            if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                            {
                                if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST
                                    || MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICINFO)
                                {
                                    TopRankerScript.instance.UpdateTop1(music1Info.song_idx);
                                }
                            }
                        }                         
                    }
                    else
                    {
                        if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                        {
                            if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST
                                || MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICINFO)
                            {
                                TopRankerScript.instance.UpdateNobody(music1Info.song_idx);
                            }
                        }
                    }

                }
                else if (rcvData is StoC_MusicTopRanker)
                {
                    // listMusicTopRanker is cleared before the result count is checked, so an
                    // empty reply empties the list and the music list page is told there are no
                    // items (false).
                    StoC_MusicTopRanker music10Info = (StoC_MusicTopRanker)rcvData;
                    Raldavik.GAME_DATA.listMusicTopRanker.Clear();

                    if (music10Info.result_cnt > 0)
                    { 
                        int count = music10Info.UserListData.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (music10Info.UserListData[i] != null)
                            {
                                Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();

                                user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(music10Info.UserListData[i]);
                                Raldavik.GAME_DATA.listMusicTopRanker.Add(user);
                            }
                        }

                        if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST)
                        {
                            MusicListRankingCellMaster.instance.SetListItem(true);
                        }
                    }
                    else
                    {
                        if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST)
                        {
                            MusicListRankingCellMaster.instance.SetListItem(false);
                        }
                    }
                }
                else if (rcvData is StoC_ProfileInfo)
                {
                    // Inserts or updates the cached profile detail for player_uid. refresh_time is
                    // set interval5min ahead, which IsUserDetailRefreshOK later checks. Only the
                    // insert path calls UpdateGameDataUserListRef, so an update keeps the uid at
                    // its current position in the recency list.
                    StoC_ProfileInfo profileInfoData = (StoC_ProfileInfo)rcvData;

                    if (Raldavik.GAME_DATA.dicUserDetailList.ContainsKey(profileInfoData.player_uid))
                    {
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].user_uid = profileInfoData.player_uid;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].nickname = profileInfoData.nickname;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].photo = profileInfoData.photo;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].birth = profileInfoData.birth;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].gender = profileInfoData.gender;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].areano = profileInfoData.areano;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].blood_type = profileInfoData.blood_type;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].constellation = profileInfoData.constellation;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].popularity = profileInfoData.popularity;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].exp = profileInfoData.exp;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].club_id = profileInfoData.club_id;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].photo_slot_count = profileInfoData.photo_slot_count;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].photo2 = profileInfoData.photo2;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].photo3 = profileInfoData.photo3;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].photo4 = profileInfoData.photo4;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].refresh_time = GetNextUserDetailRefreshTime();
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].gamerank = profileInfoData.gamerank;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].popularityrank = profileInfoData.popularityrank;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].cash_exp = profileInfoData.cash_exp;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].clubname = profileInfoData.clubname;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].clubrank = profileInfoData.club_rank;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].myclub_rank = profileInfoData.myclub_rank;
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].clubmedal = profileInfoData.medal;
                        // The introduction text passes through UtilManager.FilteringBanWord before
                        // it is cached, on both the update and insert paths.
                        Raldavik.GAME_DATA.dicUserDetailList[profileInfoData.player_uid].introduction = UtilManager.instance.FilteringBanWord( profileInfoData.introduction );
                    }
                    else
                    {
                        Raldavik.USER_PROFILE_DETAIL newUser = new Raldavik.USER_PROFILE_DETAIL();
                        newUser.user_uid = profileInfoData.player_uid;
                        newUser.nickname = profileInfoData.nickname;
                        newUser.photo = profileInfoData.photo;
                        newUser.birth = profileInfoData.birth;
                        newUser.gender = profileInfoData.gender;
                        newUser.areano = profileInfoData.areano;
                        newUser.blood_type = profileInfoData.blood_type;
                        newUser.constellation = profileInfoData.constellation;
                        newUser.popularity = profileInfoData.popularity;
                        newUser.exp = profileInfoData.exp;
                        newUser.club_id = profileInfoData.club_id;
                        newUser.photo_slot_count = profileInfoData.photo_slot_count;
                        newUser.photo2 = profileInfoData.photo2;
                        newUser.photo3 = profileInfoData.photo3;
                        newUser.photo4 = profileInfoData.photo4;
                        newUser.introduction = UtilManager.instance.FilteringBanWord(profileInfoData.introduction);
                        newUser.refresh_time = GetNextUserDetailRefreshTime();
                        newUser.gamerank = profileInfoData.gamerank;
                        newUser.popularityrank = profileInfoData.popularityrank;
                        newUser.cash_exp = profileInfoData.cash_exp;
                        newUser.clubname = profileInfoData.clubname;
                        newUser.clubrank = profileInfoData.club_rank;
                        newUser.myclub_rank = profileInfoData.myclub_rank;
                        newUser.clubmedal = profileInfoData.medal;
                        Raldavik.GAME_DATA.dicUserDetailList.Add(newUser.user_uid, newUser);

                        UpdateGameDataUserListRef( newUser.user_uid );
                    }

                    //본인의 정보일때
                    if (Raldavik.ACCOUNT_DATA.user_uid == profileInfoData.player_uid)
                    {
                        Raldavik.GAME_DATA.nickname = profileInfoData.nickname;
                        Raldavik.GAME_DATA.photo = profileInfoData.photo;
                        Raldavik.GAME_DATA.birth = profileInfoData.birth;
                        Raldavik.GAME_DATA.gender = profileInfoData.gender;
                        Raldavik.GAME_DATA.areano = profileInfoData.areano;
                        Raldavik.GAME_DATA.blood_type = profileInfoData.blood_type;
                        Raldavik.GAME_DATA.constellation = profileInfoData.constellation;
                        Raldavik.GAME_DATA.popularity = profileInfoData.popularity;
                        Raldavik.GAME_DATA.SetExp(profileInfoData.exp);
                        Raldavik.GAME_DATA.club_id = profileInfoData.club_id;
                        Raldavik.GAME_DATA.photo_slot_count = profileInfoData.photo_slot_count;
                        Raldavik.GAME_DATA.photo2 = profileInfoData.photo2;
                        Raldavik.GAME_DATA.photo3 = profileInfoData.photo3;
                        Raldavik.GAME_DATA.photo4 = profileInfoData.photo4;

                        Raldavik.GAME_DATA.gamerank = profileInfoData.gamerank;
                        Raldavik.GAME_DATA.popularityrank = profileInfoData.popularityrank;
                        Raldavik.GAME_DATA.SetCashExp(profileInfoData.cash_exp);
                        Raldavik.GAME_DATA.clubname = profileInfoData.clubname;
                    }

                    // Makes sure the profile page is showing in whichever of the four scenes is
                    // loaded; a page already open is not reloaded. In any other scene no page
                    // change is made.
                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.PROFILE)
                        {
                            MainUIManager.instance.LoadPage(MainUIManager.PageID.PROFILE);
                        }
                    }
                    else if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.CLUB )
                    {
                        if( ClubUIManager.instance.GetCurPageID() != ClubUIManager.PageID.PROFILE )
                        {
                            ClubUIManager.instance.LoadPage( ClubUIManager.PageID.PROFILE );
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.RANK)
                    {
                        if (RankUIManager.instance.GetCurPageID() != RankUIManager.PageID.PROFILE)
                        {
                            RankUIManager.instance.LoadPage(RankUIManager.PageID.PROFILE);
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE)
                    {
                        if (MessageUIManager.instance.GetCurPageID() != MessageUIManager.PageID.PROFILE)
                        {
                            MessageUIManager.instance.LoadPage(MessageUIManager.PageID.PROFILE);
                        }
                    } 

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.SetProfileInfo(profileInfoData.player_uid);
                    }
                }
                else if (rcvData is StoC_ProfileNicknameEdit)
                {
                    if (PopupManager.instance != null)
                    {
                        //닉네임이 변경되었습니다.
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[37]);
                    }

                    // The voucher count for this item code must already be in dicVoucherList,
                    // which is filled by the inventory reply; the indexer throws
                    // KeyNotFoundException otherwise. Both this dictionary count and
                    // edit_nickname_voucher are decremented with a floor of zero, so 2 becomes 1
                    // and 0 stays 0.
                    int nicknameVoucherCount = Raldavik.GAME_DATA.dicVoucherList[701001];
                    if (nicknameVoucherCount > 0)
                    {
                        Raldavik.GAME_DATA.dicVoucherList[701001] = nicknameVoucherCount - 1;
                    }
                    if(Raldavik.GAME_DATA.edit_nickname_voucher > 0)
                    {
                        Raldavik.GAME_DATA.edit_nickname_voucher--;
                    }

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.RefreshProfileInfo();
                    }

                    //닉네임 수정창 갯수 정보 갱신(이용권은 1개만 필요)        
                    if (ProfileEditScript.instance != null)
                    {
                        // Argument 2 tells the profile editor the edit completed, as opposed to
                        // the 1 sent after a nickname check passes.
                        ProfileEditScript.instance.CallbackNicknameOK(2);
                    }
                }
                else if (rcvData is StoC_ProfileBirthEdit)
                {
                    if (PopupManager.instance != null)
                    {
                        //생일이(가)가 변경되었습니다.
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[39]);
                    }

                    // Same voucher bookkeeping as the nickname edit, using the birth-edit item
                    // code and edit_birthday_voucher. The key must be present in dicVoucherList.
                    int birthVoucherCount = Raldavik.GAME_DATA.dicVoucherList[702001];
                    if (birthVoucherCount > 0)
                    {
                        Raldavik.GAME_DATA.dicVoucherList[702001] = birthVoucherCount - 1;
                    }

                    if(Raldavik.GAME_DATA.edit_birthday_voucher > 0)
                    {
                        Raldavik.GAME_DATA.edit_birthday_voucher--;
                    }

                    if (ProfileEditScript.instance != null)
                    {
                        ProfileEditScript.instance.BackToEditMenu();
                    }

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.RefreshProfileInfo();
                    }
                }
                else if (rcvData is StoC_ProfileIntroductionEdit)
                {
                    if (PopupManager.instance != null)
                    {
                        //자기소개가 변경되었습니다.
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[40]);
                    }

                    // Same voucher bookkeeping for the introduction edit: code 703001 and
                    // edit_introduce_voucher, both floored at zero.
                    int introVoucherCount = Raldavik.GAME_DATA.dicVoucherList[703001];
                    if (introVoucherCount > 0)
                    {
                        Raldavik.GAME_DATA.dicVoucherList[703001] = introVoucherCount - 1;
                    }

                    if(Raldavik.GAME_DATA.edit_introduce_voucher > 0)
                    {
                        Raldavik.GAME_DATA.edit_introduce_voucher--;
                    }

                    if (ProfileEditScript.instance != null)
                    {
                        ProfileEditScript.instance.BackToEditMenu();
                    }

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.RefreshProfileInfo();
                    }
                }
                else if (rcvData is StoC_StoreItemList)
                {
                    StoC_StoreItemList itemListInfo = (StoC_StoreItemList)rcvData;

                    // The server's item_cate is one-based, while the client arrays are zero-based.
                    // item_cate 3 fills slot 2, matching GetStoreItemList, which sends
                    // client_category + 1. The list and dictionary for a slot are created on first
                    // use, then both are cleared and refilled together.
                    int categoryTag = itemListInfo.item_cate - 1;
                    int itemCount = itemListInfo.ItemListData.Length;

                    if (Raldavik.GAME_DATA.listShopItemList[categoryTag] == null)
                    {
                        Raldavik.GAME_DATA.listShopItemList[categoryTag] = new List<Raldavik.SHOP_ITEM>();
                    }

                    if (Raldavik.GAME_DATA.dicShopItemList[categoryTag] == null)
                    {
                        Raldavik.GAME_DATA.dicShopItemList[categoryTag] = new Dictionary<int, Raldavik.SHOP_ITEM>();
                    }

                    Raldavik.GAME_DATA.listShopItemList[categoryTag].Clear();
                    Raldavik.GAME_DATA.dicShopItemList[categoryTag].Clear();

                    for (int i = 0; i < itemCount; i++)
                    {
                        if (itemListInfo.ItemListData[i] != null)
                        {
                            Raldavik.SHOP_ITEM tempItem = new Raldavik.SHOP_ITEM();

                            tempItem = JsonReader.Deserialize<Raldavik.SHOP_ITEM>(itemListInfo.ItemListData[i]);

                            Raldavik.GAME_DATA.listShopItemList[categoryTag].Add(tempItem);
                            // Dictionary.Add throws ArgumentException if a reply contains the same
                            // item_code twice. ShopScript.instance must exist when this reply is
                            // processed.
                            Raldavik.GAME_DATA.dicShopItemList[categoryTag].Add(tempItem.item_code, tempItem);
                        }
                    }

                    ShopScript.instance.SetItemList(categoryTag);
                }
                else if (rcvData is StoC_InventoryList)
                {
                    StoC_InventoryList inventoryInfo = (StoC_InventoryList)rcvData;

                    // All six counters are zeroed before the rebuild, so an item code missing from
                    // the reply reads as 0 rather than keeping an older count.
                    Raldavik.GAME_DATA.edit_nickname_voucher = 0;
                    Raldavik.GAME_DATA.edit_birthday_voucher = 0;
                    Raldavik.GAME_DATA.edit_introduce_voucher = 0;
                    Raldavik.GAME_DATA.card_voucher_low = 0;
                    Raldavik.GAME_DATA.card_voucher_mid = 0;
                    Raldavik.GAME_DATA.card_voucher_high = 0;

                    Raldavik.GAME_DATA.dicVoucherList.Clear();
                    int tempItemCount = inventoryInfo.ItemListData.Length;
                    for (int i = 0; i < tempItemCount; i++)
                    {
                        if (inventoryInfo.ItemListData[i] != null)
                        {
                            Raldavik.VOUCHER_OBJECT tempVoucher = new Raldavik.VOUCHER_OBJECT();
                            tempVoucher = JsonReader.Deserialize<Raldavik.VOUCHER_OBJECT>(inventoryInfo.ItemListData[i]);

                            // dicVoucherList keeps every code in the reply, including ones the
                            // switch below ignores. A repeated item_code makes Add throw.
                            Raldavik.GAME_DATA.dicVoucherList.Add(tempVoucher.item_code, tempVoucher.item_count);

                            switch (tempVoucher.item_code)
                            {
                                case 701001:
                                    Raldavik.GAME_DATA.edit_nickname_voucher = tempVoucher.item_count;
                                    break;
                                case 702001:
                                    Raldavik.GAME_DATA.edit_birthday_voucher = tempVoucher.item_count;
                                    break;
                                case 703001:
                                    Raldavik.GAME_DATA.edit_introduce_voucher = tempVoucher.item_count;
                                    break;
                                case 704001:
                                    Raldavik.GAME_DATA.card_voucher_low = tempVoucher.item_count;
                                    break;
                                case 705001:
                                    Raldavik.GAME_DATA.card_voucher_mid= tempVoucher.item_count;
                                    break;
                                case 706001:
                                    Raldavik.GAME_DATA.card_voucher_high = tempVoucher.item_count;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    Debug.Log(string.Format("card low={0} card mid={1} card high={2}", Raldavik.GAME_DATA.card_voucher_low, Raldavik.GAME_DATA.card_voucher_mid, Raldavik.GAME_DATA.card_voucher_high));

                    if (ProfileEditScript.instance != null)
                    {
                        ProfileEditScript.instance.UpdateVoucherInfo();
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.SHOP)
                        {
                            // The shop list is redrawn only while the MAIN shop page shows client
                            // category 2; other categories keep their current display.
                            if (ShopScript.instance.GetCurCategory() == 2)
                            {
                                ShopScript.instance.SetItemList(2);
                            }
                        }
                    }
                }
                else if (rcvData is StoC_CardList)
                {
                    StoC_CardList cardList = (StoC_CardList)rcvData;
                    // Rebuilds the owned cards from scratch. The card flagged main_card == 1 is
                    // inserted at the front of listMyCardIndex and becomes main_card_id. For
                    // example, cards A (main 0), B (main 1) and C arrive as [B, A, C].
                    // dicSpiritCardlist.Add throws if a card_idx repeats.
                    Raldavik.GAME_DATA.listMyCardIndex.Clear();
                    Raldavik.GAME_DATA.dicSpiritCardlist.Clear();
                    int cardCount = cardList.CardListData.Length;
                    for (int i = 0; i < cardCount; i++)
                    {
                        if (cardList.CardListData[i] != null)
                        {
                            var card = new Raldavik.SPIRIT_CARD();
                            card = JsonReader.Deserialize<Raldavik.SPIRIT_CARD>(cardList.CardListData[i]);

                            Raldavik.GAME_DATA.dicSpiritCardlist.Add(card.card_idx, card);

                            if (card.main_card == 1)
                            {
                                Raldavik.GAME_DATA.main_card_id = card.card_idx;
                                Raldavik.GAME_DATA.listMyCardIndex.Insert(0, card.card_idx);
                            }
                            else
                            {
                                Raldavik.GAME_DATA.listMyCardIndex.Add(card.card_idx);
                            }
                        }
                    }
                    Debug.Log("//삭제요망// 카드 리스트 콜백 받음.");
                    SpiritCellListMaster.instance.CallBack();
                }
                else if( rcvData is StoC_CardDelete )
                {
                    StoC_CardDelete cardDeleteInfo = (StoC_CardDelete)rcvData;
                    // Only points are taken from the delete reply; the card list widget removes
                    // the card itself through RemoveCallBack.
                    Raldavik.GAME_DATA.point = cardDeleteInfo.point;
                    long cardIdx = cardDeleteInfo.card_idx;
                    Debug.Log("//삭제요망// 카드 삭제 콜백 받음.");
                    SpiritCellListMaster.instance.RemoveCallBack();
                    StatusBarScript.instance.UpdateStatusInfo();
                }
                else if( rcvData is StoC_CardMain )
                {
                    StoC_CardMain cardInfo = ( StoC_CardMain )rcvData;
                    // CardData must be non-null and its first entry non-empty; otherwise nothing
                    // changes and the list widget receives no callback. Exp comes from CardDataExp
                    // because the card JSON lacks it.
                    if( cardInfo.CardData != null && !string.IsNullOrEmpty( cardInfo.CardData[ 0 ] ) )
                    {
                        Raldavik.SPIRIT_CARD tempCard = new Raldavik.SPIRIT_CARD();
                        tempCard = JsonReader.Deserialize<Raldavik.SPIRIT_CARD>(cardInfo.CardData[0]);
                        Raldavik.GAME_DATA.main_card_id = tempCard.card_idx;
                        tempCard.exp = cardInfo.CardDataExp;

                        if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey(tempCard.card_idx))
                        {
                            Raldavik.GAME_DATA.dicSpiritCardlist[tempCard.card_idx] = tempCard;
                        }
                        else
                        {
                            Raldavik.GAME_DATA.dicSpiritCardlist.Add( tempCard.card_idx, tempCard );
                        }
                        Debug.Log("//삭제요망// 카드 장착 콜백 받음. -> GAME_DATA.main_card_id : " + Raldavik.GAME_DATA.main_card_id );
                        SpiritCellListMaster.instance.CallBack_PutOn();
                    }
                }
                else if (rcvData is StoC_BuySongList)
                {
                    // listBuySong is rebuilt from the reply. For each bought song that also exists
                    // in dicMusicList, its buyID is set from song_buyid; bought songs missing from
                    // the catalogue are kept only in listBuySong.
                    StoC_BuySongList songList = (StoC_BuySongList)rcvData;
                    int tmpSongCount = songList.BuySongListData.Length;

                    Raldavik.GAME_DATA.listBuySong.Clear();
                    for (int i = 0; i < tmpSongCount; i++)
                    {
                        if (songList.BuySongListData[i] != null)
                        {
                            Raldavik.BUY_SONG tmpBuySong = new Raldavik.BUY_SONG();
                            tmpBuySong = JsonReader.Deserialize<Raldavik.BUY_SONG>(songList.BuySongListData[i]);
                            Raldavik.GAME_DATA.listBuySong.Add(tmpBuySong);

                            if (Raldavik.GAME_DATA.dicMusicList.ContainsKey(tmpBuySong.song_idx))
                            {
                                Raldavik.GAME_DATA.dicMusicList[tmpBuySong.song_idx].buyID = tmpBuySong.song_buyid;
                            }
                        }
                    }
                }
                else if (rcvData is StoC_SongBuy)
                {
                    // After the diamond balance changes, the bought-song list is requested again
                    // so buyIDs refresh. The purchase popup is answered, and the stashed
                    // buying_song_id is logged and then cleared.
                    StoC_SongBuy songBuy = (StoC_SongBuy)rcvData;
                    Raldavik.GAME_DATA.diamond = songBuy.diamond;

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }
                    
                    GetBuySongList();

                    //결제 팝업 응답
                    SongBuyPopupMaster.instance.CallBack();

                    //음악 구매 로그
                    SetLogSongBuy(buying_song_id);
                    buying_song_id = 0;
                }
                else if( rcvData is StoC_SongVoucherCheck )
                {
                    StoC_SongVoucherCheck voucher = ( StoC_SongVoucherCheck )rcvData;
                    Raldavik.GAME_DATA.song_voucher_utc = voucher.song_voucher_utc;

                    //음악이용권 시간 설정쿨
                    if (Raldavik.GAME_DATA.song_voucher_utc != 0)
                    {
                        UtilManager.instance.SetSongVoucherExpireTime(Raldavik.GAME_DATA.song_voucher_utc);
                    }
                }                
                else if (rcvData is StoC_GameStart)
                {
                    StoC_GameStart gameStartData = (StoC_GameStart)rcvData;
                    // enter_key is kept in PLAY_DATA for the rest of the play session. The reply
                    // also refreshes the currencies, exp and clock that starting a game may have
                    // changed.
                    Raldavik.PLAY_DATA.enter_key = gameStartData.enter_key;

                    Raldavik.GAME_DATA.notesymbols = gameStartData.notesymbols;
                    Raldavik.GAME_DATA.notesymbols_utc = gameStartData.notesymbols_utc;
                    Raldavik.GAME_DATA.point = gameStartData.point;
                    Raldavik.GAME_DATA.diamond = gameStartData.diamond;
                    Raldavik.GAME_DATA.medal = gameStartData.medal;
                    Raldavik.GAME_DATA.SetExp(gameStartData.exp);
                    Raldavik.GAME_DATA.utc_date = gameStartData.utc_date;
                    
                    Raldavik.PLAY_DATA.HpKeeper = gameStartData.HpKeeper;
                    Raldavik.PLAY_DATA.ComboGuardGage = gameStartData.GuardGage;
                    Raldavik.PLAY_DATA.ComboGuardCount = gameStartData.ComboGuard;
                    Raldavik.PLAY_DATA.FeverGage = gameStartData.FeverGage;

                    // The equipped card is forced to main_card = 1 and given CardDataExp before it
                    // is stored, so the cached copy used during play is marked as the main card.
                    if (!string.IsNullOrEmpty(gameStartData.CardData))
                    {
                        Raldavik.SPIRIT_CARD tempCard = new Raldavik.SPIRIT_CARD();

                        tempCard = JsonReader.Deserialize<Raldavik.SPIRIT_CARD>(gameStartData.CardData);

                        tempCard.main_card = 1;
                        tempCard.exp = gameStartData.CardDataExp;

                        if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey(tempCard.card_idx))
                        {
                            Raldavik.GAME_DATA.dicSpiritCardlist[tempCard.card_idx] = tempCard;
                        }
                        else
                        {
                            Raldavik.GAME_DATA.dicSpiritCardlist.Add(tempCard.card_idx, tempCard);
                        }
                    }

                    // The clock is re-synced and the note timer rescheduled with the same under-5
                    // and non-zero rule the lobby reply uses, because starting a game can change
                    // the note count.
                    UtilManager.instance.SetClientTimeUTC(Raldavik.GAME_DATA.utc_date);
                    if (Raldavik.GAME_DATA.notesymbols < 5
                        && Raldavik.GAME_DATA.notesymbols_utc != 0
                        && Raldavik.GAME_DATA.utc_date != 0)
                    {
                        UtilManager.instance.SetNextNoteIncreaseTime(Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);
                    }

                    //게임 시작 로그
                    SetLogGamePlayStart();

                    // The in-game item log is sent only when PLAY_DATA.use_item_info has entries.
                    // Both logs go out before CsLoadingMusicData is told to proceed.
                    if (Raldavik.PLAY_DATA.use_item_info.Count > 0)
                    {
                        //게임 중 버프 아이템 이용 로그
                        SetLogGameItemBuy();
                    }

                    Debug.Log("실제로 플레이를 시작하겠다..!");
                    // Requires a "Main Camera" object carrying CsLoadingMusicData in the loaded
                    // scene; GameStartConfirm is what lets play actually begin.
                    CsLoadingMusicData mus = GameObject.Find("Main Camera").GetComponent<CsLoadingMusicData>();
                    mus.GameStartConfirm();


                }
                else if (rcvData is StoC_GameResult)
                {
                    StoC_GameResult gameResultData = (StoC_GameResult)rcvData;
                    
                    // The get_* values are this play's gains for the result screen; the GAME_DATA
                    // values below are the new totals. The end-of-play log is sent before the
                    // loader moves on to the result.
                    Raldavik.PLAY_DATA.get_point = gameResultData.get_point;
                    Raldavik.PLAY_DATA.get_exp = gameResultData.get_exp;
                    Raldavik.PLAY_DATA.get_medal = gameResultData.get_medal;
                    Raldavik.PLAY_DATA.get_heart = gameResultData.get_heart;
                    Raldavik.PLAY_DATA.get_score = gameResultData.get_score;

                    Raldavik.GAME_DATA.point = gameResultData.point;
                    Raldavik.GAME_DATA.diamond = gameResultData.diamond;
                    Raldavik.GAME_DATA.medal = gameResultData.medal;
                    Raldavik.GAME_DATA.SetExp(gameResultData.exp);
                    Raldavik.GAME_DATA.heart = gameResultData.heart;

                    // Log
                    SetLogGamePlayEnd();

                    CsLoadingMusicData mus = GameObject.Find("Main Camera").GetComponent<CsLoadingMusicData>();
                    mus.GoToResultConfirm();
                }
                else if( rcvData is StoC_MyPlayRank )
                {
                    StoC_MyPlayRank myRankData = ( StoC_MyPlayRank )rcvData;

                    // Writes the player's rank and best score onto each known song in
                    // dicMusicList. Songs missing from the catalogue are skipped, and songs absent
                    // from the reply keep their old values.
                    int itemCount = myRankData.RankListData.Length;
                    for( int i = 0; i < itemCount; ++i )
                    {
                        if( myRankData.RankListData[ i ] != null )
                        {
                            Raldavik.PLAYRANK_DATA playrankItem = new Raldavik.PLAYRANK_DATA();
                            playrankItem = JsonReader.Deserialize<Raldavik.PLAYRANK_DATA>( myRankData.RankListData[ i ] );
                            if( Raldavik.GAME_DATA.dicMusicList.ContainsKey( playrankItem.song_idx ) )
                            {
                                Raldavik.GAME_DATA.dicMusicList[playrankItem.song_idx].myPlayRank = playrankItem.song_rank;
                                Raldavik.GAME_DATA.dicMusicList[playrankItem.song_idx].myScore = playrankItem.song_score;
                            }
                        }
                    }
                }
                else if (rcvData is StoC_StoreNotesymbolsBuy)
                {
                    // Unlike the lobby reply, this path schedules the next note time without the
                    // under-5 or non-zero checks. It then shows message 10 and logs the purchased
                    // item code.
                    StoC_StoreNotesymbolsBuy notesymbolsBuy = (StoC_StoreNotesymbolsBuy)rcvData;

                    Raldavik.GAME_DATA.notesymbols = notesymbolsBuy.notesymbols;
                    Raldavik.GAME_DATA.notesymbols_utc = notesymbolsBuy.notesymbols_utc;
                    Raldavik.GAME_DATA.utc_date = notesymbolsBuy.utc_date;
                    Raldavik.GAME_DATA.point = notesymbolsBuy.point;
                    Raldavik.GAME_DATA.diamond = notesymbolsBuy.diamond;

                    //시간정보 갱신
                    UtilManager.instance.SetClientTimeUTC(Raldavik.GAME_DATA.utc_date);

                    //다음 노트 시간 설정
                    UtilManager.instance.SetNextNoteIncreaseTime(Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    //구입 완료되었습니다.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);

                    //음표 충전 아이템 로그
                    SetLogItemNotesymolsBuy(notesymbolsBuy.item_code);
                }
                else if (rcvData is StoC_StorePointBuy)
                {
                    StoC_StorePointBuy pointBuy = (StoC_StorePointBuy)rcvData;

                    Raldavik.GAME_DATA.point = pointBuy.point;
                    Raldavik.GAME_DATA.diamond = pointBuy.diamond;

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    //구입 완료되었습니다.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);

                    //포인트 충전 아이템 로그
                    SetLogItemPointBuy(pointBuy.item_code);
                }
                else if (rcvData is StoC_StoreCardBuy)
                {
                    StoC_StoreCardBuy cardBuy = (StoC_StoreCardBuy)rcvData;
                    // The diamond balance is captured before the reply overwrites it, so the
                    // character-purchase log can record the balance before the purchase.
                    int tmpBeforeDiamond = Raldavik.GAME_DATA.diamond;

                    Raldavik.GAME_DATA.point = cardBuy.point;
                    Raldavik.GAME_DATA.diamond = cardBuy.diamond;

                    // The bought card is built field by field from the reply; card_id, not
                    // card_idx, is what gets appended to listMyCardIndex here.
                    Raldavik.SPIRIT_CARD newCard = new Raldavik.SPIRIT_CARD();
                    newCard.card_id = cardBuy.card_id;
                    newCard.grade = cardBuy.grade;
                    newCard.star = cardBuy.star;
                    newCard.exp = cardBuy.exp;
                    newCard.skill1 = cardBuy.skill1;
                    newCard.skill1_point = cardBuy.skill1_point;
                    newCard.skill2 = cardBuy.skill2;
                    newCard.skill2_point = cardBuy.skill2_point;
                    newCard.skill3 = cardBuy.skill3;
                    newCard.skill3_point = cardBuy.skill3_point;

                    Raldavik.GAME_DATA.listMyCardIndex.Add(newCard.card_id);

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }


                    // Requests inventory category 2; its reply zeroes and rewrites the card
                    // voucher counters and may redraw shop category 2.
                    GetInventoryList(2);

                    //구입한 정령카드 오브젝트 오픈 및 초기화
                    SpiritOpenMaster.instance.ThisObject.SetActive(true);
                    SpiritOpenMaster.instance.SetCardData(newCard, cardBuy.item_code);

                    //캐릭터 구입 로그
                    SetLogCharacterBuy(cardBuy.item_code, newCard, tmpBeforeDiamond);
                }
                else if (rcvData is StoC_StoreVoucherBuy)
                {
                    StoC_StoreVoucherBuy voucherBuy = (StoC_StoreVoucherBuy)rcvData;

                    Raldavik.GAME_DATA.point = voucherBuy.point;
                    Raldavik.GAME_DATA.diamond = voucherBuy.diamond;
                    Raldavik.GAME_DATA.song_voucher_utc = voucherBuy.song_voucher_utc;

                    //음악이용권 시간 설정쿨
                    if (Raldavik.GAME_DATA.song_voucher_utc != 0)
                    {
                        UtilManager.instance.SetSongVoucherExpireTime(Raldavik.GAME_DATA.song_voucher_utc);
                    }

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    if (MusicListScript.instance != null)
                    {
                        MusicListScript.instance.UpdateAllMusicDisplayObject();
                    }

                    //구입 완료되었습니다.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);
                }
                else if (rcvData is StoC_StoreDiamondBuy)
                {
                    // The server only creates the order here. Its id, the callback URL and the
                    // item code are stored in IAP_DATA for the native purchase, which
                    // NativeManager starts; completion is confirmed later through
                    // StoC_StoreDiamondBuyCheck.
                    StoC_StoreDiamondBuy diamondBuy = (StoC_StoreDiamondBuy)rcvData;

                    Raldavik.IAP_DATA.order_id = diamondBuy.order_id;
                    Raldavik.IAP_DATA.callback_url = Raldavik.SERVER_URL.order;
                    Raldavik.IAP_DATA.order_itemcode = diamondBuy.item_code;

                    NativeManager.instance.SnowFishBuy(2);

                }
                else if (rcvData is StoC_StoreDiamondBuyFail)
                {
                    StoC_StoreDiamondBuyFail diamondFail = (StoC_StoreDiamondBuyFail)rcvData;

                    //구매에 실패하였습니다. 잠시 후 다시 시도해주세요.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[11]);

                }
                else if (rcvData is StoC_StoreDiamondBuyCheck)
                {
                    StoC_StoreDiamondBuyCheck diamondCheck = (StoC_StoreDiamondBuyCheck)rcvData;

                    // Status 0 means the purchase is still pending: while ordering_count is below
                    // 5, RetryOrderCheck runs again after 5 seconds and increments the count. A
                    // first check plus five retries gives six checks; if the sixth is still
                    // pending, the count resets and a CheckFail request is sent, whose reply shows
                    // message 12. Status 1 applies the new balances. Any other status does
                    // nothing.
                    if (diamondCheck.status == 0)
                    {
                        if (ordering_count < 5)
                        {
                            Raldavik.IAP_DATA.order_itemcode = diamondCheck.item_code;
                            Invoke("RetryOrderCheck", 5f);
                        }
                        else
                        {
                            ordering_count = 0;
                            Raldavik.IAP_DATA.order_itemcode = 0;
                            GetStoreDiamondBuyCheckFail(diamondCheck.item_code);
                        }

                    }
                    else if (diamondCheck.status == 1)
                    {
                        Raldavik.GAME_DATA.point = diamondCheck.point;
                        Raldavik.GAME_DATA.diamond = diamondCheck.diamond;
                        Raldavik.GAME_DATA.SetCashExp( diamondCheck.cash_exp );

                        if (StatusBarScript.instance != null)
                        {
                            StatusBarScript.instance.UpdateStatusInfo();
                        }

                        ordering_count = 0;
                        // On success the retry counter and pending item code are cleared, and
                        // first_payment_check is dropped to 0 before the IAP log and the submenu
                        // subtitle refresh.
                        Raldavik.IAP_DATA.order_itemcode = 0;

                        //구입 완료되었습니다.
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);

                        Raldavik.GAME_DATA.first_payment_check = 0;

                        //인앱결제성공 로그
                        SetLogIAP(diamondCheck.item_code);
                        if (SubMenuScript.instance != null) { SubMenuScript.instance.UpdateSubtitle(); }
                    }

                }
                else if (rcvData is StoC_StoreDiamondBuyCheckFail)
                {
                    StoC_StoreDiamondBuyCheckFail diamondCheckFail = (StoC_StoreDiamondBuyCheckFail)rcvData;

                    //구입 결과가 지연되고 있습니다. 다시 로그인해주세요.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[12]);
                }
                else if (rcvData is StoC_ChannelInfo360)
                {
                    StoC_ChannelInfo360 channelInfoData = (StoC_ChannelInfo360)rcvData;

                    // Tokens and channel details from the channel reply are stored in IAP_DATA,
                    // where the native purchase calls read them.
                    Raldavik.IAP_DATA.access_token = channelInfoData.access_token;
                    Raldavik.IAP_DATA.expires_in = channelInfoData.expires_in;
                    Raldavik.IAP_DATA.refresh_token = channelInfoData.refresh_token;
                    Raldavik.IAP_DATA.channel_id = channelInfoData.channel_id;
                    Raldavik.IAP_DATA.channel_name = channelInfoData.channel_name;
                    Raldavik.IAP_DATA.channel_avatar = channelInfoData.channel_avatar;
                    //우선 sdk를 초기화 한다.
                    NativeManager.instance.SnowFishBuy(3);
                    NativeManager.instance.SnowFishBuy(2);
                }
                else if (rcvData is StoC_ProfilePhotoEdit)
                {
                    // Photo edits only confirm the upload step; PhotoManager finishes the work.
                    // The club photo reply below takes the same route.
                    PhotoManager.instance.UploadCheckComplete();
                }
                else if (rcvData is StoC_ProfilePhotoSlotBuy)
                {
                    StoC_ProfilePhotoSlotBuy photoSlotBuy = (StoC_ProfilePhotoSlotBuy)rcvData;
                    Raldavik.GAME_DATA.diamond = photoSlotBuy.diamond;
                    // The player's slot count is copied from the reply, but the cached profile
                    // detail is incremented by one, so the two agree only if the cache held the
                    // count from before this purchase.
                    Raldavik.GAME_DATA.photo_slot_count = photoSlotBuy.photo_slot_count;

                    if (Raldavik.GAME_DATA.dicUserDetailList.ContainsKey(Raldavik.ACCOUNT_DATA.user_uid))
                    {
                        Raldavik.GAME_DATA.dicUserDetailList[Raldavik.ACCOUNT_DATA.user_uid].photo_slot_count++;
                    }

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.RefreshProfileInfo();
                    }

                    //구입 완료되었습니다.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    //포토 슬롯 구매 로그
                    SetLogPhotoSlotBuy(Raldavik.GAME_DATA.photo_slot_count);
                }
                else if (rcvData is StoC_ProfileHeartSend)
                {
                    StoC_ProfileHeartSend heartSend = (StoC_ProfileHeartSend)rcvData;
                    Raldavik.GAME_DATA.dailyHeart = heartSend.dailyheart;
                    Raldavik.GAME_DATA.heart = heartSend.heart;
                    Raldavik.GAME_DATA.dailyheart_utc = heartSend.dailyheart_recharge_utc;
                    Raldavik.GAME_DATA.utc_date = heartSend.utc_date;

                    //시간정보 갱신
                    UtilManager.instance.SetClientTimeUTC(Raldavik.GAME_DATA.utc_date);

                    //다음 자유이용권 시간 설정
                    if (Raldavik.GAME_DATA.dailyheart_utc != 0 && (Raldavik.GAME_DATA.dailyheart_utc != Raldavik.GAME_DATA.utc_date))
                    {
                        UtilManager.instance.SetNextDailyHeartChargeTime(Raldavik.GAME_DATA.dailyheart_utc);
                    }

                    StatusBarScript.instance.UpdateStatusInfo();

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }
                    else if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.CLUB )
                    {
                        if( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.PROFILE )
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.RANK)
                    {
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }

                        //탭 내용 갱신(하트 사용하기/하트 요청하기가 표시되고 있었다면 갱신되야함)
                        if (RankUIManager.instance.pageID == RankUIManager.PageID.FRIEND_2)
                        {
                            RankHome.instance.TabChange_FRIEND_2();
                        }
                        else if (RankUIManager.instance.pageID == RankUIManager.PageID.INCLUB_2)
                        {
                            RankHome.instance.TabChange_INCLUB_2();
                        }
                        else if (RankUIManager.instance.pageID == RankUIManager.PageID.TOTAL_2)
                        {
                            RankHome.instance.TabChange_TOTAL_2();
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE)
                    {
                        if (MessageUIManager.instance.GetCurPageID() == MessageUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }

                    // The heart log is sent only when GetProfileHeartSend stashed a count and
                    // receiver. Both are cleared afterwards whether or not a log was sent.
                    if (heart_count > 0 && string.IsNullOrEmpty(heart_receiver) == false)
                    {
                        SetLogHeartSend(heart_count, heart_receiver);
                    }

                    heart_count = 0;
                    heart_receiver = string.Empty;
                }
                else if (rcvData is StoC_ClubCreate)
                {
                    StoC_ClubCreate clubCreate = (StoC_ClubCreate)rcvData;

                    // The new club id goes into both GAME_DATA.club_id and FLAG.club_home_id. The
                    // join handler below copies FLAG.club_home_id back into club_id.
                    Raldavik.GAME_DATA.club_id = clubCreate.club_id;
                    Raldavik.FLAG.club_home_id = clubCreate.club_id;
                    CreatController cc = GameObject.Find("ClubCreat").transform.GetComponent<CreatController>();
                    cc.FeedbackToClubCreatOK();
                }
                else if( rcvData is StoC_ClubSearch )
                {
                    StoC_ClubSearch clubSearch = ( StoC_ClubSearch )rcvData;
                    // A search reply also updates which club the player is in and which one they
                    // are waiting to join; the club-join handler matches against joining_club_id.
                    Raldavik.GAME_DATA.club_id = clubSearch.user_club_id;
                    Raldavik.GAME_DATA.joining_club_id = clubSearch.waiting_club_id;

                    Raldavik.CLUB_PROFILE clubProfile = new Raldavik.CLUB_PROFILE();
                    clubProfile.club_id = clubSearch.club_id;
                    clubProfile.clubname = clubSearch.clubname;
                    clubProfile.club_photo = clubSearch.club_photo;
                    clubProfile.medal = clubSearch.medal;
                    clubProfile.club_join_type = clubSearch.club_join_type;
                    clubProfile.member_count = clubSearch.member_count;

                    ClubUIManager.instance.Button_ClubSearch_Callback(clubProfile);
                }
                else if (rcvData is StoC_ClubInfo)
                {
                    StoC_ClubInfo clubInfo = (StoC_ClubInfo)rcvData;
                    Raldavik.GAME_DATA.clubname = clubInfo.clubname;
                    Raldavik.GAME_DATA.club_photo = clubInfo.club_photo;
                    Raldavik.GAME_DATA.club_intro = UtilManager.instance.FilteringBanWord(clubInfo.introduction);
                    Raldavik.GAME_DATA.club_member_count = clubInfo.member_count;
                    Raldavik.GAME_DATA.club_master_uid = clubInfo.master_user_uid;
                    Raldavik.GAME_DATA.club_join_type = clubInfo.club_join_type;
                    Raldavik.GAME_DATA.club_new_notice = clubInfo.new_notice;
                    Raldavik.GAME_DATA.club_new_board = clubInfo.new_board;
                    Raldavik.GAME_DATA.club_medal = clubInfo.medal;
                    Raldavik.GAME_DATA.club_rank = clubInfo.club_rank;
                    Raldavik.GAME_DATA.club_myrank = clubInfo.myclub_rank;

                    // new_member is a comma-separated uid list parsed with long.Parse; "5,9" gives
                    // [5, 9]. The list is cleared first, so an empty string means no new members.
                    Raldavik.GAME_DATA.club_new_member_uid.Clear();
                    if (string.IsNullOrEmpty(clubInfo.new_member) == false)
                    {
                        string[] tmpArr = clubInfo.new_member.Split(',');
                        for (int i = 0; i < tmpArr.Length; i++)
                        {
                            Raldavik.GAME_DATA.club_new_member_uid.Add(long.Parse(tmpArr[i]));
                        }
                    }

                    //메인 뷰 갱신
                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance != null)
                        {
                            if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.HOME)
                            {
                                if (HomeScript.instance != null)
                                {
                                    HomeScript.instance.SetClubInfo();
                                }
                            }
                        }
                    }
                }
                else if (rcvData is StoC_ClubHome)
                {
                    StoC_ClubHome clubHome = (StoC_ClubHome)rcvData;
                    // Builds a CLUB_PROFILE_DETAIL from the reply. user_club_id also refreshes the
                    // player's own club_id, and myclub_rank is kept only when the viewed club is
                    // the player's own; for other clubs it is 0.
                    Raldavik.CLUB_PROFILE_DETAIL clubDetail = new Raldavik.CLUB_PROFILE_DETAIL();

                    Raldavik.GAME_DATA.club_id = clubHome.user_club_id;
                    bool IsMyClub = false;
                    if (Raldavik.GAME_DATA.club_id == clubHome.club_id)
                    {
                        IsMyClub = true;
                    }
                    
                    clubDetail.club_id = clubHome.club_id;
                    clubDetail.clubname = clubHome.clubname;
                    clubDetail.introduction = UtilManager.instance.FilteringBanWord(clubHome.introduction);
                    clubDetail.member_count = clubHome.member_count;
                    clubDetail.club_join_type = clubHome.club_join_type;
                    clubDetail.new_notice = clubHome.new_notice;
                    clubDetail.new_board = clubHome.new_board;
                    clubDetail.medal = clubHome.medal;
                    clubDetail.club_rank = clubHome.club_rank;
                    clubDetail.club_photo = clubHome.club_photo;
                    if (IsMyClub)
                    {
                        clubDetail.myclub_rank = clubHome.myclub_rank;
                    }
                    else
                    {
                        clubDetail.myclub_rank = 0;
                    }

                    // Users are indexed by uid, with the first occurrence winning, so that the
                    // master, new members and the ranking leaders can be resolved. An id not found
                    // in UserListData leaves the matching field unset.
                    Dictionary<long, Raldavik.USER_PROFILE> userList = new Dictionary<long, Raldavik.USER_PROFILE>();
                    int dataCount = clubHome.UserListData.Length;
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (clubHome.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE newUser = new Raldavik.USER_PROFILE();
                            newUser = JsonReader.Deserialize<Raldavik.USER_PROFILE>(clubHome.UserListData[i]);
                            if (!userList.ContainsKey(newUser.user_uid))
                            {
                                userList.Add(newUser.user_uid, newUser);
                            }
                        }
                    }

                    if (userList.ContainsKey(clubHome.master_user_uid))
                    {
                        clubDetail.master_user = userList[clubHome.master_user_uid];
                    }

                    if (string.IsNullOrEmpty(clubHome.new_member) == false)
                    {
                        // new_member is sized to the number of comma-separated uids. Slots whose
                        // uid is missing from UserListData stay null; "5,9" with only user 5
                        // present gives [user5, null].
                        string[] newMemArr = clubHome.new_member.Split(',');
                        clubDetail.new_member = new Raldavik.USER_PROFILE[newMemArr.Length];
                        for (int i = 0; i < newMemArr.Length; i++)
                        {
                            long newUid = long.Parse(newMemArr[i]);
                            if (userList.ContainsKey(newUid))
                            {
                                clubDetail.new_member[i] = userList[newUid];
                            }
                        }
                    }

                    if (userList.ContainsKey(clubHome.game_1st))
                    {
                        clubDetail.game_1st_user = userList[clubHome.game_1st];
                    }
                    if (userList.ContainsKey(clubHome.medal_1st))
                    {
                        clubDetail.medal_1st_user = userList[clubHome.medal_1st];
                    }
                    if (userList.ContainsKey(clubHome.popularity_1st))
                    {
                        clubDetail.popularity_1st_user = userList[clubHome.popularity_1st];
                    }
                    if (userList.ContainsKey(clubHome.popularity_2nd))
                    {
                        clubDetail.popularity_2nd_user = userList[clubHome.popularity_2nd];
                    }

                    // The detail is stored whether the club is new or already cached, and either
                    // way the club moves to the recent end of the cache list.
                    if (Raldavik.GAME_DATA.dicClubDetailList.ContainsKey(clubDetail.club_id))
                    {
                        Raldavik.GAME_DATA.dicClubDetailList[clubDetail.club_id] = clubDetail;

                        UpdateGameDataClubListRef( clubDetail.club_id );
                    }
                    else
                    {
                        Raldavik.GAME_DATA.dicClubDetailList.Add(clubDetail.club_id, clubDetail);

                        UpdateGameDataClubListRef(clubDetail.club_id);
                    }
                    SideMenuManager.instance.CallbackClubHomeData( clubHome.club_id, clubHome.gm_club_type );
                }
                else if (rcvData is StoC_ClubGmClubList)
                {
                    StoC_ClubGmClubList clubGmData = (StoC_ClubGmClubList)rcvData;
                    Raldavik.GAME_DATA.club_id = clubGmData.user_club_id;

                    Raldavik.GAME_DATA.listGmClubList.Clear();
                    int dataCount = clubGmData.ClubListData.Length;
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (clubGmData.ClubListData[i] != null)
                        {
                            var clubProfile = new Raldavik.CLUB_PROFILE();
                            clubProfile = JsonReader.Deserialize<Raldavik.CLUB_PROFILE>(clubGmData.ClubListData[i]);
                            Raldavik.GAME_DATA.listGmClubList.Add(clubProfile);
                        }
                    }

                    // Both club list replies report to the Club_JoinCreat on "ClubJoin": false for
                    // the GM list, true for the normal paged list.
                    Club_JoinCreat cj = GameObject.Find("ClubJoin").transform.GetComponent<Club_JoinCreat>();
                    cj.GetClubListFeedback(false);
                }
                else if (rcvData is StoC_ClubList)
                {
                    StoC_ClubList clubData = (StoC_ClubList)rcvData;

                    Raldavik.GAME_DATA.joining_club_id = clubData.waiting_club_id;
                    // totalcount and the GM list's entries are not passed on; only the rebuilt
                    // GAME_DATA lists and the Club_JoinCreat callback are used.
                    long totalcount = clubData.totalcount;
                    Raldavik.GAME_DATA.club_id = clubData.user_club_id;

                    Raldavik.GAME_DATA.listClubList.Clear();
                    int dataCount = clubData.ClubListData.Length;
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (clubData.ClubListData[i] != null)
                        {
                            var clubProfile = new Raldavik.CLUB_PROFILE();
                            clubProfile = JsonReader.Deserialize<Raldavik.CLUB_PROFILE>(clubData.ClubListData[i]);
                            Raldavik.GAME_DATA.listClubList.Add(clubProfile);
                        }
                    }

                    Club_JoinCreat cj = GameObject.Find("ClubJoin").transform.GetComponent<Club_JoinCreat>();
                    cj.GetClubListFeedback(true);
                }
                else if (rcvData is StoC_ClubJoin)
                {
                    // Looks up the club the player asked to join, first in the GM list and then in
                    // the normal list. Join type 0 and non-zero types take different branches, and
                    // a non-zero type also clears joining_club_id. If neither list holds it, only
                    // a log line records that.
                    bool find = false;
                    for (int i = 0; i < Raldavik.GAME_DATA.listGmClubList.Count; i++)
                    {
                        if (Raldavik.GAME_DATA.listGmClubList[i].club_id == Raldavik.GAME_DATA.joining_club_id)
                        {
                            if (Raldavik.GAME_DATA.listGmClubList[i].club_join_type == 0)
                            {
                                //바로가입
                                Raldavik.GAME_DATA.club_id = 0;
                            }
                            else
                            {
                                //신청성공 - 서버에서 응답이 없으므로 클라에서 강제로 대입
                                Raldavik.GAME_DATA.club_id = Raldavik.GAME_DATA.joining_club_id;
                                Raldavik.GAME_DATA.joining_club_id = 0;
                            }
                            find = true;
                        }
                    }

                    if (!find)
                    {
                        for (int i = 0; i < Raldavik.GAME_DATA.listClubList.Count; i++)
                        {
                            if (Raldavik.GAME_DATA.listClubList[i].club_id == Raldavik.GAME_DATA.joining_club_id)
                            {
                                if (Raldavik.GAME_DATA.listClubList[i].club_join_type == 0)
                                {
                                    //바로가입
                                    Raldavik.GAME_DATA.club_id = 0;
                                }
                                else
                                {
                                    //신청성공 - 서버에서 응답이 없으므로 클라에서 강제로 대입
                                    Raldavik.GAME_DATA.club_id = Raldavik.GAME_DATA.joining_club_id;
                                    Raldavik.GAME_DATA.joining_club_id = 0;
                                }
                                find = true;
                            }
                        }
                    }

                    if (!find)
                    {
                        Debug.Log("joining clubid not found.");
                    }

                    //가입신청한 클럽 복사본 데이터가 홈데이터에 쓰여지는않는 버그로 처리한 코드 - 클럽홈 오픈요청을 다시 한번 날림
                    Raldavik.GAME_DATA.club_id = Raldavik.FLAG.club_home_id;

                    // Requires a "Club" object with ClubUIManager in the loaded scene, which
                    // JoinIsDone notifies.
                    ClubUIManager cUI = GameObject.Find("Club").transform.GetComponent<ClubUIManager>();
                    cUI.JoinIsDone();
                }
                else if (rcvData is StoC_ClubWithdrawal)
                {
                    StoC_ClubWithdrawal clubWithdrawal = (StoC_ClubWithdrawal)rcvData;

                    // Leaving a club clears membership and any pending join, and records the
                    // rejoin stamp. The next rejoin time is always scheduled, even when the stamp
                    // is 0, while the clock sync is skipped when utc_date is 0.
                    Raldavik.GAME_DATA.club_id = 0;
                    Raldavik.GAME_DATA.joining_club_id = 0;
                    Raldavik.GAME_DATA.utc_date = clubWithdrawal.utc_date;
                    Raldavik.GAME_DATA.club_rejoin_utc = clubWithdrawal.club_rejoin_utc;

                    //시간정보 갱신
                    if (Raldavik.GAME_DATA.utc_date != 0)
                    {
                        UtilManager.instance.SetClientTimeUTC(Raldavik.GAME_DATA.utc_date);
                    }

                    //다음 클럽재가입 시간 설정
                    UtilManager.instance.SetNextClubRejoinTime(Raldavik.GAME_DATA.club_rejoin_utc);

                    if (ProfileScript.instance != null)
                    {
                        ProfileScript.instance.RefreshProfileInfo();
                    }
                }
                else if (rcvData is StoC_ClubRejoinItemBuy)
                {
                    StoC_ClubRejoinItemBuy rejoinItemBuy = (StoC_ClubRejoinItemBuy)rcvData;
                    Raldavik.GAME_DATA.point = rejoinItemBuy.point;
                    Raldavik.GAME_DATA.diamond = rejoinItemBuy.diamond;
                }
                else if (rcvData is StoC_ClubJoinCancel)
                {
                    Raldavik.GAME_DATA.joining_club_id = 0;
                    Raldavik.GAME_DATA.club_id = 0;
                }
                else if (rcvData is StoC_ClubMemberList)
                {
                    StoC_ClubMemberList memberList = (StoC_ClubMemberList)rcvData;
                    // totalcount goes to the member list widget for paging;
                    // GAME_DATA.listClubMemberList holds only the current page.
                    long count = memberList.totalcount;

                    Raldavik.GAME_DATA.listClubMemberList.Clear();
                    int dataCount = memberList.UserListData.Length;
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (memberList.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(memberList.UserListData[i]);
                            Raldavik.GAME_DATA.listClubMemberList.Add(user);
                        }
                    }

                    ClubMemberListMaster memberListMaster = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
                    memberListMaster.CallBack(count);
                }
                else if (rcvData is StoC_ClubGmClubMemberList)
                {
                    StoC_ClubGmClubMemberList memberList = (StoC_ClubGmClubMemberList)rcvData;
                    // The GM club member list shares listClubMemberList and the same "UserList"
                    // widget as the normal member list, so whichever reply arrives last is the one
                    // shown.
                    long count = memberList.totalcount;

                    Raldavik.GAME_DATA.listClubMemberList.Clear();
                    int dataCount = memberList.UserListData.Length;
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (memberList.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(memberList.UserListData[i]);
                            Raldavik.GAME_DATA.listClubMemberList.Add(user);
                        }
                    }
                    Debug.Log("지엠 클럽 멤버리스트 받음. total_count : " + count);
                    ClubMemberListMaster memberListMaster = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
                    memberListMaster.CallBack(count);
                }
                else if (rcvData is StoC_ClubMemberSearch)
                {
                    StoC_ClubMemberSearch memberSearch = (StoC_ClubMemberSearch)rcvData;
                    // Only the first search hit is shown, through SettingMemberJustOne. An empty
                    // or null result leaves the widget as it was.
                    int dataCount = memberSearch.UserListData.Length;

                    if (dataCount > 0 && memberSearch.UserListData[0] != null)
                    {
                        Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                        user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(memberSearch.UserListData[0]);

                        Debug.Log(string.Format("club member : uid={0} nick={1} ...", user.user_uid, user.nickname));

                        ClubMemberListMaster memberListMaster = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
                        memberListMaster.SettingMemberJustOne(user);
                    }                    
                    else
                    {

                    }
                }
                else if (rcvData is StoC_ClubMedalSend)
                {
                    StoC_ClubMedalSend medalSend = (StoC_ClubMedalSend)rcvData;
                    Raldavik.GAME_DATA.medal = medalSend.medal;
                    StatusBarScript.instance.UpdateStatusInfo();

                    // The medal donation is confirmed on the "ClubHome" object after the new medal
                    // balance is shown in the status bar.
                    ClubHome clubHome = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
                    clubHome.ClubMedalDonateComplete();
                }
                else if (rcvData is StoC_ClubPhotoEdit)
                {
                    PhotoManager.instance.UploadCheckComplete();
                }
                else if (rcvData is StoC_ClubIntroductionEdit)
                {
                    ClubIntroEdit introEdit = GameObject.Find("PopupMenu").GetComponentInChildren<ClubIntroEdit>();
                    introEdit.ServerIntroEditComplete();
                }
                else if (rcvData is StoC_FriendRanking)
                {
                    // Scores and popularity from a week other than the reply's this_weekno are
                    // shown as 0. With weekno 12, a user whose game_weekno is 11 gets
                    // top_game_score 0. The player's own row also updates GAME_DATA.gamescore and
                    // popularity.
                    StoC_FriendRanking rankData = (StoC_FriendRanking)rcvData;

                    Raldavik.GAME_DATA.weekno = rankData.this_weekno;
                    Raldavik.GAME_DATA.listFriendRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);

                            if (Raldavik.GAME_DATA.weekno != user.game_weekno)
                            {
                                user.top_game_score = 0;
                            }
                            if (Raldavik.GAME_DATA.weekno != user.popularity_weekno)
                            {
                                user.popularity = 0;
                            }
                            if (Raldavik.ACCOUNT_DATA.user_uid == user.user_uid)
                            {
                                Raldavik.GAME_DATA.gamescore = user.top_game_score;
                                Raldavik.GAME_DATA.popularity = user.popularity;
                            }
                            Raldavik.GAME_DATA.listFriendRanking.Add(user);
                        }
                    }

                    // Every ranking reply refreshes the same RankHome on "RankHome_Absolute",
                    // which decides which list to draw.
                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();                    
                }
                else if (rcvData is StoC_ClubRanking)
                {
                    StoC_ClubRanking rankData = (StoC_ClubRanking)rcvData;

                    Raldavik.GAME_DATA.listClubRanking.Clear();
                    int dataCount = rankData.ClubListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.ClubListData[i] != null)
                        {
                            var clubProfile = new Raldavik.CLUB_PROFILE();
                            clubProfile = JsonReader.Deserialize<Raldavik.CLUB_PROFILE>(rankData.ClubListData[i]);
                            Raldavik.GAME_DATA.listClubRanking.Add(clubProfile);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_GmClubRanking)
                {
                    StoC_GmClubRanking rankData = (StoC_GmClubRanking)rcvData;

                    Raldavik.GAME_DATA.listGmClubRanking.Clear();
                    int dataCount = rankData.ClubListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.ClubListData[i] != null)
                        {
                            var clubProfile = new Raldavik.CLUB_PROFILE();
                            clubProfile = JsonReader.Deserialize<Raldavik.CLUB_PROFILE>(rankData.ClubListData[i]);
                            Raldavik.GAME_DATA.listGmClubRanking.Add(clubProfile);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_AllPopularityRanking)
                {
                    // The player's own rank and popularity are zeroed first, so a reply without
                    // myRankDataInfo[0] shows them as 0. Each listed user's popularity is replaced
                    // by allPopularity so the ranking cells read one field.
                    StoC_AllPopularityRanking rankData = (StoC_AllPopularityRanking)rcvData;
                    
                    Raldavik.GAME_DATA.popularityrank = 0;
                    Raldavik.GAME_DATA.popularity = 0;
                    if (rankData.myRankDataInfo.Length > 0)
                    {
                        if (rankData.myRankDataInfo[0] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.myRankDataInfo[0]);
                            Raldavik.GAME_DATA.club_id = user.club_id;
                            Raldavik.GAME_DATA.SetExp(user.game_exp);
                            Raldavik.GAME_DATA.popularityrank = user.rank;
                            Raldavik.GAME_DATA.popularity = user.myPopularity;
                        }
                    }
                    else
                    {
                        Debug.Log(string.Format("null {0}", Raldavik.GAME_DATA.popularityrank));
                    }
                    

                    Raldavik.GAME_DATA.listAllPopularityRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);
                            user.popularity = user.allPopularity;

                            Raldavik.GAME_DATA.listAllPopularityRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_AllGameScoreRanking)
                {
                    // Same pattern for the overall score ranking: own rank and score default to 0,
                    // and each row's top_game_score is replaced by gamescore.
                    StoC_AllGameScoreRanking rankData = (StoC_AllGameScoreRanking)rcvData;

                    //자신의 정보
                    Raldavik.GAME_DATA.gamerank = 0;
                    Raldavik.GAME_DATA.gamescore = 0;
                    if (rankData.myRankDataInfo.Length > 0)
                    {
                        if (rankData.myRankDataInfo[0] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.myRankDataInfo[0]);
                            Raldavik.GAME_DATA.club_id = user.club_id;
                            Raldavik.GAME_DATA.SetExp(user.game_exp);
                            Raldavik.GAME_DATA.gamerank = user.rank;
                            Raldavik.GAME_DATA.gamescore = user.mygamescore;
                        }
                    }
                    else
                    {
                        Debug.Log(string.Format("null {0}", Raldavik.GAME_DATA.gamerank));
                    }
                    

                    Raldavik.GAME_DATA.listAllGameScoreRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    //랭킹에 리스트는 개수만큼 돌린다.
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);
                            user.top_game_score = user.gamescore; //새로 담아준다.
                            Raldavik.GAME_DATA.listAllGameScoreRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_InClubPopularityRanking)
                {
                    // In-club variants store the player's rank in separate *_inclub fields. They
                    // share popularity and gamescore with the overall rankings, so whichever
                    // ranking arrived last sets those.
                    StoC_InClubPopularityRanking rankData = (StoC_InClubPopularityRanking)rcvData;

                    //자신의 정보
                    Raldavik.GAME_DATA.popularityrank_inclub = 0;
                    Raldavik.GAME_DATA.popularity = 0;
                    if (rankData.myRankDataInfo.Length > 0 && rankData.myRankDataInfo[0] != null)
                    {
                        Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                        user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.myRankDataInfo[0]);

                        Raldavik.GAME_DATA.club_id = user.club_id;
                        Raldavik.GAME_DATA.SetExp(user.game_exp);
                        Raldavik.GAME_DATA.popularityrank_inclub = user.rank;
                        Raldavik.GAME_DATA.popularity = user.myPopularity;
                    }
                    

                    Raldavik.GAME_DATA.listInClubPopularityRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);
                            // Rows in the in-club popularity ranking show myPopularity, where the
                            // overall ranking uses allPopularity.
                            user.popularity = user.myPopularity;

                            Raldavik.GAME_DATA.listInClubPopularityRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_InClubMedalRanking)
                {
                    StoC_InClubMedalRanking rankData = (StoC_InClubMedalRanking)rcvData;

                    //자신의 정보
                    Raldavik.GAME_DATA.medalrank_inclub = 0;
                    Raldavik.GAME_DATA.medaldonation = 0;
                    if (rankData.myRankDataInfo.Length > 0 && rankData.myRankDataInfo[0] != null)
                    {
                        Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                        user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.myRankDataInfo[0]);

                        Raldavik.GAME_DATA.club_id = user.club_id;
                        Raldavik.GAME_DATA.SetExp(user.game_exp);
                        Raldavik.GAME_DATA.medalrank_inclub = user.rank;
                        Raldavik.GAME_DATA.medaldonation = user.medal;
                    }
                    

                    Raldavik.GAME_DATA.listInClubMedalRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);

                            Raldavik.GAME_DATA.listInClubMedalRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_InClubGameRanking)
                {
                    StoC_InClubGameRanking rankData = (StoC_InClubGameRanking)rcvData;

                    //자신의 정보
                    Raldavik.GAME_DATA.gamerank_inclub = 0;
                    Raldavik.GAME_DATA.gamescore = 0;
                    if (rankData.myRankDataInfo.Length > 0 && rankData.myRankDataInfo[0] != null)
                    {
                        Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                        user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.myRankDataInfo[0]);

                        Raldavik.GAME_DATA.club_id = user.club_id;
                        Raldavik.GAME_DATA.SetExp(user.game_exp);
                        Raldavik.GAME_DATA.gamerank_inclub = user.rank;
                        Raldavik.GAME_DATA.gamescore = user.mygamescore;
                    }

                    Raldavik.GAME_DATA.listInClubGameRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    //랭킹에 리스트는 개수만큼 돌린다.
                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);
                            Raldavik.GAME_DATA.listInClubGameRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_CashRanking)
                {
                    StoC_CashRanking rankData = (StoC_CashRanking)rcvData;
                    
                    Raldavik.GAME_DATA.listCashRanking.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);

                            Raldavik.GAME_DATA.listCashRanking.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_FriendNearbyOtherGender)
                {
                    // The two nearby-user lists are rebuilt from their replies and drawn by
                    // RankHome; each reply clears only its own list.
                    StoC_FriendNearbyOtherGender rankData = (StoC_FriendNearbyOtherGender)rcvData;

                    Raldavik.GAME_DATA.listFriendNearbyOtherGender.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);

                            Raldavik.GAME_DATA.listFriendNearbyOtherGender.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_FriendNearbyEqualGender)
                {
                    StoC_FriendNearbyEqualGender rankData = (StoC_FriendNearbyEqualGender)rcvData;

                    Raldavik.GAME_DATA.listFriendNearbyEqualGender.Clear();
                    int dataCount = rankData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (rankData.UserListData[i] != null)
                        {
                            Raldavik.USER_PROFILE user = new Raldavik.USER_PROFILE();
                            user = JsonReader.Deserialize<Raldavik.USER_PROFILE>(rankData.UserListData[i]);

                            Raldavik.GAME_DATA.listFriendNearbyEqualGender.Add(user);
                        }
                    }

                    RankHome rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
                    rankHome.ServerCallback_RankingList();
                }
                else if (rcvData is StoC_FriendList)
                {
                    // The friend slot count is refreshed with the list. The friend list UI redraws
                    // only on the MESSAGE scene.
                    StoC_FriendList friendData = (StoC_FriendList)rcvData;
                    Raldavik.GAME_DATA.friends_slot_count = friendData.friends_slot_count;

                    Raldavik.GAME_DATA.listFriendList.Clear();

                    int dataCount = friendData.UserListData.Length;

                    for (int i = 0; i < dataCount; i++)
                    {
                        if (friendData.UserListData[i] != null)
                        {
                            Raldavik.FRIEND_OBJECT newFriend = new Raldavik.FRIEND_OBJECT();
                            newFriend = JsonReader.Deserialize<Raldavik.FRIEND_OBJECT>(friendData.UserListData[i]);

                            Raldavik.GAME_DATA.listFriendList.Add(newFriend);
                        }                        
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE
                        && FriendListScript.instance != null )
                    {
                        FriendListScript.instance.SetFriendList();
                    }
                }
                else if (rcvData is StoC_FriendSlotBuy)
                {
                    StoC_FriendSlotBuy slotBuy = (StoC_FriendSlotBuy)rcvData;
                    Raldavik.GAME_DATA.diamond = slotBuy.diamond;
                    Raldavik.GAME_DATA.friends_slot_count = slotBuy.friends_slot_count;
                    //승낙 완료되었습니다.
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[66]);
                    // Expects listFriendList to have at least one entry: the last one is removed
                    // after a slot purchase. With an empty list, RemoveAt(-1) throws
                    // ArgumentOutOfRangeException.
                    Raldavik.GAME_DATA.listFriendList.RemoveAt(Raldavik.GAME_DATA.listFriendList.Count - 1);

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE
                        && FriendListScript.instance != null)
                    {
                        FriendListScript.instance.SetFriendList();
                    }

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }


                    //친구슬롯구매 로그
                    SetLogFriendSlotBuy(Raldavik.GAME_DATA.friends_slot_count);
                }
                else if (rcvData is StoC_FriendAdd)
                {
                    StoC_FriendAdd friendAdd = (StoC_FriendAdd)rcvData;
                    // friend_uid is rebuilt from the comma-separated friend_list, parsed with
                    // long.Parse. An empty string clears it, and GetFriendAdd later compares
                    // friends_slot_count with friend_uid.Count.
                    if ( !string.IsNullOrEmpty( friendAdd.friend_list ) )
                    {
                        string[] tmpArr = friendAdd.friend_list.Split(',');
                        Raldavik.GAME_DATA.friend_count = tmpArr.Length;
                        Raldavik.GAME_DATA.friend_uid.Clear();

                        for (int i = 0; i < Raldavik.GAME_DATA.friend_count; i++)
                        {
                            Raldavik.GAME_DATA.friend_uid.Add(long.Parse(tmpArr[i]));
                        }
                    }
                    else
                    {
                        Raldavik.GAME_DATA.friend_count = 0;
                        Raldavik.GAME_DATA.friend_uid.Clear();
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }

                    }
                    else if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.CLUB )
                    {
                        if( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.PROFILE )
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.RANK)
                    {
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }

                        //내 주변 친구에서 데이터 갱신
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR)
                        {
                            RankCellListMaster.instance.NearFriendAddRefresh();
                        }

                        //내 주변 친구에서 데이터 갱신
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR_2)
                        {
                            RankCellListMaster.instance.NearFriendAddRefresh();
                        }

                        RankSubMenuTap.instance.ButtonColorClear();
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE)
                    {
                        if (MessageUIManager.instance.GetCurPageID() == MessageUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }
                }
                else if (rcvData is StoC_FriendDelete)
                {
                    StoC_FriendDelete friendDelete = (StoC_FriendDelete)rcvData;

                    // Same rebuild as the add reply, but cleared up front. On the MESSAGE scene
                    // the friend page also refreshes, which the add reply does not do.
                    Raldavik.GAME_DATA.friend_count = 0;
                    Raldavik.GAME_DATA.friend_uid.Clear();
                    if (!string.IsNullOrEmpty(friendDelete.friend_list))
                    {
                        string[] tmpArr = friendDelete.friend_list.Split(',');
                        Raldavik.GAME_DATA.friend_count = tmpArr.Length;
                        Raldavik.GAME_DATA.friend_uid.Clear();

                        for (int i = 0; i < Raldavik.GAME_DATA.friend_count; i++)
                        {
                            Raldavik.GAME_DATA.friend_uid.Add(long.Parse(tmpArr[i]));
                        }
                    }
                    
                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                    {
                        if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }

                    }
                    else if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.CLUB )
                    {
                        if( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.PROFILE )
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                    }
                    else if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.RANK)
                    {
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }

                        //내 주변 친구에서 데이터 갱신
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR)
                        {
                            RankCellListMaster.instance.NearFriendAddRefresh();
                        }

                        //내 주변 친구에서 데이터 갱신
                        if (RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR_2)
                        {
                            RankCellListMaster.instance.NearFriendAddRefresh();
                        }

                        RankSubMenuTap.instance.ButtonColorClear();
                    }
                    else if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE )
                    {
                        if (MessageUIManager.instance.GetCurPageID() == MessageUIManager.PageID.PROFILE)
                        {
                            ProfileScript.instance.RefreshProfileInfo();
                        }
                        else if (MessageUIManager.instance.GetCurPageID() == MessageUIManager.PageID.FRIEND)
                        {
                            FriendListScript.instance.RefreshFriendList();
                        }
                    }                                        
                }
                else if (rcvData is StoC_PostboxList)
                {
                    StoC_PostboxList postboxList = (StoC_PostboxList)rcvData;
                    // The postbox list is rebuilt in full from the reply; PostboxListScript draws
                    // it only on the MESSAGE scene.
                    Raldavik.GAME_DATA.listPostboxList.Clear();

                    int postCount = postboxList.PostBoxListData.Length;
                    for (int i = 0; i < postCount; i++)
                    {
                        if (postboxList.PostBoxListData[i] != null)
                        {
                            Raldavik.POSTBOX_OBJECT newPost = new Raldavik.POSTBOX_OBJECT();
                            newPost = JsonReader.Deserialize<Raldavik.POSTBOX_OBJECT>(postboxList.PostBoxListData[i]);

                            Raldavik.GAME_DATA.listPostboxList.Add(newPost);
                        }
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE
                        && PostboxListScript.instance != null)
                    {
                        PostboxListScript.instance.SetPostboxList();
                    }
                }
                else if (rcvData is StoC_PostboxNewCheck)
                {
                    StoC_PostboxNewCheck newCheck = (StoC_PostboxNewCheck)rcvData;
                    // Only the value 1 counts as new mail; any other value hides the badge.
                    bool hasNewPost = newCheck.PostBoxNewCheck == 1;

                    if (SubMenuScript.instance != null)
                    {
                        NGUITools.SetActive(SubMenuScript.instance.objMessageNewPost, hasNewPost);
                    }
                }
                else if (rcvData is StoC_PostboxUse)
                {
                    StoC_PostboxUse postUse = (StoC_PostboxUse)rcvData;

                    // Using a post sets the diamond, point, note and song-voucher values straight
                    // from the reply, so the client never adds the reward itself.
                    Raldavik.GAME_DATA.diamond = postUse.diamond;
                    Raldavik.GAME_DATA.point = postUse.point;
                    Raldavik.GAME_DATA.notesymbols = postUse.notesymbols;
                    Raldavik.GAME_DATA.song_voucher_utc = postUse.song_voucher_utc;

                    // Display names indexed by the switch below. A post_type outside the listed
                    // cases leaves the name empty.
                    string[] itemName = { "钻石", "积分", "昵称变更券", "生日/血型变更券", "自我介绍变更券", "初级精灵抽取券", "中级精灵抽取券", "高级精灵抽取券", "7日自由券", "30日自由券", "音符", "PACKAGE"};

                    string useMsg = string.Empty;

                    switch (postUse.post_type)
                    {
                        case 11000: //다이아
                            useMsg = itemName[0];
                            break;
                        case 12000: //포인트
                            useMsg = itemName[1];
                            break;
                        case 21000: //닉네임
                            useMsg = itemName[2];
                            break;
                        case 22000: //생일/혈액형
                            useMsg = itemName[3];
                            break;
                        case 23000: //자기소개
                            useMsg = itemName[4];
                            break;
                        case 24000:
                            useMsg = itemName[5];
                            break;
                        case 24001:
                            useMsg = itemName[6];
                            break;
                        case 24002:
                            useMsg = itemName[7];
                            break;
                        case 25000: //7일 이용권
                            useMsg = itemName[8];
                            break;
                        case 25001: //30일 이용권
                            useMsg = itemName[9];
                            break;
                        case 31000: //음표
                            useMsg = itemName[10];
                            break;
                        case 41000: // PACKAGE
                            useMsg = itemName[11];
                            break;
                        default://이외
                            break;
                    }

                    string receiveMsg = string.Empty;

                    // A count above 1 appends a space, the count and a unit suffix after the name.
                    // The result is inserted into message 84 as its {0} placeholder.
                    if (postUse.post_cnt > 1)
                    {
                        receiveMsg = string.Format("{0} {1}个", useMsg, postUse.post_cnt);
                    }
                    else
                    {
                        receiveMsg = string.Format("{0}", useMsg);                        
                    }

                    string outMsg = string.Format(Raldavik.GAME_DATA.dicIngameMessage[84], receiveMsg);

                    PopupManager.instance.OpenPopup(outMsg);

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE)
                    {
                        if (PostboxListScript.instance != null)
                        {
                            // On the MESSAGE scene the used post is removed from the list widget.
                            // The error handler removes it the same way when a post cannot be
                            // used.
                            PostboxListScript.instance.DeleteTargetPostboxObject();
                        }
                    }

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    //보물 수령 : 보물타입, 보물개수, 송신자 순
                    SetLogPostReceive(postUse.post_type, postUse.post_cnt, post_sender);
                    post_sender = 0;
                }
                else if (rcvData is StoC_ChatNewCheck)
                {
                    StoC_ChatNewCheck newCheck = (StoC_ChatNewCheck)rcvData;
                    // Only the value 1 shows the new-chat badge; any other value hides it.
                    bool hasNewChat = newCheck.ChatBoxNewCheck == 1;

                    if (SubMenuScript.instance != null)
                    {
                        NGUITools.SetActive(SubMenuScript.instance.objMessageNewChat, hasNewChat);
                    }
                }
                else if (rcvData is StoC_ChatList)
                {
                    StoC_ChatList chatList = (StoC_ChatList)rcvData;
                    Raldavik.GAME_DATA.listChatList.Clear();
                    // Every chat room in the reply is marked new and stamped with the current
                    // client clock. Each is handed to ChatListScript when one exists, and its user
                    // uid is recorded in listNewChatUserList.
                    Raldavik.GAME_DATA.listNewChatUserList.Clear();
                    int chatCount = chatList.ChatBoxListData.Length;
                    for (int i = 0; i < chatCount; i++)
                    {
                        if (chatList.ChatBoxListData[i] != null)
                        {
                            Raldavik.CHAT_OBJECT newChat = new Raldavik.CHAT_OBJECT();
                            newChat = JsonReader.Deserialize<Raldavik.CHAT_OBJECT>(chatList.ChatBoxListData[i]);
                            newChat.isNew = true;
                            newChat.add_utc = UtilManager.instance.GetClientTimeUTC();

                            if (ChatListScript.instance != null)
                            {
                                ChatListScript.instance.AddChatList(newChat);
                            }

                            Raldavik.GAME_DATA.listNewChatUserList.Add(newChat.user_uid);
                        }
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE
                        && ChatListScript.instance != null)
                    {
                        ChatListScript.instance.SetChatList();
                    }
                }
                else if (rcvData is StoC_ChatContentsList)
                {
                    StoC_ChatContentsList chatContentsList = (StoC_ChatContentsList)rcvData;

                    //채팅 상대의 프로필 정보 추가 -> 채팅창에 쓰여짐.
                    Raldavik.USER_PROFILE tempProfile = new Raldavik.USER_PROFILE();
                    // The partner's profile comes first, so the chat window can label messages.
                    // Each stored message is added with sender_type 1, while the player's own sent
                    // messages are added through AddChatMyMessage.
                    if (chatContentsList.ChatBoxUserInfo.Length > 0 && !string.IsNullOrEmpty(chatContentsList.ChatBoxUserInfo[0]))
                    {
                        tempProfile = JsonReader.Deserialize<Raldavik.USER_PROFILE>(chatContentsList.ChatBoxUserInfo[0]);
                        if (ChatContentsListScript.instance != null)
                        {
                            ChatContentsListScript.instance.SetProfile(tempProfile);
                        }
                    }

                    int chatContentsCount = chatContentsList.ChatBoxContentsListData.Length;
                    for (int i = 0; i < chatContentsCount; i++)
                    {
                        if (chatContentsList.ChatBoxContentsListData[i] != null)
                        {
                            Raldavik.CHAT_CONTENTS_OBJECT newContents = new Raldavik.CHAT_CONTENTS_OBJECT();
                            newContents = JsonReader.Deserialize<Raldavik.CHAT_CONTENTS_OBJECT>(chatContentsList.ChatBoxContentsListData[i]);
                            Raldavik.CHATTING_OBJECT newChatMessage = new Raldavik.CHATTING_OBJECT();
                            newChatMessage.sender_type = 1;
                            newChatMessage.date_send_utc = newContents.date_send_utc;
                            newChatMessage.chatmessage = newContents.chatmessage;
                            
                            if (ChatContentsListScript.instance != null)
                            {
                                ChatContentsListScript.instance.AddChatMessage(newChatMessage);
                                
                                Debug.Log(string.Format("[NM] Add Chat : {0}, {1}, {2}", newChatMessage.sender_type, newChatMessage.chatmessage, newChatMessage.date_send_utc));
                            }
                        }
                    }

                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE
                        && ChatContentsListScript.instance != null)
                    {
                        ChatContentsListScript.instance.SetChatContentsList();
                    }
                }
                else if (rcvData is StoC_ChatSend)
                {
                    StoC_ChatSend chatSend = (StoC_ChatSend)rcvData;
                    long chat_id = chatSend.chat_id;

                    // A sent message is shown only while the MESSAGE scene's chatting page is
                    // open; chat_id is not used.
                    if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE)
                    {
                        if (MessageUIManager.instance.GetCurPageID() == MessageUIManager.PageID.CHATTING)
                        {
                            ChatContentsListScript.instance.AddChatMyMessage();
                        }
                    }
                }
                else if (rcvData is StoC_VoteList)
                {
                    StoC_VoteList singerVote = (StoC_VoteList)rcvData;
                    // VotePeriod is a number in the reply; any non-zero value counts as an open
                    // voting period. The list is cleared before the null check, so a null array
                    // empties it and shows message 44.
                    Raldavik.GAME_DATA.isVotePeriod = singerVote.VotePeriod != 0;

                    Raldavik.GAME_DATA.listVoteList.Clear();
                    if (singerVote.arrSingerVoteData != null)
                    {
                        int count = singerVote.arrSingerVoteData.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (singerVote.arrSingerVoteData[i] != null)
                            {
                                Raldavik.VOTE_OBJECT newObject = new Raldavik.VOTE_OBJECT();

                                newObject = JsonReader.Deserialize<Raldavik.VOTE_OBJECT>(singerVote.arrSingerVoteData[i]);
                                Raldavik.GAME_DATA.listVoteList.Add(newObject);
                            }
                        }

                        if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
                        {
                            if (PopupMenuScript.instance != null)
                            {
                                // Chosen by isVoteUpdate: after a vote, redraw the open vote
                                // screen; otherwise open the singer-vote menu. Both happen only on
                                // MAIN with PopupMenuScript present.
                                if (isVoteUpdate)
                                {
                                    SingerVoteScript.instance.SetVoteSingerInfo();
                                }
                                else
                                {
                                    PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.SINGER_VOTE);
                                }                                
                            }
                        }
                    }
                    else
                    {
                        //아직 투표는 준비 중입니다.
                        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[44]);
                    }
                }
                else if (rcvData is StoC_VoteSingerList)
                {
                    StoC_VoteSingerList singerVote = (StoC_VoteSingerList)rcvData;
                    Raldavik.GAME_DATA.isVotePeriod = singerVote.VotePeriod != 0;

                    // Singers are keyed by singer_idx, and Add throws on a duplicate. When at
                    // least one singer arrives, isVoteUpdate is cleared and the vote list
                    // requested, so the chain singer list → vote list → open menu follows.
                    Raldavik.GAME_DATA.dicVoteSingerList.Clear();

                    int count = singerVote.singerInfoData.Length;
                    for (int i = 0; i < count; i++)
                    {
                        if (singerVote.singerInfoData[i] != null)
                        {
                            Raldavik.VOTE_SINGER_INFO newObject = new Raldavik.VOTE_SINGER_INFO();

                            newObject = JsonReader.Deserialize<Raldavik.VOTE_SINGER_INFO>(singerVote.singerInfoData[i]);
                            Raldavik.GAME_DATA.dicVoteSingerList.Add(newObject.singer_idx, newObject);
                        }
                    }

                    if (count > 0)
                    {
                        isVoteUpdate = false;
                        GetVoteList();
                    }
                }
                else if (rcvData is StoC_VoteAlreadyCheck)
                {
                    //투표 이미 하였는지 점검

                    StoC_VoteAlreadyCheck alreadyCheckInfo = (StoC_VoteAlreadyCheck)rcvData;
                    Raldavik.GAME_DATA.vote_count = alreadyCheckInfo.getVoteChkCnt;
                    Raldavik.GAME_DATA.isVotePeriod = alreadyCheckInfo.VotePeriod != 0;
                    // vote_count 0 goes straight to inserting a vote; a positive count goes
                    // through ClickVote instead. Both require SingerVoteScript to be open, or
                    // nothing happens.
                    if (Raldavik.GAME_DATA.vote_count == 0)
                    {
                        //토큰0개시 무료 2번 투표
                        if (SingerVoteScript.instance != null)
                        {
                            SingerVoteScript.instance.SendVoteInsert();
                        }
                    }
                    else
                    {
                        //유료 투표(토큰 1개 소모) 처리.
                        if (SingerVoteScript.instance != null)
                        {
                            SingerVoteScript.instance.ClickVote();
                        }
                    }
                }
                else if (rcvData is StoC_VoteInsert)
                {
                    StoC_VoteInsert voteInsert = (StoC_VoteInsert)rcvData;
                    Raldavik.GAME_DATA.vote_count = voteInsert.getVoteChkCnt;
                    // Diamonds are refreshed only when the reply's vote count is positive;
                    // otherwise the old balance stays. isVoteUpdate is then set, so the vote list
                    // requested next redraws the open screen instead of reopening the menu.
                    if (Raldavik.GAME_DATA.vote_count > 0)
                    {
                        //유료이면 다이아 갱신(토큰감소 대신)
                        Raldavik.GAME_DATA.diamond = voteInsert.diamond;
                    }
                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[42]);

                    isVoteUpdate = true;

                    GetVoteList();
                }
                else if (rcvData is StoC_GameExp50ProItemBuy)
                {
                    //게임칭 경험치 50% 팝업 결과콜

                    StoC_GameExp50ProItemBuy resultData = (StoC_GameExp50ProItemBuy)rcvData;
                    // The exp-boost reply replaces PLAY_DATA.get_exp, the exp gain shown on the
                    // result screen, and sets the total exp and diamonds before the result
                    // screen's confirm callback runs.
                    Raldavik.PLAY_DATA.get_exp = resultData.get_exp;
                    Raldavik.GAME_DATA.SetExp(resultData.result_exp);
                    Raldavik.GAME_DATA.diamond = resultData.diamond;

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    ResultScript.instance.ExpUpConfirmCallback();
                }
                else if (rcvData is StoC_DailyRewardList)
                {
                    StoC_DailyRewardList rewardList = (StoC_DailyRewardList)rcvData;

                    // ItemData and UserData are read at index 0 after only a null check, so an
                    // empty array would throw IndexOutOfRangeException. Notes are overwritten only
                    // when the reply's value is above 0, so a 0 keeps the old count.
                    Raldavik.GAME_DATA.weekno = rewardList.weekno;

                    if (rewardList.ItemData != null && !string.IsNullOrEmpty(rewardList.ItemData[0]) )
                    {
                        Raldavik.GAME_DATA.daily_reward_item = JsonReader.Deserialize<Raldavik.DAILY_REWARD_ITEM>(rewardList.ItemData[0]);
                    }

                    if (rewardList.UserData != null && !string.IsNullOrEmpty(rewardList.UserData[0]))
                    {
                        Raldavik.GAME_DATA.daily_reward_check = JsonReader.Deserialize<Raldavik.DAILY_REWARD_CHECK>(rewardList.UserData[0]);
                    }

                    Raldavik.GAME_DATA.point = rewardList.point;
                    Raldavik.GAME_DATA.diamond = rewardList.diamond;
                    Raldavik.GAME_DATA.medal = rewardList.medal;
                    Raldavik.GAME_DATA.heart = rewardList.heart;
                    Raldavik.GAME_DATA.dailyHeart = rewardList.dailyheart;
                    if (rewardList.notesymbols > 0)
                    {
                        Raldavik.GAME_DATA.notesymbols = rewardList.notesymbols;
                    }                                        

                    if (PopupMenuScript.instance != null)
                    {
                        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.DAILY_REWARD);
                    }
                }
                else if (rcvData is StoC_DailyRewardBuy)
                {
                    StoC_DailyRewardBuy rewardBuy = (StoC_DailyRewardBuy)rcvData;

                    // A reward claim updates the check data and balances in the same way as the
                    // list reply, then calls DailyRewardMaster back instead of opening the menu.
                    if (rewardBuy.UserData != null && !string.IsNullOrEmpty(rewardBuy.UserData[0]))
                    {
                        Raldavik.GAME_DATA.daily_reward_check = JsonReader.Deserialize<Raldavik.DAILY_REWARD_CHECK>(rewardBuy.UserData[0]);
                    }

                    Raldavik.GAME_DATA.point = rewardBuy.point;
                    Raldavik.GAME_DATA.diamond = rewardBuy.diamond;
                    Raldavik.GAME_DATA.medal = rewardBuy.medal;
                    Raldavik.GAME_DATA.heart = rewardBuy.heart;
                    Raldavik.GAME_DATA.dailyHeart = rewardBuy.dailyheart;
                    if (rewardBuy.notesymbols > 0)
                    {
                        Raldavik.GAME_DATA.notesymbols = rewardBuy.notesymbols;
                    }

                    if (StatusBarScript.instance != null)
                    {
                        StatusBarScript.instance.UpdateStatusInfo();
                    }

                    DailyRewardMaster.instance.CallBack();
                }
                else if (rcvData is StoC_CouponInsert)
                {
                    //성공하였습니다
                    StoC_CouponInsert couponInsert = (StoC_CouponInsert)rcvData;
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[106]);
                }
                else if (rcvData is StoC_SdkChannelInfo)
                {
                    // Last step of the SDK login path chosen after POST_AUTH_INFO: the channel
                    // reply carries nothing used here and simply triggers the real login.
                    Debug.Log("StoC_SdkChannelInfo 콜백 도착");
                    GetAuthLogin();
                }
                break;
        }
    }

    /// <summary>
    /// Error replies are handled in two stages. A refused club introduction is sent back to its
    /// editor first. Then errCode 1000, or any error whose emsg flag is true, shows a message whose
    /// callback is OnQuit. All other errors are routed by command. The common fallback shows
    /// "&lt;message&gt; [code]" when the code is known and message 1001 with the code otherwise; an
    /// unknown 9999 shows "&lt;message 1001&gt; [9999]".
    /// </summary>
    public void OnServerReqError(string cmd, int errCode, bool emsg)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendFormat("server error : cmd={0}, errCode={1}, emsg={2}", cmd, errCode, emsg);

        // A refused club introduction goes back into its input, and its OK button sends again.
        if (cmd == RaldavikProtocol.POST_CLUB_INTRODUCTION_EDIT)
        {
            GameObject.Find("PopupMenu").GetComponentInChildren<ClubIntroEdit>().ServerIntroEditFail();
        }

        switch (errCode)
        {
            // Code 1000 always uses message 1000 and quits through OnQuit when confirmed, whatever
            // command failed.
            case 1000:
                string jsonError = string.Format("{0} [{1}]", dicNetworkMessage[1000], errCode);
                PopupManager.instance.OpenPopup(jsonError, PopupManager.PopupType.OK, OnQuit);
                break;
            default:
                if (emsg == true)
                {
                    string genericError = string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode);
                    PopupManager.instance.OpenPopup(genericError, PopupManager.PopupType.OK, OnQuit);
                }
                else
                { 
                    switch (cmd)
                    {
                        case RaldavikProtocol.POST_AUTH_LOGIN:
                            // 2313 sends the player to the new-profile page: directly when already
                            // on LOGIN, or by loading LOGIN with that page. 3007 shows its message
                            // and re-initialises the encryption key. 3003 shows nothing. 3004
                            // repeats the login request.
                            if (errCode == 2313)
                            {
                                if (SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.LOGIN)
                                {
                                    SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.LOGIN, (int)LoginManager.PageID.NEWPROFILE);
                                }
                                else
                                {
                                    LoginManager.instance.LoadPage(LoginManager.PageID.NEWPROFILE);
                                }

                            }
                            else if (errCode == 3007)
                            {
                                PopupManager.instance.OpenPopup(string.Format("{0}", dicNetworkMessage[errCode]));
                                RaldavikServer.instance.InitEncKey();
                            }
                            else if (errCode == 3003)
                            {
                            }
                            else if (errCode == 3004)
                            {
                                GetAuthLogin();
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_PROFILE_NICKNAME_CHECK:
                            // Codes handled here are read with the indexer, so 2319 and 2321 must
                            // be in the message table. A duplicate nickname also clears
                            // LoginManager.isNicknameOK on the login scene. Other codes show text
                            // only when the table has them.
                            if (errCode == 2319) // 2319  -  중복된 닉네임 입니다.
                            {
                                if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.LOGIN)
                                {
                                    LoginManager.instance.isNicknameOK = false;
                                }

                                PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
                            }
                            else if (errCode == 2321) //금지어 금지어 입니다. 2321 
                            { 
                                PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
                            }
                            else 
                            { 
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_CLUB_NAME_CHECK:
                            // 2504 and 2500 must be in the message table because they are read
                            // with the indexer; other club-name errors show text only if the table
                            // contains the code.
                            if (errCode == 2504)
                            {
                                PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
                            }
                            else if (errCode == 2500)
                            {
                                PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_GAME_START:
                            if (errCode == 4001)
                            {
                                //시간 혹은 노트가 초과되었습니다.
                            }
                            // Game start and result failures are handed to CsLoadingMusicData with
                            // stage 1 or 2 and the code, whatever the code is. The 4001/4002
                            // checks change nothing.
                            CsLoadingMusicData musicload = GameObject.Find("Main Camera").GetComponent<CsLoadingMusicData>();
                            musicload.ServerError(1, errCode);

                            break;
                        case RaldavikProtocol.POST_GAME_RESULT:
                            if (errCode == 4002)
                            {
                                //시간 혹은 노트가 초과되었습니다.
                            }

                            CsLoadingMusicData loadingMusicData = GameObject.Find("Main Camera").GetComponent<CsLoadingMusicData>();
                            loadingMusicData.ServerError(2, errCode);
                            break;
                        case RaldavikProtocol.POST_POSTBOX_USE:
                            if (dicNetworkMessage.ContainsKey(errCode))
                            {
                                PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                            }
                            else
                            {
                                PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                            }
                            //이용할 수 없는 보물은 자동삭제 처리
                            if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MESSAGE && PostboxListScript.instance != null)
                            {
                                PostboxListScript.instance.DeleteTargetPostboxObject();
                            }
                            break;
                        case RaldavikProtocol.POST_STORE_CARD_BUY:
                            // 4109 uses in-game message 87 instead of the network table; other
                            // card purchase errors use the common fallback.
                            if (errCode == 4109)
                            {
                                //카드 발급이 불가능한 이용권입니다.
                                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[87]);
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_SDK_CHANNEL_INFO:
                            // 9200 drops the encryption key and reloads the LOGIN scene without a
                            // popup; other SDK channel errors use the common fallback.
                            if (errCode == 9200)
                            {
                                //로그인 비정상
                                RaldavikServer.instance.InitEncKey();
                                SceneManager.instance.LoadScene(SceneManager.SceneID.LOGIN);
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_FRIEND_ADD:
                            // 7001, 8402, 8404 and 9100 are shown without the code suffix and must
                            // exist in the message table, since they are read with the indexer.
                            if (errCode == 7001)
                            {
                                //최대 친구수이므로 삭제 후 추가해야 하다니까
                                PopupManager.instance.OpenPopup(string.Format("{0}", dicNetworkMessage[errCode]));
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_COUPON_INSERT:
                            //error code
                            //8402  -  쿠폰이 만료 되었습니다
                		    //8404  -  이미 사용했던 쿠폰입니다
                            if (errCode == 8402 || errCode == 8404)
                            {
                                PopupManager.instance.OpenPopup(string.Format("{0}", dicNetworkMessage[errCode]));
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        case RaldavikProtocol.POST_VOTE_INSERT:
                            if (errCode == 9100)
                            {
                                PopupManager.instance.OpenPopup(string.Format("{0}", dicNetworkMessage[errCode]));
                            }
                            else
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                            }
                            break;
                        // Any command not listed above uses the common fallback: the known message
                        // with its code, or message 1001 with the code.
                        default:
                            {
                                if (dicNetworkMessage.ContainsKey(errCode))
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
                                }
                                else
                                {
                                    PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
                                }
                                break;
                            }
                    }
                }
                break;
        }                        
    }

    /// <summary>
    /// Popup callback. Result 0 drops the encryption key, clears the lobby, recommendation and all
    /// seven shop cooldowns, then returns to the title, reusing the loaded title scene when already
    /// there. Any other result does nothing.
    /// </summary>
    void OnGotoTitle(int res)
    {
        if (res == 0)
        {
            RaldavikServer.instance.InitEncKey();
            ResetLobbyInfoCallTime();
            ResetRecommendedCallTime();
            for (int i = 0; i < 7; i++)
            {
                ResetShopListCallTime(i);
            }

            if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.TITLE)
            {
                TitleManager.instance.BackToTheTitle();
            }
            else
            {
                SceneManager.instance.LoadScene(SceneManager.SceneID.TITLE);                
            }
        }
    }

    /// <summary>
    /// Popup callback used by the fatal errors, withdrawal and server check status 2; only result 0
    /// quits the application.
    /// </summary>
    void OnQuit(int res)
    {
        if (res == 0)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Popup callback: result 0 cancels a pending withdrawal, any other result quits.
    /// </summary>
    void OnRejoin(int res)
    {
        if (res == 0)
        {
            GetAuthWithdrawalCancel();
        }
        else
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Called by name through Invoke after the 5 second delay. It counts the retry before
    /// re-checking the item code stored in IAP_DATA.order_itemcode, which the pending reply set.
    /// </summary>
    void RetryOrderCheck()
    {
        ordering_count++;
        GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
    }


    //클라이언트 콜백 시간 설정
    public bool IsRecommendCallOK()
    {
        // True once the client clock has reached the stored time. A stamp of 0 always passes, so a
        // fresh session or a reset allows an immediate call.
        return (nextRecommendCallTime <= UtilManager.instance.GetClientTimeUTC());
    }
    public void NextRecommendCallTime()
    {
        // Called from the recommendation reply, so the 10 minute cooldown counts from when data
        // arrived.
        nextRecommendCallTime = UtilManager.instance.GetClientTimeUTC() + interval10min;
    }
    public void ResetRecommendedCallTime()
    {
        nextRecommendCallTime = 0;
    }

    public bool IsLobbyInfoCallOK()
    {
        return (nextLobbyInfoCallTime <= UtilManager.instance.GetClientTimeUTC());
    }
    public void NextLobbyInfoCallTime()
    {
        nextLobbyInfoCallTime = UtilManager.instance.GetClientTimeUTC() + interval10min;
    }
    public void ResetLobbyInfoCallTime()
    {
        nextLobbyInfoCallTime = 0;
    }

    public bool IsShopListCallOK(int category)
    {
        // The category must be 0..6; the Debug.Log prints the array length next to it for
        // comparison.
        Debug.Log(string.Format("listcount={0}, category={1}", nextShopListCallTime.Length , category));
        return (nextShopListCallTime[category] <= UtilManager.instance.GetClientTimeUTC());
    }
    public void NextShopListCallTime(int category)
    {
        // Called by GetStoreItemList when the request is sent, not when the reply arrives, so a
        // failed request still blocks that category for interval5min.
        nextShopListCallTime[category] = UtilManager.instance.GetClientTimeUTC() + interval5min;
    }
    public void ResetShopListCallTime(int category)
    {
        nextShopListCallTime[category] = 0;
    }

    /// <summary>
    /// Compares a stored refresh_time, such as USER_PROFILE_DETAIL.refresh_time set by the profile
    /// reply, with the client clock.
    /// </summary>
    public bool IsUserDetailRefreshOK(long time)
    {
        return (time <= UtilManager.instance.GetClientTimeUTC());
    }
    public long GetNextUserDetailRefreshTime()
    {
        return (UtilManager.instance.GetClientTimeUTC() + interval5min);
    }

    public void NextRankingCallTime( int rankId )
    {
        // rankId must be 0..9. Nothing in the shown handlers sets this, so it is up to callers to
        // call NextRankingCallTime after requesting a ranking.
        nextRankingCallTime[ rankId ] = UtilManager.instance.GetClientTimeUTC() + interval5min;
    }

    public bool IsRankingCallOK( int rankId )
    {
        return (nextRankingCallTime[ rankId ] <= UtilManager.instance.GetClientTimeUTC());
    }

    // =============================================================
    // 서버 요청 함수 wrapper
    // =============================================================
    public void GetAuthInfo()
    {
        // The Get* wrappers return nothing. Each reply arrives later through OnServerReqComplete
        // or OnServerReqError and is matched by command or payload type, not by caller.
        RaldavikServer.instance.RequestAuthinfo();
    }

    public void GetGuestAccount()
    {
        RaldavikServer.instance.RequestGetGuestAccount();
    }

    public void GetAuthLogin()
    {
        // false marks an ordinary login; GetConvertAuthLogin passes true and arms convert_account
        // first.
        RaldavikServer.instance.RequestAuthlogin(false);
    }

    public void GetConvertAuthLogin()
    {
        // convert_account must be set before the request, because the login reply reads it to
        // decide whether to continue the conversion.
        convert_account = 1;
        RaldavikServer.instance.RequestAuthlogin(true);
    }

    public void GetNicknameCheck(string nickname)
    {
        RaldavikServer.instance.RequestGetNicknameCheck(nickname);
    }

    public void GetProfileCreate()
    {
        RaldavikServer.instance.RequestProfileCreate();
    }

    public void GetProfilePhotoEdit(string name, int slot)
    {
        RaldavikServer.instance.RequestProfilePhotoEdit(name, slot);
    }
    
    public void GetLobbyInfo()
    {
        // A throttled call is silently dropped, so callers cannot tell whether lobby data will
        // arrive.
        if (IsLobbyInfoCallOK())
        {
            RaldavikServer.instance.RequestLobbyInfo();
        }
    }
    
    public void GetRecommendedUsers()
    {
        if (IsRecommendCallOK())
        {
            // Recommendations need a location: the request is skipped when both latitude and
            // longitude are exactly 0, even if the cooldown allows it.
            if (Raldavik.GAME_DATA.latitude != 0 || Raldavik.GAME_DATA.longitude != 0)
            {
                RaldavikServer.instance.RequestRecommendedUsers();
            }
        }
    }

    public void GetMusicTop1( int index )
    {
        RaldavikServer.instance.RequestMusicTop1( index );
    }

    public void GetMusicTopRanker(int index)
    {
        RaldavikServer.instance.RequestMusicTopRanker(index);
    }
    
    public void GetProfileInfo(long player_uid)
    {
        // Only uids above 1000 are requested; smaller values are ignored without a message.
        if (player_uid > 1000)
        {
            RaldavikServer.instance.RequestProfileInfo(player_uid);
        }
    }
    
    public void GetProfileNicknameEdit(string nick)
    {
        RaldavikServer.instance.RequestProfileNicknameEdit(nick);
    }

    public void GetProfileBirthEdit(int birth, string blood, int constellation)
    {
        RaldavikServer.instance.RequestProfileBirthEdit(birth, blood, constellation);
    }

    public void GetProfileIntroductionEdit(string intro)
    {
        RaldavikServer.instance.RequestProfileIntroductionEdit(intro);
    }
    
    public void GetProfilePhotoSlotBuy()
    {
        RaldavikServer.instance.RequestProfilePhotoSlotBuy();
    }

    public void GetProfileHeartSend(long player_uid, int count)
    {
        // Below level 3 the request is not sent and message 59 is shown. Otherwise the count and
        // receiver are stashed for the reply's log before sending.
        if (Raldavik.GAME_DATA.level < 3)
        {
            //하드LV3이상에서만 보낼 수 있습니다
            PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[59]);
        }
        else
        {
            heart_count = count;
            heart_receiver = player_uid.ToString();
            RaldavikServer.instance.RequestProfileHeartSend(player_uid);
        }
    }
    
    public void GetAuthWithdrawal()
    {
        RaldavikServer.instance.RequestAuthWithdrawal();
    }

    public void GetAuthWithdrawalCancel()
    {
        RaldavikServer.instance.RequestAuthWithdrawalCancel();
    }

    public void GetAuthConvertGuest()
    {
        RaldavikServer.instance.RequestAuthConvertGuest();
    }
    
    public void GetStoreItemList(int client_category, bool forced)
    {
        // The server's categories start at 1. Client category 0 is sent as item_cate 1, and the
        // reply maps it back to slot 0. forced bypasses the cooldown but still restarts it.
        var item_cate = client_category + 1;

        if (IsShopListCallOK(client_category) || forced)
        {
            Debug.Log(string.Format("Shop call ok : forced={0}", forced));
            RaldavikServer.instance.RequestStoreItemList(item_cate);
            NextShopListCallTime(client_category);
        }
        else 
        {
            Debug.Log("Shop call no!");
        }
    }

    public void GetInventoryList(int category)
    {
        RaldavikServer.instance.RequestInventoryList(category);        
    }

    public void GetCardList()
    {
        RaldavikServer.instance.RequestCardList();        
    }

    public void GetCardDelete(long card_idx)
    {
        RaldavikServer.instance.RequestCardDelete(card_idx);                
    }
    public void GetCardMain(long card_idx)
    {
        RaldavikServer.instance.RequestCardMain(card_idx);
    }

    public void GetStoreNoteBuy(int itemcode)
    {
        RaldavikServer.instance.RequestStoreNotesymbolsBuy(itemcode);        
    }

    public void GetStorePointBuy(int itemcode)
    {
        RaldavikServer.instance.RequestStorePointBuy(itemcode);
    }

    public void GetStoreCardBuy(int itemcode)
    {
        RaldavikServer.instance.RequestStoreCardBuy(itemcode);
    }

    public void GetStoreVoucherBuy(int itemcode)
    {
        RaldavikServer.instance.RequestStoreVoucherBuy(itemcode);
    }

    public void GetStoreDiamondBuy(int itemcode)
    {
        RaldavikServer.instance.RequestStoreDiamondBuy(itemcode);
    }

    public void GetStoreDiamondBuyFail(int itemcode)
    {
        RaldavikServer.instance.RequestStoreDiamondBuyFail( itemcode );
    }

    public void GetStoreDiamondBuyCheck(int itemcode)
    {
        RaldavikServer.instance.RequestStoreDiamondBuyCheck( itemcode );
    }

    public void GetStoreDiamondBuyCheckFail(int itemcode)
    {
        RaldavikServer.instance.RequestStoreDiamondBuyCheckFail( itemcode );
    }
    
    public void GetChannelInfo360(string authcode)
    {
        RaldavikServer.instance.RequestChannelInfo360( authcode );
    }

    public void GetSdkChannelInfo(string _appid, string _channelid, string _userid, string _token)
    {
        RaldavikServer.instance.RequestSdkChannelInfo( _appid, _channelid, _userid, _token );
    }

    public void GetGameStart()
    {
        RaldavikServer.instance.RequestGameStart();
    }

    public void GetGameResult()
    {
        RaldavikServer.instance.RequestGameResult();
    }

    public void GetMyPlayRank()
    {
        RaldavikServer.instance.RequestMyPlayRank();
    }

    public void GetBuySongList()
    {
        RaldavikServer.instance.RequestBuySongList();
    }

    public void GetSongBuy(int song_id)
    {
        // The song id is stashed before sending, because the StoC_SongBuy reply needs it for the
        // purchase log.
        buying_song_id = song_id;
        RaldavikServer.instance.RequestSongBuy(song_id);
    }

    public void GetClubNameCheck( string name )
    {
        RaldavikServer.instance.RequestGetClubNameCheck( name );
    }

    public void GetClubCreate( string name, string photo, string intro )
    {
        RaldavikServer.instance.RequestGetClubCreate( name, photo, intro );
    }

    public void GetClubInfo()
    {
        RaldavikServer.instance.RequestGetClubInfo();
    }

    public void GetClubHome(long club_id)
    {
        // Club ids of 0 or less mean no club, so no request is sent.
        if (club_id > 0)
        {
            RaldavikServer.instance.RequestGetClubHome(club_id);
        }
    }

    public void GetClubGmClubList()
    {
        RaldavikServer.instance.RequestGetClubGmClubList();
    }

    public void GetClubList( int page )
    {
        RaldavikServer.instance.RequestGetClubList( page );
    }

    public void GetClubJoin( long club_id )
    {
        RaldavikServer.instance.RequestGetClubJoin( club_id );
    }

    public void GetClubWithdrawal()
    {
        RaldavikServer.instance.RequestGetClubWithdrawal();
    }

    public void GetClubRejoinItemBuy()
    {
        RaldavikServer.instance.RequestGetClubRejoinItemBuy();
    }

    public void GetClubJoinCancel()
    {
        RaldavikServer.instance.RequestGetClubJoinCancel();
    }

    public void GetClubWaitingList( int page )
    {
        RaldavikServer.instance.RequestGetClubWaitingList( page );
    }

    public void GetClubMemberList( int page )
    {
        RaldavikServer.instance.RequestGetClubMemberList( page );
    }

    public void GetClubMemberApprove( long target_uid )
    {
        RaldavikServer.instance.RequestGetClubMemberApprove( target_uid );
    }

    public void GetClubMemberDelete( long target_uid )
    {
        RaldavikServer.instance.RequestGetClubMemberDelete( target_uid );
    }

    public void GetClubMedalSend( int medal )
    {
        RaldavikServer.instance.RequestGetClubMedalSend( medal );
    }
    
    public void GetClubJoinTypeEdit( int type )
    {
        RaldavikServer.instance.RequestGetClubJoinTypeEdit( type );
    }

    public void GetClubPhotoEdit( string photo )
    {
        RaldavikServer.instance.RequestGetClubPhotoEdit( photo );
    }

    public void GetClubIntroEdit( string intro )
    {
        RaldavikServer.instance.RequestGetClubIntroEdit( intro );
    }

    public void GetClubSearch( string name )
    {
        RaldavikServer.instance.RequestGetClubSearch( name );
    }

    public void GetClubMemberSearch(string nickname)
    {
        RaldavikServer.instance.RequestGetClubMemberSearch(nickname);
    }

    public void GetClubGmClubMemberList(int page)
    {
        RaldavikServer.instance.RequestGetClubGmClubMemberList(page);
    }

    public void GetFriendRanking()
    {
        RaldavikServer.instance.RequestGetFriendRanking();
    }
    public void GetClubRanking()
    {
        RaldavikServer.instance.RequestGetClubRanking();
    }
    public void GetGmClubRanking()
    {
        RaldavikServer.instance.RequestGetGmClubRanking();
    }
    public void GetAllPopularityRanking()
    {
        RaldavikServer.instance.RequestGetAllPopularityRanking();
    }
    public void GetAllGameScoreRanking()
    {
        RaldavikServer.instance.RequestGetAllGameScoreRanking();
    }
    public void GetInClubPopularityRanking()
    {
        RaldavikServer.instance.RequestGetInClubPopularityRanking();
    }
    public void GetInClubMedalRanking()
    {
        RaldavikServer.instance.RequestGetInClubMedalRanking();
    }
    public void GetInClubGameRanking()
    {
        RaldavikServer.instance.RequestGetInClubGameRanking();
    }
    public void GetCashRanking()
    {
        RaldavikServer.instance.RequestGetCashRanking();
    }
    public void GetFriendNearbyOtherGender()
    {
        RaldavikServer.instance.RequestGetFriendNearbyOtherGender();
    }
    public void GetFriendNearbyEqualGender()
    {
        RaldavikServer.instance.RequestGetFriendNearbyEqualGender();
    }
    public void GetFriendList()
    {
        RaldavikServer.instance.RequestGetFriendList();
    }
    public void GetFriendSlotBuy( int count )
    {
        RaldavikServer.instance.RequestGetFriendSlotBuy( count );
    }
    public void GetFriendAdd( long user_uid )
    {
        // Free slots are the slot count minus the known friend uids. With 20 slots and 20 friends
        // this is 0, so the request is not sent and message 58 is shown.
        int emptySlot = Raldavik.GAME_DATA.friends_slot_count - Raldavik.GAME_DATA.friend_uid.Count;
        
        Debug.Log(string.Format("Add Friend : Slot={0} Friend={1}", Raldavik.GAME_DATA.friends_slot_count, Raldavik.GAME_DATA.friend_uid.Count));
        if (emptySlot > 0)
        {
            RaldavikServer.instance.RequestGetFriendAdd(user_uid);
        }
        else
        {
            // 등록할 수 있는 최대 친구 수를 넘어서서 등록할 수 없습니다.
            PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[58]);
        }
    }
    public void GetFriendDelete( long user_uid )
    {
        RaldavikServer.instance.RequestGetFriendDelete( user_uid );
    }
    public void GetPostboxList()
    {
        RaldavikServer.instance.RequestGetPostboxList();
    }
    public void GetPostboxNewCheck()
    {
        RaldavikServer.instance.RequestGetPostboxNewCheck();
    }
    public void GetPostboxUse( long post_id, long sender )
    {
        // The sender is stashed for the StoC_PostboxUse reply, which logs it. Only one pending use
        // is tracked, so a second call before the reply overwrites it.
        post_sender = sender;
        RaldavikServer.instance.RequestGetPostboxUse( post_id );
    }
    public void GetChatNewCheck()
    {
        RaldavikServer.instance.RequestGetChatNewCheck();
    }
    public void GetChatList()
    {
        RaldavikServer.instance.RequestGetChatList();
    }
    public void GetChatContentsList(long sender_uid)
    {
        RaldavikServer.instance.RequestGetChatContentsList( sender_uid );
    }
    public void GetChatSend(long receiver_uid, string message)
    {
        RaldavikServer.instance.RequestGetChatSend(receiver_uid, message);
    }
    public void GetChatBoxDelete( long user_id )
    {
        RaldavikServer.instance.RequestGetChatBoxDelete( user_id );
    }
    public void GetVoteList()
    {
        RaldavikServer.instance.RequestGetVoteList();
    }
    public void GetVoteAlreadyCheck()
    {
        RaldavikServer.instance.RequestGetVoteAlreadyCheck();
    }
    public void GetVoteInsert(int singer_id)
    {
        RaldavikServer.instance.RequestGetVoteInsert(singer_id);
    }
    public void GetVoteSingerList()
    {
        RaldavikServer.instance.RequestGetVoteSingerList();
    }
    public void GetPopupNotice()
    {
        RaldavikServer.instance.RequestGetPopupNotice();
    }
    public void GetPopupEvent()
    {
        RaldavikServer.instance.RequestGetPopupEvent();
    }
    public void GetExp50ProItemBuy(int song_idx)
    {
        RaldavikServer.instance.RequestGetGameExp50ProItemBuy(song_idx);
    }
    public void GetDailyRewardList()
    {
        RaldavikServer.instance.RequestGetDailyRewardList();
    }
    public void GetDailyRewardBuy(int day_no)
    {
        RaldavikServer.instance.RequestGetDailyRewardBuy(day_no);
    }
    public void GetCouponInsert(string coupon_code)
    {
        RaldavikServer.instance.RequestGetCouponInsert(coupon_code);
    }
    


    /// <summary>
    /// The SetLog* wrappers send log requests to RaldavikServer. Several are sent from the reply
    /// handlers above: join after profile creation, login after every login reply, play start and
    /// end, purchases, hearts and postbox receipts.
    /// </summary>
    public void SetLogGameJoin()
    {
        RaldavikServer.instance.RequestLogGameJoin();
    }
    public void SetLogGameLogin()
    {
        RaldavikServer.instance.RequestLogGameLogin();
    }
    public void SetLogGameLogout()
    {
        RaldavikServer.instance.RequestLogGameLogout();
    }
    public void SetLogGameWithdrawal()
    {
        RaldavikServer.instance.RequestLogGameJoin();
    }
    public void SetLogGameWithdrawalCancel()
    {
        RaldavikServer.instance.RequestLogGameJoin();
    }
    public void SetLogGamePlayStart()
    {
        RaldavikServer.instance.RequestLogGamePlayStart();
    }
    public void SetLogGamePlayEnd()
    {
        RaldavikServer.instance.RequestLogGamePlayEnd();
    }
    public void SetLogIAP(int itemcode)
    {
        RaldavikServer.instance.RequestLogIAP(itemcode);
    }
    public void SetLogItemPointBuy(int itemcode)
    {
        RaldavikServer.instance.RequestLogItemPointBuy(itemcode);
    }
    public void SetLogItemNotesymolsBuy(int itemcode)
    {
        RaldavikServer.instance.RequestLogItemNotesymbolsBuy(itemcode);
    }
    public void SetLogItemEtcBuy(int itemcode)
    {
        RaldavikServer.instance.RequestLogItemEtcBuy(itemcode);
    }
    /// <summary>
    /// beforeDiamond is the balance captured before the card purchase reply overwrote
    /// GAME_DATA.diamond.
    /// </summary>
    public void SetLogCharacterBuy(int itemcode, Raldavik.SPIRIT_CARD card, int beforeDiamond)
    {
        RaldavikServer.instance.RequestLogCharacterBuy(itemcode, card, beforeDiamond);
    }
    public void SetLogSongBuy(int songid)
    {
        RaldavikServer.instance.RequestLogSongBuy(songid);
    }
    public void SetLogGameItemBuy()
    {
        RaldavikServer.instance.RequestLogGameItemBuy();
    }
    public void SetLogPhotoSlotBuy(int slot)
    {
        RaldavikServer.instance.RequestLogPhotoSlotBuy(slot);
    }
    public void SetLogFriendSlotBuy(int slot)
    {
        RaldavikServer.instance.RequestLogFriendSlotBuy(slot);
    }
    /// <summary>
    /// The receiver is passed as the decimal string of the uid, as stashed by GetProfileHeartSend.
    /// </summary>
    public void SetLogHeartSend(int count, string receiver)
    {
        RaldavikServer.instance.RequestLogHeartSend(count, receiver);
    }
    /// <summary>
    /// type is the post_type, cnt is the post count from the reply, and sender is the id stashed by
    /// GetPostboxUse.
    /// </summary>
    public void SetLogPostReceive(int type, int cnt, long sender)
    {
        RaldavikServer.instance.RequestLogPostReceive(type, cnt, sender);
    }
    


}
