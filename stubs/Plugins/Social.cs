// Stand-in for the share and sign-in SDK (Social, Platform): Authorize answers with the user id from GAME_SNS_UID;
// an authorization is remembered in the data folder until DeleteAuthorization; shares need the image file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum Platform { SINA, WEIXIN, WEIXIN_CIRCLE, TENCENT, QZONE, QQ, RENREN, DOUBAN, SMS, EMAIL }

public static class Social
{
    public delegate void AuthDelegate(Platform platform, int stCode, string usid, string token);
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

    const int Ok = 200, Failed = -1;

    static string AuthFile { get { return Path.Combine(Application.persistentDataPath, "social_auth.txt"); } }

    static List<string> Authorized()
    {
        return File.Exists(AuthFile) ? File.ReadAllLines(AuthFile).ToList() : new List<string>();
    }

    public static void SetAppKey(string appKey) { }

    public static void SetWechatAppId(string appId) { }

    public static bool IsAuthorized(Platform platform) { return Authorized().Contains(platform.ToString()); }

    public static void Authorize(Platform platform, AuthDelegate callback)
    {
        string uid = Environment.GetEnvironmentVariable("GAME_SNS_UID");
        Debug.Log("Social.Authorize: " + platform);
        if (string.IsNullOrEmpty(uid))
        {
            callback(platform, Failed, null, null);
            return;
        }
        List<string> auth = Authorized();
        if (!auth.Contains(platform.ToString())) auth.Add(platform.ToString());
        File.WriteAllLines(AuthFile, auth);
        callback(platform, Ok, uid, "token-" + uid);
    }

    public static void DeleteAuthorization(Platform platform)
    {
        List<string> auth = Authorized();
        if (auth.Remove(platform.ToString())) File.WriteAllLines(AuthFile, auth);
    }

    public static void DirectShare(Platform platform, string text, string imagePath, ShareDelegate callback)
    {
        Debug.Log("Social.DirectShare: " + platform + " " + text);
        Answer(platform, imagePath, callback);
    }

    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
    {
        Debug.Log("Social.OpenShareWithImagePath: " + string.Join(",", platforms) + " " + text);
        Answer(platforms.Length > 0 ? platforms[0] : Platform.SINA, imagePath, callback);
    }

    static void Answer(Platform platform, string imagePath, ShareDelegate callback)
    {
        if (callback == null) return;
        if (File.Exists(imagePath)) callback(platform, Ok, null);
        else callback(platform, Failed, "image not found: " + imagePath);
    }
}
