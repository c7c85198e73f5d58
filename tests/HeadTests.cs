using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Project.App.Mobile.Droid.Renderers;
using StandIn.ApiServer;
using StandIn.Device;
using Xamarin.Forms;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Project.Tests
{
    public class HeadTests
    {
        // A push delivered at the device reaches the head's messaging service: the notification shows
        // its title and content, with the picture fetched from the backend when the push names one;
        // a picture that cannot be fetched leaves the notification without it.
        [Fact]
        public async Task Push_ShowsNotificationWithTitleContentAndImage()
        {
            await using var h = await Harness.StartAsync();
            await h.Screen("intro_button_obnenix");

            Assert.True(await h.Device.Push("새 티켓", "지금 응모해 보세요", h.Server.BaseUrl + "/uploads/poster.png"));
            await h.Output("notification: 새 티켓: 지금 응모해 보세요 [image 60x80]");
            Assert.True(await h.Device.Push("공지", "점검 안내", null));
            Assert.Equal("notification: 공지: 점검 안내", await h.Output("notification: 공지"));
            // A picture URL that answers with text: the notification shows without a picture.
            Assert.True(await h.Device.Push("안내", "사진 없음", h.Server.BaseUrl + "/api/Setting/GetJoinPoint"));
            Assert.Equal("notification: 안내: 사진 없음", await h.Output("notification: 안내"));
            Assert.True(await h.Device.Push("행사", "닿지 않는 사진", "http://127.0.0.1:1/poster.png"));
            Assert.Equal("notification: 행사: 닿지 않는 사진", await h.Output("notification: 행사"));
        }

        // A new token at the device goes through the messaging service into Settings.PushToken, and the
        // main screen sends it to the server (Init/UpdateMemberPushToken).
        [Fact]
        public async Task NewPushToken_ReachesServer()
        {
            await using var h = await Harness.StartSignedInAsync(nickname: "토큰회원");
            await h.Screen("== MainPage");
            var token = "new-token-" + Guid.NewGuid().ToString("N");

            Assert.True(await h.Device.NewPushToken(token));
            await Until(() => { lock (h.Server.State.Gate) return h.Server.State.Members.Single(m => m.Nickname == "토큰회원").PushToken == token; });
            Assert.Equal(token, File.ReadAllText(Path.Combine(h.DataDir, "secure-storage", "pushtoken")));
        }

        // The head's renderers run for the inputs and the video the device shows: entry, editor and
        // picker get a transparent native background, and the video of a ticket is cued.
        [Fact]
        public async Task Renderers_RunForShownInputsAndVideo()
        {
            await using var h = await Harness.StartSignedInAsync(new ServerOptions { Configure = s => s.MainPopups.Clear() });
            var screen = await h.Screen("별빛 아래 우리");
            var lines = screen.Split('\n');
            var at = Array.FindIndex(lines, l => l.Contains("별빛 아래 우리"));
            var item = lines.Take(at).Last(l => l.Contains("▸") && !l.Contains("row")).Trim();
            h.Device.Tap(item.Substring(1, item.IndexOf(']') - 1));
            await h.Output("video: star01");

            h.Device.Back();
            await h.Tap("메뉴");
            await h.Tap("번개 장터");
            await h.Tap("trade_floating.png");
            await h.Screen("== TradeCreatePage");
            var renderers = await DeviceBus.Invoke(() => Platform.Shown(Application.Current.MainPage).Descendants()
                .Where(e => e is Entry || e is Editor || e is Picker).Select(e => Platform.GetRenderer((VisualElement)e)).ToList());
            Assert.Contains(renderers, r => r is EntrysRenderer x && x.Control.BackgroundColor.A == 0);
            Assert.Contains(renderers, r => r is EditorsRenderer x && x.Control.BackgroundColor.A == 0);
            Assert.Contains(renderers, r => r is PickersRenderer x && x.Control.BackgroundColor.A == 0);
        }

        // GetOAuthProfile asks the Obnenix sign-in first; cancelled there, or its profile request
        // failed, it answers with the Facebook account signed in at the device. OAuthLogout ends the
        // Facebook sign-in; then, Obnenix cancelled, there is no profile.
        [Fact]
        public async Task OAuthProfile_ObnenixThenFacebook_AndLogout()
        {
            await using var h = await Harness.StartAsync();
            await h.Tap("intro_button_facebook");
            await h.Screen("account-facebook");
            h.Device.Account("fb77 페북 회원 fb@example.com");
            await h.Screen("== JoinPage");

            var facebook = GetOAuthProfile();
            await h.Screen("account-obnenix");
            h.Device.Account(null);
            var profile = Assert.IsType<Project.App.Mobile.Models.FacebookUserProfile>(await facebook);
            Assert.Equal(("fb77", "fb@example.com", "페북 회원"), (profile.Id, profile.Email, profile.Nickname));

            Com.Obnenix.Usermgmt.UserManagement.FailNextMeForTest("네트워크 오류");
            var failed = GetOAuthProfile();
            await h.Screen("account-obnenix");
            h.Device.Account("42 오브 ob@example.com");
            Assert.IsType<Project.App.Mobile.Models.FacebookUserProfile>(await failed);

            var obnenix = GetOAuthProfile();
            await h.Screen("account-obnenix");
            h.Device.Account("42 오브 ob@example.com");
            var other = Assert.IsType<Project.App.Mobile.Models.ObnenixUserProfile>(await obnenix);
            Assert.Equal(("42", "ob@example.com", "오브"), (other.Id, other.Email, other.Nickname));

            Project.App.Mobile.App.DeviceHandler.OAuthLogout();
            Assert.Null(Xamarin.Facebook.AccessToken.CurrentAccessToken);
            var none = GetOAuthProfile();
            await h.Screen("account-obnenix");
            h.Device.Account(null);
            Assert.Null(await none);
        }

        static async Task<Project.App.Mobile.Interfaces.IOAuthUserProfile> GetOAuthProfile()
        {
            var task = await DeviceBus.Invoke(() => Project.App.Mobile.App.DeviceHandler.GetOAuthProfile());
            return await task.WaitAsync(Harness.Wait);
        }

        static async Task Until(Func<bool> done)
        {
            var end = DateTime.UtcNow + Harness.Wait;
            while (!done())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException();
                await Task.Delay(100);
            }
        }
    }
}
