/*
 * Holds a public count and routes both Start and the public SetMusicList into one private
 * overload, telling the two apart by its flag.
 */
using UnityEngine;

public class MusicListScrollView : MonoBehaviour 
{
    public int count = 0;

    private void Awake()
    {
    }

	// Use this for initialization
	private void Start () 
    {
        SetMusicList(true);
	}

    public void SetMusicList()
    {
        SetMusicList(false);
    }

    private void SetMusicList(bool isFirst)
    {
    }
}
