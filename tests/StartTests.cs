using System.Threading.Tasks;
using Xunit;

namespace Project.Tests
{
    public class StartTests
    {
        // The device starts the head's MainActivity, which starts the app: the intro screen shows
        // its sign-in buttons, and a toast raised through DeviceHandler reaches the device.
        [Fact]
        public async Task DeviceStartsMainActivity_IntroShowsSignInButtons()
        {
            await using var h = await Harness.StartAsync(prepareDataDir: dir =>
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, "secure-storage"));
                System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "secure-storage", "apikey"), "unknown-key");
            });
            var screen = await h.Screen("intro_button_facebook");
            Assert.Contains("IntroPage", screen);
            Assert.Contains("intro_button_obnenix", screen);
            Assert.IsType<Project.App.Mobile.Droid.MainActivity>(h.Device.Activity);

            Project.App.Mobile.App.DeviceHandler.Toast("토스트 확인");
            await h.Output("toast: 토스트 확인");
        }

        // A stored sign-in survives a restart: a member joined through the app earns the daily point;
        // a new server and device on the same state file and data folder open the main screen with it.
        [Fact]
        public async Task Restart_KeptServerState_OpensMainScreenWithSamePoints()
        {
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "device-" + System.Guid.NewGuid().ToString("N"));
            var options = new StandIn.ApiServer.ServerOptions { StatePath = System.IO.Path.Combine(dir, "server-state.json") };
            var first = await Harness.StartAsync(options, dataDir: dir);
            await first.SignInObnenix("5006 새회원 new@example.com");
            await first.Tap("동의합니다");
            await first.Tap("가입완료");
            await first.Tap("건너뛰기");
            await first.Screen("보유 물고기 5개");
            first.Device.Dispose();
            await first.Server.DisposeAsync();

            await using var h = await Harness.StartAsync(options, dataDir: dir);
            var screen = await h.Screen("보유 물고기 5개");
            Assert.Contains("== MainPage", screen);
            Assert.DoesNotContain("intro_button", screen);
        }
    }
}
