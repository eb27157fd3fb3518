using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Raldavik;

/// <summary>
/// Kept across scenes: downloads photos from the patch server and uploads the player's own.
/// </summary>
public class PhotoManager : MonoBehaviour
{
    /// <summary>
    /// Callers pass it cast to int; OpenGalleryOfDevice takes the same numbers.
    /// </summary>
    public enum TYPE
    {
        PROFILE,
        CLUB,
        POPUP,
    }

    public static PhotoManager instance = null;

    private Dictionary<string, Texture> dicPhoto = new Dictionary<string, Texture>();

    private int galleryType;
    private int gallerySlot;
    private string uploadName;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// gender 2 is female; anything else gets the male photo.
    /// </summary>
    public Texture GetDefaultPhoto(int gender)
    {
        return Resources.Load(gender == 2 ? "Textures/default_photo_female" : "Textures/default_photo_male") as Texture;
    }

    public Texture GetDefaultClubPhoto()
    {
        return Resources.Load("Textures/default_club_photo") as Texture;
    }

    public void GetPhoto(string name, UITexture tex)
    {
        GetPhoto(name, tex, (int)TYPE.PROFILE);
    }

    /// <summary>
    /// Sets the photo on tex once it is here; with tex null it is only fetched into the cache.
    /// </summary>
    public void GetPhoto(string name, UITexture tex, int type)
    {
        if (string.IsNullOrEmpty(name))
            return;

        if (dicPhoto.ContainsKey(name))
        {
            if (tex != null)
            {
                tex.mainTexture = dicPhoto[name];
            }
            return;
        }
        StartCoroutine(DownloadPhoto(name, tex));
    }

    IEnumerator DownloadPhoto(string name, UITexture tex)
    {
        // Event banners may carry a full address.
        string url = name.StartsWith("http") ? name : SERVER_URL.patch + "/photo/" + name;
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(string.Format("PhotoManager -> {0} : {1}", url, www.error));
            yield break;
        }
        dicPhoto[name] = www.texture;
        // The row may have been destroyed while the photo was loading.
        if (tex != null)
        {
            tex.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// type is a TYPE number (ClubHome passes 1, CLUB); slot is the profile photo slot 1 to 4.
    /// </summary>
    public void OpenGalleryOfDevice(int type, int slot)
    {
        galleryType = type;
        gallerySlot = slot;
        NativeManager.instance.MyPhotoCropRequest();
    }

    public void GetImageFromDeviceComplete(string path)
    {
        StartCoroutine(UploadPhoto(path));
    }

    public void GetImageFromDeviceFail()
    {
        Debug.Log("PhotoManager -> GetImageFromDeviceFail()");
    }

    IEnumerator UploadPhoto(string path)
    {
        if (!File.Exists(path))
        {
            Debug.Log("PhotoManager -> no image at " + path);
            yield break;
        }
        string name = string.Format("{0}_{1}.jpg", ACCOUNT_DATA.user_uid, DateTime.Now.Ticks);

        WWWForm form = new WWWForm();
        form.AddField("name", name);
        form.AddBinaryData("file", File.ReadAllBytes(path), name, "image/jpeg");
        WWW www = new WWW(SERVER_URL.patch + "/upload", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("PhotoManager -> upload error : " + www.error);
            yield break;
        }

        uploadName = name;
        if (galleryType == (int)TYPE.CLUB)
        {
            NetworkManager.instance.GetClubPhotoEdit(name);
        }
        else
        {
            NetworkManager.instance.GetProfilePhotoEdit(name, gallerySlot);
        }
    }

    /// <summary>
    /// The server took the uploaded photo: the club or the profile slot shows it.
    /// </summary>
    public void UploadCheckComplete()
    {
        if (galleryType == (int)TYPE.CLUB)
        {
            GAME_DATA.club_photo = uploadName;
            GameObject objClubHome = GameObject.Find("ClubHome");
            if (objClubHome != null)
            {
                objClubHome.GetComponent<ClubHome>().PhotoUpLoadCompleted(uploadName);
            }
            return;
        }

        switch (gallerySlot)
        {
            case 2: GAME_DATA.photo2 = uploadName; break;
            case 3: GAME_DATA.photo3 = uploadName; break;
            case 4: GAME_DATA.photo4 = uploadName; break;
            default: GAME_DATA.photo = uploadName; break;
        }
        if (ProfileScript.instance != null)
        {
            ProfileScript.instance.RefreshProfileInfo();
        }
    }
}
