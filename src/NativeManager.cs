/*
 * Bridges the game to native login, sharing, payment and device features, and handles the string
 * callbacks that come back from the native side. One instance persists across scenes as a
 * singleton. Outgoing requests pass a numeric code and a string to the Android activity fetched in
 * Start, while social login and sharing go through the Social wrapper with completion delegates.
 * Incoming login results update Raldavik.ACCOUNT_DATA, save it through UtilManager, then ask
 * NetworkManager for auth info. Purchase callbacks rely on Raldavik.IAP_DATA having been filled
 * before the purchase started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using JsonFx.Json;


public class NativeManager : MonoBehaviour
{
    private bool isCanBuy = false;
	private AndroidJavaObject AndroidActivity;

	// ======================================== SINGLETON ========================================
	private static NativeManager _instance = null;

	/// <summary>
	/// Only logs when no instance has awoken yet and still returns null, so callers that may run
	/// before Awake or after the owner is gone must check the result.
	/// </summary>
	public static NativeManager instance
	{
		get
		{
			if(_instance == null)
			{
				Debug.Log ("NativeManager is null.");
			}
			return _instance;   
		} 
	}
	
	/// <summary>
	/// The first instance to awake is kept across scene loads; any later copy destroys its whole
	/// GameObject, so exactly one survives.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	// ======================================== SINGLETON ========================================

	void Start() 
	{
		// The activity is fetched on Android only; the calls that use AndroidActivity expect it to be
		// set here.
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		Social.SetAppKey ("YOUR_UMENG_APP_KEY");

		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "IAMASINGER"); // AppID & Channel
	}

	void Update()
	{

	}

    public bool IsCanBuy() 
    {
        return isCanBuy;
    }

    /// <summary>
    /// Shared completion step for SDK logins: stores the platform type and user id, saves the
    /// account, shows the Weibo login page if a LoginManager exists, then requests auth info. The
    /// type comes from the caller, for example 30 on iPhone, 2 on Android, 8 from UC_LoginSuccess.
    /// </summary>
    void NativeLoginSuccess(string uid, int type)
    {
        Raldavik.ACCOUNT_DATA.SetSnsType(type);
        Raldavik.ACCOUNT_DATA.SetSnsId(uid, 2);

        UtilManager.instance.SaveAccountData();

        if (LoginManager.instance != null) 
        {
            LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
        }
		NetworkManager.instance.GetAuthInfo ();
    }

    /// <summary>
    /// Skips the authorize dialog only when the SINA authorization and a stored SNS id both exist;
    /// it then requests auth info before loading the page, the reverse of NativeLoginSuccess.
    /// </summary>
    public void UMSocialWeiboLogin()
    {
        Debug.Log("UMSocialWeiboLogin");

        if (Social.IsAuthorized(Platform.SINA) && !string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.GetSnsId()))
        {
            Debug.Log("IsAuthorized is true. & id info ok");
            
            NetworkManager.instance.GetAuthInfo();
            if (LoginManager.instance != null) 
            {
                LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
            }
        }
        else
        {
            // An authorization with no stored id is removed first so that Authorize runs a fresh
            // login and returns a usid to store.
            if (Social.IsAuthorized(Platform.SINA))
            {
                Debug.Log("IsAuthorized is true. & id info empty");
                Social.DeleteAuthorization(Platform.SINA);
            }

            Debug.Log("Call Authorize.");
            Social.Authorize(Platform.SINA, delegate(Platform platform, int stCode, string usid, string token)
            {
                if (stCode == 200)
                {
                    Debug.Log(string.Format("Auth Success : usid={0}", usid));

                    // Only iPhone and Android are mapped; on any other platform a successful
                    // authorization stores nothing and no request is sent.
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        NativeLoginSuccess(usid, 30);
                    } 
                    else if (Application.platform == RuntimePlatform.Android)
                    {
                        NativeLoginSuccess(usid, 2);
                    }
                }
                else
                {
                    Debug.Log("Auth Fail.");
                }
            });
        }
    }

    /// <summary>
    /// 微博小伙伴 转正时调用的登陆方法。
    /// </summary>
    public void UMSocialWeiboConvertLogin()
    {
        // Always drops any existing SINA authorization before authorizing, so the user picks an
        // account again.
        Debug.Log("UMSocialWeiboConvertLogin");

        if (Social.IsAuthorized(Platform.SINA))
        {
            Debug.Log("IsAuthorized is true.");
            Social.DeleteAuthorization(Platform.SINA);
        }

        Debug.Log("Call Authorize.");
        Social.Authorize(Platform.SINA, delegate(Platform platform, int stCode, string usid, string token)
        {
            if (stCode == 200)
            {
                Debug.Log(string.Format("Auth Success : usid={0}", usid));

                // Assigns sns_id directly instead of calling SetSnsId, and leaves the SNS type
                // unchanged, before saving and requesting the convert login.
                Raldavik.ACCOUNT_DATA.sns_id = usid;
                UtilManager.instance.SaveAccountData();
                NetworkManager.instance.GetConvertAuthLogin();
            }
            else
            {
                Debug.Log("Auth Fail.");
            }
        });
    }


    /// <summary>
    /// UMSocial Weibo Post
    /// </summary>
    /// <param name="_text"></param>
    public void UMSocialWeiboPost(string _text)
    {
        // Shares the text with screenshot.jpg from persistentDataPath, so that file is expected to
        // be written before this is called; if not yet authorized, the share runs inside the
        // authorize callback.
        Debug.Log("UMSocialWeiboPost");

        if (Social.IsAuthorized(Platform.SINA))
        {
            Debug.Log("IsAuthorized is true.");

            Social.ShareDelegate shareCallback = delegate(Platform platform, int stCode, string errorMsg)
            {
                if (stCode == 200)
                {
                    Debug.Log("Post OK");
                }
                else
                {
                    Debug.Log(string.Format("Post Fail : {0}", errorMsg));
                }
            };
            Social.DirectShare(Platform.SINA, _text, Application.persistentDataPath + "/screenshot.jpg", shareCallback);
        }
        else
        {
            Debug.Log("Call Authorize.");
            Social.Authorize(Platform.SINA, delegate(Platform platform, int stCode, string usid, string token)
            {
                if (stCode == 200)
                {
                    Debug.Log(string.Format("Auth Success : usid={0}", usid));

                    Social.ShareDelegate shareCallback = delegate(Platform platform2, int stCode2, string errorMsg)
                    {
                        if (stCode2 == 200)
                        {
                            Debug.Log("Post OK");

                            // After a share from a fresh authorization, a guest with guest_type 1
                            // gets the authorized usid as sns_id; this assignment is not saved
                            // here.
                            if (Raldavik.ACCOUNT_DATA.guest_type.Equals(1))
                            {
                                Raldavik.ACCOUNT_DATA.sns_id = usid;
                            }
                        }
                        else
                        {
                            Debug.Log(string.Format("Post Fail : {0}", errorMsg));
                        }
                    };
                    Social.DirectShare(Platform.SINA, _text, Application.persistentDataPath + "/screenshot.jpg", shareCallback);

                }
                else
                {
                    Debug.Log("Auth Fail.");
                }
            });
        }
    }


    public void UMSocialWeChatPost(string _text)
    {
        Debug.Log("UMSocialWeChatPost");
        // The WeChat app id is set on each call, before the authorization check, so both the
        // direct share and the authorize path use it.
        Social.SetWechatAppId("YOUR_WECHAT_APP_ID");

        if (Social.IsAuthorized(Platform.WEIXIN_CIRCLE))
        {
            Debug.Log("IsAuthorized is true.");

            Social.ShareDelegate shareCallback = delegate(Platform platform, int stCode, string errorMsg)
            {
                if (stCode == 200)
                {
                    Debug.Log("Post OK");
                }
                else
                {
                    Debug.Log(string.Format("Post Fail : {0}", errorMsg));
                }
            };
            Social.DirectShare(Platform.WEIXIN_CIRCLE, _text, Application.persistentDataPath + "/screenshot.jpg", shareCallback);
        }
        else
        {
            Debug.Log("Call Authorize.");
            Social.Authorize(Platform.WEIXIN_CIRCLE, delegate(Platform platform, int stCode, string usid, string token)
            {
                if (stCode == 200)
                {
                    Debug.Log(string.Format("Auth Success : usid={0}", usid));

                    Social.ShareDelegate shareCallback = delegate(Platform platform2, int stCode2, string errorMsg)
                    {
                        if (stCode2 == 200)
                        {
                            Debug.Log("Post OK");
                        }
                        else
                        {
                            Debug.Log(string.Format("Post Fail : {0}", errorMsg));
                        }
                    };
                    Social.DirectShare(Platform.WEIXIN_CIRCLE, _text, Application.persistentDataPath + "/screenshot.jpg", shareCallback);
                }
                else
                {
                    Debug.Log("Auth Fail.");
                }
            });
        }

    }


    /// <summary>
    /// Opens the share panel for three platforms at once with no authorization check; one delegate
    /// handles each platform's result.
    /// </summary>
    public void UMSocialMultiPost(string _text)
    {
        Debug.Log("UMSocialMultiPost");
        Social.SetWechatAppId("YOUR_WECHAT_APP_ID");

        Platform[] plats = new Platform[] { Platform.SINA, Platform.WEIXIN, Platform.WEIXIN_CIRCLE };

        Social.ShareDelegate shareCallback = delegate(Platform platform, int stCode, string errorMsg)
        {
            if (stCode == 200)
            {
                Debug.Log("Post OK");
            }
            else
            {
                Debug.Log(string.Format("Post Fail : {0}", errorMsg));
            }
        };
        Social.OpenShareWithImagePath(plats, _text, Application.persistentDataPath + "/screenshot.jpg", shareCallback);
    }


	public void WeiboLoginRequest()
	{
		Debug.Log ( "WeiboLoginRequest()" );
		// Both Weibo requests pass the fixed pair 1 and "1"; the result arrives through the
		// _FromAndroid callbacks below.
		AndroidActivity.Call("WeiboLogin", 1, "1");
	}

	public void WeiboFunctionRequest()
	{
		Debug.Log ( "WeiboFunctionRequest()" );
		AndroidActivity.Call("WeiboFunction", 1, "1");
	}


	/// <param name="TYPE"></param>
	public void SnowFishBuy(int TYPE)
	{
		Debug.Log ( "SnowFishBuy() - 帮靛肺捞靛肺肺 夸没 : SDK360 -> TYPE : " + TYPE );
		// TYPE 1 starts the native flow with "0"; TYPE 2 sends order details; TYPE 3 sends channel
		// details; any other value does nothing.
		if (TYPE == 1)
		{
			AndroidActivity.Call("SnowFishBuy", TYPE, "0");
		}
		else if (TYPE == 2)
		{
			Debug.Log ( "SnowFishBuy() - 帮靛肺捞靛肺肺 夸没 : 胶初矾坷肺 备概 夸没!!!" );

			// Builds a comma-separated payload with a trailing comma: price, name, quantity 1,
			// "uid|orderid", callback URL. With price 6, name Gems, uid 42, order A1 and URL u, it
			// sends "6,Gems,1,42|A1,u,". The item at order_itemcode must exist in
			// dicShopItemList[0].
			AndroidActivity.Call("SnowFish_U2N_1", 3, string.Format("{0},{1},{2},{3},{4},", 
			                                                        Raldavik.GAME_DATA.dicShopItemList[0][Raldavik.IAP_DATA.order_itemcode].item_price, 
			                                                        Raldavik.GAME_DATA.dicShopItemList[0][Raldavik.IAP_DATA.order_itemcode].item_name, 
			                                                        1, 
			                                                        Raldavik.ACCOUNT_DATA.user_uid + "|" + Raldavik.IAP_DATA.order_id, 
			                                                        Raldavik.IAP_DATA.callback_url));
		}
		else if (TYPE == 3)
		{
			// Four channel fields, each followed by a comma, so the receiver always sees four
			// separators even when a field is empty.
			AndroidActivity.Call ( "SnowFishBuy", TYPE
			                      ,string.Format("{0},{1},{2},{3},"
			               , Raldavik.IAP_DATA.access_token
			               , Raldavik.IAP_DATA.channel_id
			               , Raldavik.IAP_DATA.channel_name
			               , Raldavik.IAP_DATA.channel_avatar) );
		}
	}


	/// <summary>
	/// The methods ending in _FromAndroid and the SnowFish_ and UC_ handlers take one string, the
	/// shape that Unity's by-name message dispatch from native code can invoke.
	/// </summary>
	void BackButton_FromAndroid(string Nothing)
	{
		Debug.Log ( "BackButton ( Native )" );
		SceneManager.instance.ClickBackButton();
	}


	/// <param name="UID"></param>
	void WeiboUID_FromAndroid(string UID)
	{
		Debug.Log ( "WeiboUID_FromAndroid (WeiboUID) : " + UID );

		// Unlike NativeLoginSuccess, this leaves the SNS type untouched and does not load a login
		// page before requesting auth info.
		Raldavik.ACCOUNT_DATA.SetSnsId(UID, 2);

		UtilManager.instance.SaveAccountData();

		NetworkManager.instance.GetAuthInfo();
	}


	/// <param name="authCode"></param>
	void SDK360AuthCode_FromAndroid(string authCode)
	{
		Debug.Log ( "SDK360AuthCode_FromAndroid (WeiboUID) : " + authCode );

		NetworkManager.instance.GetChannelInfo360(authCode);
	}


	/// <param name="authCode"></param>
	void SDK360AlreadyLogin_FromAndroid(string authCode)
	{
		// The auth code is ignored; an existing login goes straight to the TYPE 2 purchase, which
		// reads the current IAP_DATA order.
		NativeManager.instance.SnowFishBuy(2);
	}


	/// <param name="message"></param>
	void SDK360PaySuccess_FromAndroid(string message)
	{
		Debug.Log ( "SDK360AuthCode_FromAndroid (message) : " + message );

		// The server check uses the item code stored when the order began, not anything in the
		// message.
		NetworkManager.instance.GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
	}


	public void MyPhotoCropRequest()
	{
		Debug.Log ( "MyPhotoCropRequest()" );
		AndroidActivity.Call("MyPhotoCrop", 1, "1");
	}


	/// <param name="SuccessPath"></param>
	void MyPhotoCropDone_FromAndroid(string SuccessPath)
	{
		Debug.Log ( "MyPhotoCropDone (WeiboUID) : " + SuccessPath );

		// "FAILED" is the only failure signal; any other string is treated as a path to the
		// cropped image.
		if (SuccessPath.Equals("FAILED"))
		{
			PhotoManager.instance.GetImageFromDeviceFail();
		}
		else
		{
			PhotoManager.instance.GetImageFromDeviceComplete(SuccessPath);
		}
	}

	
	public void ToAndroid(int code, string data)
	{
		Debug.Log ( "DebugNativeManager -> ToAndroid( " + code + " , " + data + " )" );
        // Only code 1 is forwarded; other codes are logged and dropped.
        if (code == 1)
        {
		    AndroidActivity.Call("SnowFish_U2N_1", code, data);
        }
	}


	public void PushSetting(bool pushOn)
	{
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        
        // Exactly one of the two branches runs: 1 turns push on, 2 turns it off.
        if (pushOn)
		{
			AndroidActivity.Call("PushSetting_U2N", 1 , string.Empty);
		}
		
		if (!pushOn)
		{
			AndroidActivity.Call("PushSetting_U2N", 2 , string.Empty);
		}	
	}


    /// <summary>
    /// Expects four fields, each ending in "|", for example "P|C|U|T|" gives ProductCode P,
    /// ChannelId C, ChannelUserId U and Token T. If any "|" is missing, IndexOf returns -1 and
    /// Remove throws ArgumentOutOfRangeException before any account field is set.
    /// </summary>
    void SnowFish_LoginRequest(string str)
    {
        Debug.Log("NativeManager -> SnowFish_LoginRequest()");
        string ProductCode = str.Remove(str.IndexOf("|"));
        str = str.Remove(0, str.IndexOf("|") + 1);

        string ChannelId = str.Remove(str.IndexOf("|"));
        str = str.Remove(0, str.IndexOf("|") + 1);

        string ChannelUserId = str.Remove(str.IndexOf("|"));
        str = str.Remove(0, str.IndexOf("|") + 1);

        string Token = str.Remove(str.IndexOf("|"));
        str = str.Remove(0, str.IndexOf("|") + 1);
        
        Debug.Log("NativeManager -> SnowFish_LoginRequest() getProductCode   : " + ProductCode);
        Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelId     : " + ChannelId);
        Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelUserId : " + ChannelUserId);
        Debug.Log("NativeManager -> SnowFish_LoginRequest() getToken         : " + (string.IsNullOrEmpty(Token) ? "(empty)" : "(received)"));

        Raldavik.ACCOUNT_DATA.ProductCode = ProductCode;
        Raldavik.ACCOUNT_DATA.ChannelId = ChannelId;
        Raldavik.ACCOUNT_DATA.ChannelUserId = ChannelUserId;
        Raldavik.ACCOUNT_DATA.Token = Token;

        AuthPass();
    }

    /// <summary>
    /// Maps the channel id to an SNS type; any id not listed becomes 99. For 99 a random user id
    /// replaces ChannelUserId, so such an account always gets an id. For listed channels an empty
    /// ChannelUserId leaves the stored SNS id unchanged. The account is saved before auth info is
    /// requested.
    /// </summary>
    void AuthPass()
    {
        switch (Raldavik.ACCOUNT_DATA.ChannelId)
        {
            case "{E7FDED80-15C8FD56}":
                Raldavik.ACCOUNT_DATA.SetSnsType(1);
                break;
            case "{DD72FEA8-BCEE13F4}":
                Raldavik.ACCOUNT_DATA.SetSnsType(3);
                break;
            case "{164B940D-82A0EC42}":
                Raldavik.ACCOUNT_DATA.SetSnsType(4);
                break;
            case "{B4447B49-BC295EFE}":
                Raldavik.ACCOUNT_DATA.SetSnsType(5);
                break;
            case "{FB589C6D-EBE9A197}":
                Raldavik.ACCOUNT_DATA.SetSnsType(6);
                break;
            case "{A15DC579-667D6DA6}":
                Raldavik.ACCOUNT_DATA.SetSnsType(7);
                break;
            case "{F52F35C5-A04A1876}":
                Raldavik.ACCOUNT_DATA.SetSnsType(8);
                break;
            default:
                Raldavik.ACCOUNT_DATA.SetSnsType(99);
                break;
        }

        // Checks sns_type right after SetSnsType, so it assumes SetSnsType stores its argument
        // there.
        if (Raldavik.ACCOUNT_DATA.sns_type == 99) {
            Raldavik.ACCOUNT_DATA.ChannelUserId = "obrelor" + RandomHexSuffix();
        }

        if (!string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.ChannelUserId)) {
            Raldavik.ACCOUNT_DATA.SetSnsId(Raldavik.ACCOUNT_DATA.ChannelUserId, 2); 
        }

        UtilManager.instance.SaveAccountData();

        NetworkManager.instance.GetAuthInfo();
    }

    /// <summary>
    /// Sixteen random bytes become 32 lowercase hex characters: BitConverter gives "0A-FF-…", the
    /// dashes are removed, then the text is lowercased, so 0x0A,0xFF starts "0aff".
    /// </summary>
    private static string RandomHexSuffix()
    {
        byte[] bytes = new byte[16];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
    }

	public void NativeExit()
	{
		Debug.Log ( "NativeExitRequest" );
		AndroidActivity.Call ( "ExitRequest_U2N", 1, string.Empty );
	}


    void SnowFish_LoginFailed(string message)
    {
        Debug.Log ( "NativeManager -> SnowFish_LoginFailed (message) : " + message );

        // The title screen is only restored when a TitleManager exists in the current scene;
        // otherwise the failure is just logged.
        if( TitleManager.instance != null )
        {
			TitleManager.instance.BackToTheTitle();
        }
    }


    /// <summary>
    /// Success and failure both report the stored order item code to the server, which settles the
    /// purchase; the message is only logged.
    /// </summary>
    void SnowFish_PurchaseSuccess(string message)
    {
        Debug.Log("NativeManager -> SnowFish_PurchaseSuccess (message) : " + message);

        NetworkManager.instance.GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
    }


    void SnowFish_PurchaseFailed(string message)
    {
        Debug.Log("NativeManager -> SnowFish_PurchaseFailed (message) : " + message);
        NetworkManager.instance.GetStoreDiamondBuyFail(Raldavik.IAP_DATA.order_itemcode);
    }


    void UC_LoginSuccess(string Sid)
    {
        Debug.Log("NativeManager -> UC_LoginSuccess (Sid) : " + Sid);

        NativeLoginSuccess(Sid, 8);
    }
}

/// <summary>
/// Serializable holder for a status code, 0 by default, and a message, null by default.
/// </summary>
[Serializable]
public class ServerCheck
{
	public int    status  = 0;
	public string message = null;
}
