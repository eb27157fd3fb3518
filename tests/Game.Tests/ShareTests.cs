/*
 * Checks posting to Weibo, to WeChat moments and to several platforms at once. Authorization
 * happens once, before the first post. A deleted screenshot fails the post. A guest who posts to
 * Weibo takes the Weibo id, while other accounts keep theirs. Each test starts with no saved
 * authorization and with the screenshot file present, GAME_SNS_UID supplies the uid that a
 * successful authorization returns, and results are read from the Log lines written for each
 * social call.
 */
using System;
using System.IO;
using System.Linq;
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Posts to Weibo, WeChat moments and several platforms, through the share and sign-in stand-in.</summary>
    public class ShareTests : GameTest, IDisposable
    {
        static string Screenshot
        {
            // The post looks for its image at this path under the persistent data folder.
            get { return Path.Combine(Application.persistentDataPath, "screenshot.jpg"); }
        }

        // The stand-in keeps authorizations and the screenshot in the data folder, which outlives a test.
        public ShareTests()
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "social_auth.txt"));
            // Any content works here. AMissingScreenshotFailsThePostAndTheGuestKeepsItsId deletes
            // this file to make the post fail.
            File.WriteAllBytes(Screenshot, new byte[] { 0xFF, 0xD8 });
            // Set for every test in this class. AFailedSignInPostsNothing clears it so that
            // authorization fails.
            Environment.SetEnvironmentVariable("GAME_SNS_UID", "wb77");
        }

        // Other tests' sign-ins find no authorization left from these.
        void IDisposable.Dispose()
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "social_auth.txt"));
            Dispose();
        }

        [Fact]
        public void AnUnauthorizedGuestPostsToWeiboAndTakesTheWeiboId()
        {
            StartGame();
            ACCOUNT_DATA.guest_type = 1;
            Run("NativeManager UMSocialWeiboPost A new high score");

            Assert.Contains("Social.Authorize: SINA", Log);
            Assert.Contains("Social.DirectShare: SINA A new high score", Log);
            Assert.Contains("Post OK", Log);
            // guest_type 1 marks the account as a guest, so the authorized Weibo uid wb77 becomes
            // its sns_id.
            Assert.Equal("wb77", ACCOUNT_DATA.sns_id);

            // Authorized now: the next post goes at once.
            Run("NativeManager UMSocialWeiboPost Again");
            Assert.Single(Log, l => l.StartsWith("Social.Authorize"));
            Assert.Equal(2, Log.Count(l => l == "Post OK"));
        }

        [Fact]
        public void AMissingScreenshotFailsThePostAndTheGuestKeepsItsId()
        {
            File.Delete(Screenshot);
            StartGame();
            ACCOUNT_DATA.guest_type = 1;
            ACCOUNT_DATA.sns_id = "guest-1";
            Run("NativeManager UMSocialWeiboPost Hello");

            // The failure message names the image path, and the guest's id stays as it was.
            Assert.Contains("Post Fail : image not found: " + Screenshot, Log);
            Assert.Equal("guest-1", ACCOUNT_DATA.sns_id);
        }

        [Fact]
        public void AnAccountThatIsNoGuestKeepsItsIdAfterAPost()
        {
            StartGame();
            ACCOUNT_DATA.guest_type = 2;
            ACCOUNT_DATA.sns_id = "u1001";
            Run("NativeManager UMSocialWeiboPost Hello");

            Assert.Contains("Post OK", Log);
            Assert.Equal("u1001", ACCOUNT_DATA.sns_id);
        }

        [Fact]
        public void WeChatPostsToMomentsAndAMultiPostToAllThree()
        {
            StartGame();
            Run("NativeManager UMSocialWeChatPost Hello");
            Assert.Contains("Social.Authorize: WEIXIN_CIRCLE", Log);
            Assert.Contains("Social.DirectShare: WEIXIN_CIRCLE Hello", Log);
            Assert.Contains("Post OK", Log);
            // Once authorized, the next post goes straight to WeChat moments.
            Run("NativeManager UMSocialWeChatPost Again");
            Assert.Single(Log, l => l.StartsWith("Social.Authorize"));
            Assert.Contains("Social.DirectShare: WEIXIN_CIRCLE Again", Log);

            Run("NativeManager UMSocialMultiPost Hello all");
            // A multi-post opens one share, with the image path, for SINA, WEIXIN and
            // WEIXIN_CIRCLE. This share produces the third Post OK.
            Assert.Contains("Social.OpenShareWithImagePath: SINA,WEIXIN,WEIXIN_CIRCLE Hello all", Log);
            Assert.Equal(3, Log.Count(l => l == "Post OK"));
        }

        [Fact]
        public void AFailedSignInPostsNothing()
        {
            Environment.SetEnvironmentVariable("GAME_SNS_UID", null);
            StartGame();
            Run("NativeManager UMSocialWeiboPost Hello");

            Assert.Contains("Auth Fail.", Log);
            Assert.DoesNotContain(Log, l => l.StartsWith("Social.DirectShare"));
        }
    }
}
