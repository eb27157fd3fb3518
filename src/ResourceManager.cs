/*
 * Builds the game's lookup data once, in the first instance's Awake. Each JSON text asset under
 * Resources/Jsons is deserialized with JsonFx into the location and constellation lists, or copied
 * into GAME_DATA's message and music dictionaries, which are cleared first.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Raldavik;

/// <summary>
/// Kept across scenes: loads the name lists, the in-game messages and the song catalogue.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    public static ResourceManager instance = null;

    /// <summary>
    /// Indexed by areano - 1 and constellation - 1.
    /// </summary>
    public List<string> listStrLocation = new List<string>();
    public List<string> listStrConstellation = new List<string>();

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            // Returning here keeps a second copy from loading again and adding to the shared
            // GAME_DATA dictionaries.
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        listStrLocation = JsonReader.Deserialize<List<string>>(LoadJson("location"));
        listStrConstellation = JsonReader.Deserialize<List<string>>(LoadJson("constellation"));

        Dictionary<int, string> messages = JsonReader.Deserialize<Dictionary<int, string>>(LoadJson("ingame_message"));
        GAME_DATA.dicIngameMessage.Clear();
        foreach (KeyValuePair<int, string> msg in messages)
        {
            GAME_DATA.dicIngameMessage.Add(msg.Key, msg.Value);
        }

        MUSIC_OBJECT[] songs = JsonReader.Deserialize<MUSIC_OBJECT[]>(LoadJson("music_list"));
        GAME_DATA.dicMusicList.Clear();
        foreach (MUSIC_OBJECT song in songs)
        {
            // Songs are keyed by Index, so two songs with the same Index make Add throw.
            GAME_DATA.dicMusicList.Add(song.Index, song);
        }
    }

    string LoadJson(string name)
    {
        TextAsset ta = Resources.Load("Jsons/" + name) as TextAsset;
        // When no text asset exists at that path, ta is null and reading text throws.
        return ta.text;
    }
}
