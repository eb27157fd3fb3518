using System;
using System.Linq;
using System.Threading;
using Raldavik;
using Xunit;

namespace Game.Tests
{
    /// <summary>GPSManager's fixes, its retry and the distances shown in kilometres.</summary>
    public class LocationTests : GameTest
    {
        public LocationTests()
        {
            // A read that ends in the clock's first second records time 0, which reads as "due again".
            while (UnityEngine.Time.realtimeSinceStartup < 1.5f)
            {
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void AFixFromTheSettingReachesGameDataAndFriendsShowTheirDistance()
        {
            GAME_DATA.latitude = 0;
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.5,127.0");
            Reply("friend_list", "{\"result\":0,\"friends_slot_count\":20,\"UserListData\":[\"{\\\"user_uid\\\":2002,\\\"nickname\\\":\\\"Joon\\\","
                + "\\\"birth\\\":20000101,\\\"areano\\\":1,\\\"constellation\\\":1,\\\"latitude\\\":\\\"38.5\\\",\\\"longitude\\\":\\\"127.0\\\"}\"]}");
            SignIn();

            Assert.Equal(GPSManager.GPSResult.OK, GPSManager.instance.GetResult());
            Assert.Equal(37.5f, GAME_DATA.latitude);
            Assert.Equal(127.0f, GAME_DATA.longitude);
            Assert.Equal(37.5, Body("friend_recommendation")["latitude"].ToObject<double>());
            // In MAIN a good fix tells the recommended players, which ask again once the cool-down is over.
            Run("NetworkManager ResetRecommendedCallTime");
            Run("GPSManager GetLocation 20");
            Assert.Equal(2, Commands.Count(c => c == "friend_recommendation"));

            // One degree of latitude on the sphere.
            Assert.Equal(111.2, double.Parse(Run("GPSManager GetDistanceFromMe 38.5 127"), System.Globalization.CultureInfo.InvariantCulture), 1);
            Run("SceneManager LoadScene MESSAGE");
            Assert.StartsWith("111.2Km", Find<UILabel>("lblUserProfile").text);

            // At the player's own spot rounding puts the cosine just above 1; the distance is still 0.
            Environment.SetEnvironmentVariable("GAME_LOCATION", "37.7,127.0");
            Run("GPSManager GetLocation 20");
            Assert.Equal("0", Run("GPSManager GetDistanceFromMe 37.7 127"));
        }

        [Fact]
        public void LocationSwitchedOffReportsDisabledAtOnceAndKeepsTheLastFix()
        {
            GAME_DATA.latitude = 36.1f;
            GAME_DATA.longitude = 128.2f;
            StartGame();

            Assert.Equal(GPSManager.GPSResult.DISABLEDBYUSER, GPSManager.instance.GetResult());
            Assert.False(GPSManager.instance.IsWaiting());
            Assert.Equal(36.1f, GAME_DATA.latitude);
            Assert.Equal(128.2f, GAME_DATA.longitude);
        }

        [Fact]
        public void AFailingServiceIsRetriedOnceThenLeftUntilTheWindow()
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "somewhere");
            StartGame();
            Run("wait 5");

            Assert.Equal(2, Log.Count(l => l == "gps failed."));
            Assert.Equal(GPSManager.GPSResult.FAILED, GPSManager.instance.GetResult());
            Assert.False(GPSManager.instance.IsWaiting());
            Assert.NotEqual(0, GPSManager.instance.TimeGetData());
        }
    }
}
