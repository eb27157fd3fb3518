using System.IO;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Photos fetched from the photo server, and the gallery's pick uploaded as a club or profile photo.</summary>
    public class PhotoTests : GameTest
    {
        // The first bytes of a PNG of that size: all that the texture stand-in reads.
        static byte[] Png(int width, int height)
        {
            byte[] b = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(b, 0);
            b[19] = (byte)width;
            b[23] = (byte)height;
            return b;
        }

        // The picture that the Android side hands back after the crop: the start of a 400×300 JPEG.
        static string Cropped()
        {
            string path = Path.Combine(Application.persistentDataPath, "crop.jpg");
            byte[] b = new byte[24];
            new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 1, 44, 1, 144 }.CopyTo(b, 0);
            File.WriteAllBytes(path, b);
            return path;
        }

        [Fact]
        public void AClubPhotoPickedIsUploadedAndShownOnTheClubHome()
        {
            SignIn(",\"club_id\":5");
            Reply("club_home", "{\"result\":0,\"club_id\":5,\"user_club_id\":5,\"clubname\":\"Stars\",\"club_photo\":\"old.png\",\"master_user_uid\":1001,\"UserListData\":[]}");
            Run("SideMenu EnterClub 5");
            Run("ClubHome Button_ClubPhotoEdit");
            Assert.Equal(GAME_DATA.dicIngameMessage[24], Popup);
            Run("PopupManager ClickOK");
            Assert.Contains("AndroidJavaObject.Call: MyPhotoCrop(1, 1)", Log);

            Run("NativeManager MyPhotoCropDone_FromAndroid " + Cropped());
            string name = Body("club_photo_edit")["club_photo"].ToString();
            Assert.EndsWith(".jpg", name);
            Assert.Equal(name, GAME_DATA.club_photo);
            Assert.Equal(name, GAME_DATA.dicClubDetailList[5].club_photo);
            // The uploaded picture comes back from the photo server under its new name, at its own size.
            Assert.Equal(300, Find<ClubHome>("ClubHome").MainPhoto.mainTexture.height);
            Assert.Equal(400, Find<ClubHome>("ClubHome").MainPhoto.mainTexture.width);
            // The upload ends with a notice; its OK opens no gallery again.
            Assert.Equal(GAME_DATA.dicIngameMessage[53], Popup);
            Run("PopupManager ClickOK");
            Assert.Single(Log, l => l.Contains("MyPhotoCrop(1, 1)"));
        }

        [Fact]
        public void APhotoArrivesInItsTextureAndAMissingOneLeavesThePlaceholder()
        {
            ServeFile("patch/photo/me.png", Png(64, 48));
            SignIn(",\"photo\":\"me.png\"");
            Texture home = Find<UITexture>("HOME/texPhoto").mainTexture;
            Assert.Equal(64, home.width);
            Assert.Equal(48, home.height);

            Reply("profile_info", "{\"result\":0,\"player_uid\":2002,\"nickname\":\"Joon\",\"gender\":2,\"photo\":\"gone.png\"}");
            Run("NetworkManager GetProfileInfo 2002");
            Assert.Equal("default_photo_female", Find<UITexture>("PROFILE/texPhoto").mainTexture.name);
        }

        [Fact]
        public void AProfilePhotoGoesToItsSlotAndAFailedPickUploadsNothing()
        {
            SignIn();
            Run("PhotoManager OpenGalleryOfDevice 0 2");
            Run("NativeManager MyPhotoCropDone_FromAndroid FAILED");
            Assert.Contains("PhotoManager -> GetImageFromDeviceFail()", Log);
            Assert.DoesNotContain("upload", Commands);

            Run("NativeManager MyPhotoCropDone_FromAndroid " + Cropped());
            string name = Body("profile_photo_edit")["photo"].ToString();
            Assert.Equal(2, Body("profile_photo_edit")["slot"].ToObject<int>());
            Assert.Equal(name, GAME_DATA.photo2);
            Assert.NotEqual(name, GAME_DATA.photo);
        }
    }
}
