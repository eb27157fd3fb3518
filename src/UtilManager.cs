/*
 * Keeps a clock from the last server time plus the real time elapsed since then, and shows it in a
 * fixed UTC+8 local time. The first instance sets the clock from the device, loads the level, cash
 * level and ban word tables from JSON, then restores the account from PlayerPrefs. Later copies
 * destroy themselves. Both level lookups count how many ascending table entries the given exp has
 * reached.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using Raldavik;

/// <summary>
/// Kept across scenes: server time, level tables, ban words and the saved account.
/// </summary>
public class UtilManager : MonoBehaviour
{
    public static UtilManager instance = null;

    /// <summary>
    /// The game's market keeps UTC+8.
    /// </summary>
    private const int LOCAL_TIME_OFFSET_HOURS = 8;
    /// <summary>
    /// UtcNow minus this gives seconds since 1970, because DateTime subtraction ignores Kind.
    /// </summary>
    private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

    private long serverTimeUTC;
    /// <summary>
    /// realtimeSinceStartup is not scaled by Time.timeScale, so the clock keeps running while the
    /// game is paused.
    /// </summary>
    private float realtimeAtServerTime;

    public long nextNoteIncreaseTime;
    public long nextDailyHeartChargeTime;
    public long nextClubRejoinTime;
    public long songVoucherExpireTime;

    private long[] levelTable = new long[0];
    private int[] cashLevelTable = new int[0];
    private string[] banWords = new string[0];

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        // Device time until the server sends its own.
        SetClientTimeUTC((long)(DateTime.UtcNow - epoch).TotalSeconds);

        levelTable = JsonReader.Deserialize<long[]>(LoadJson("level_table"));
        cashLevelTable = JsonReader.Deserialize<int[]>(LoadJson("cash_level_table"));
        banWords = JsonReader.Deserialize<string[]>(LoadJson("ban_word"));

        LoadAccountData();
        GAME_DATA.strDailyEvent = PlayerPrefs.GetString("daily_event");
    }

    string LoadJson(string name)
    {
        TextAsset ta = Resources.Load("Jsons/" + name) as TextAsset;
        return ta.text;
    }

    //---------------------------------------------------------------//
    // Time (seconds since 1970 UTC)
    //---------------------------------------------------------------//
    public void SetClientTimeUTC(long utc)
    {
        serverTimeUTC = utc;
        realtimeAtServerTime = Time.realtimeSinceStartup;
    }

    public long GetClientTimeUTC()
    {
        // If the server sent 1000 at real time 50, real time 62.7 gives 1000 + 12 = 1012; the
        // fraction is dropped.
        return serverTimeUTC + (long)(Time.realtimeSinceStartup - realtimeAtServerTime);
    }

    public DateTime GetClientLocalTime()
    {
        return GetLocalTimeFormat(GetClientTimeUTC());
    }

    public DateTime GetLocalTimeFormat(long utc)
    {
        // utc 0 gives 1970-01-01 08:00.
        return epoch.AddSeconds(utc).AddHours(LOCAL_TIME_OFFSET_HOURS);
    }

    /// <summary>
    /// notesymbols_utc is the server time of the next increase; utc_date the server's now.
    /// </summary>
    public void SetNextNoteIncreaseTime(long utc_date, long notesymbols_utc)
    {
        // Only the server's own gap is added to the client clock, so any server clock offset
        // cancels out. utc_date 1000, notesymbols_utc 1300 and client time 1005 give 1305.
        nextNoteIncreaseTime = GetClientTimeUTC() + (notesymbols_utc - utc_date);
        GAME_DATA.nextNoteIncreaseTime = nextNoteIncreaseTime;
    }

    public void SetNextDailyHeartChargeTime(long utc)
    {
        nextDailyHeartChargeTime = utc;
    }

    public void SetNextClubRejoinTime(long utc)
    {
        nextClubRejoinTime = utc;
    }

    public void SetSongVoucherExpireTime(long utc)
    {
        songVoucherExpireTime = utc;
    }

    //---------------------------------------------------------------//
    // Tables
    //---------------------------------------------------------------//
    /// <summary>
    /// level_table holds the total exp each level starts at, level 1 first.
    /// </summary>
    public int GetLevelFromExp(long exp)
    {
        int level = 0;
        // The table must be ascending. With [0, 100, 300], exp 150 passes two entries and gives
        // level 2. Exp below the first entry, or an empty table, gives 0, which Max raises to 1.
        while (level < levelTable.Length && levelTable[level] <= exp)
        {
            level++;
        }
        return Math.Max(level, 1);
    }

    /// <summary>
    /// cash_level_table holds the cash exp each VIP level starts at, VIP1 first; below it is 0.
    /// </summary>
    public int GetCashLevelFromCashExp(int cash_exp)
    {
        int level = 0;
        while (level < cashLevelTable.Length && cashLevelTable[level] <= cash_exp)
        {
            level++;
        }
        // With [10, 50], cash_exp 5 gives 0 and cash_exp 50 gives 2.
        return level;
    }

    /// <summary>
    /// Age in full years on the local date. birth is yyyyMMdd; 0 or less gives 0.
    /// </summary>
    public int GetAgeFromBirth(int birth)
    {
        if (birth <= 0)
            return 0;

        DateTime today = GetClientLocalTime();
        int age = today.Year - birth / 10000;
        // This compares MMdd values. For birth 20000615 on the 14th of June, 614 < 615, so the age
        // is one less than Year minus 2000.
        if (today.Month * 100 + today.Day < birth % 10000)
        {
            age--;
        }
        return Math.Max(age, 0);
    }

    public string FilteringBanWord(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        foreach (string word in banWords)
        {
            if (string.IsNullOrEmpty(word))
                continue;

            int pos = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (pos >= 0)
            {
                // Each match becomes the same number of stars, so pos stays valid. The next search
                // starts after the stars, and with the search ignoring case, "BadBAD" with "bad"
                // becomes "******".
                text = text.Substring(0, pos) + new string('*', word.Length) + text.Substring(pos + word.Length);
                pos = text.IndexOf(word, pos + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return text;
    }

    //---------------------------------------------------------------//
    // Saved data
    //---------------------------------------------------------------//
    public void SaveAccountData()
    {
        // Null ids are stored as empty strings.
        PlayerPrefs.SetString("sns_id", ACCOUNT_DATA.sns_id ?? string.Empty);
        PlayerPrefs.SetString("guest_sns_id", ACCOUNT_DATA.guest_sns_id ?? string.Empty);
        PlayerPrefs.SetInt("sns_type", ACCOUNT_DATA.sns_type);
        PlayerPrefs.SetInt("guest_type", ACCOUNT_DATA.guest_type);
        PlayerPrefs.Save();
    }

    public void LoadAccountData()
    {
        // Missing keys come back as an empty string or 0, so a fresh install loads an empty
        // account.
        ACCOUNT_DATA.sns_id = PlayerPrefs.GetString("sns_id");
        ACCOUNT_DATA.guest_sns_id = PlayerPrefs.GetString("guest_sns_id");
        ACCOUNT_DATA.SetSnsType(PlayerPrefs.GetInt("sns_type"));
        ACCOUNT_DATA.guest_type = PlayerPrefs.GetInt("guest_type");
    }

    public void SaveDailyEvent()
    {
        PlayerPrefs.SetString("daily_event", GAME_DATA.strDailyEvent ?? string.Empty);
        PlayerPrefs.Save();
    }
}
