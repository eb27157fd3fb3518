// Stand-in for the TalkingData game analytics SDK: start-up is only logged.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channel) { Debug.Log("TalkingDataGA.OnStart: " + appId + ", " + channel); }
}
