using Xunit;

namespace Game.Tests
{
    public class SmokeTests : GameTest
    {
        [Fact]
        public void SdkSignInLandsOnTheHomeScreen()
        {
            SignIn();
            Assert.Contains("Mina", Run("dump"));
            Assert.Equal(SceneManager.SceneID.MAIN, SceneManager.instance.GetCurSceneID());
            Assert.Equal(new[] { "auth_info", "sdk_channel_info", "auth_login" }, Commands.GetRange(0, 3));
        }
    }
}
