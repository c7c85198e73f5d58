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
    }
}
