/*
 * Tests the ticket detail page, draws, comments, the won and liked lists, the roulette and
 * purchases, mostly by tapping through the app after Start signs in and closes the start-up
 * popups. To fix outcomes, tests set DrawWinRate or RouletteWeights in ServerOptions, or change
 * them in the running server's Settings under the Gate lock between steps. TapAt taps the numbered
 * element at or above a line of text, so taps don't rely on fixed numbers. The last test bypasses
 * the app: it posts JSON with a settable Clock to check points, the cooldown and the return
 * deadline.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Project.App.Mobile.Pages.TicketDetail;
using StandIn.ApiServer;
using Xamarin.Forms;
using Xunit;

namespace Project.Tests
{
    public class TicketTests
    {
        // The ticket loads with its video cued; like (the count and the liked tab follow), share, slide image.
        // A ticket whose picture isn't an image and whose video link has no v= opens without an error.
        [Fact]
        public async Task TicketDetail_LikeShareSlideImageAndVideo()
        {
            // Tickets[3] is changed before anything is served, so its detail page receives bytes
            // that aren't an image and a video link without v=.
            await using var h = await Start(new ServerOptions
            {
                Configure = s => { s.Tickets[3].Images = new() { s.Store(Encoding.UTF8.GetBytes("그림 아님")) }; s.Tickets[3].VideoUrl = "https://video.example/shorts/sea04"; },
            });
            await TapAt(h, "바다의 노래");
            await h.Screen("해운대 시네마");
            // The detail page is the last entry on the navigation stack. Its background view holds
            // the raw bytes once they arrive.
            var page = (ContentPage)Application.Current.MainPage.Navigation.NavigationStack.Last();
            var background = ((Grid)page.Content).Children.OfType<TicketDetailBackgroundView>().Single();
            // Waits until the bytes have arrived. The screen check that follows comes after the
            // paint, so any paint error is already in Outputs.
            await h.Device.WaitForScreenAsync(_ => background.BGRawBuffer != null, Harness.Wait);
            await h.Screen("해운대 시네마"); // once more, after the paint of those bytes
            Assert.DoesNotContain(h.Device.Outputs, x => x.StartsWith("error"));
            h.Device.Back();

            await TapAt(h, "여름의 끝");
            await h.Screen("수원 시네마");
            await h.Output("video: summer03");
            // Counting numbered elements up from the LIKE line: skip 1 is the like button, skip 0
            // opens the poster in the browser, and skip 2 opens the event link.
            await TapAt(h, "LIKE", 1);
            await h.Screen("TIME\n  1\n");
            await TapAt(h, "LIKE");
            await h.Output("browser: " + h.Server.BaseUrl + "/uploads/poster.png");
            await TapAt(h, "LIKE", 2);
            await h.Output("browser: https://event.example/summer-end");

            h.Device.Back();
            await h.Tap("메뉴");
            await h.Tap("보유티켓");
            await h.Tap("관심티켓");
            await h.Tap("여름의 끝");
            // Unliking from the liked tab puts the count back to 0. After Back, the ticket drops
            // out of the liked list.
            await TapAt(h, "LIKE", 1);
            await h.Screen("TIME\n  0\n");
            h.Device.Back();
            await h.Device.WaitForScreenAsync(s => s.Contains("관심티켓") && !s.Contains("여름의 끝"), Harness.Wait);
        }

        // A loss starts the countdown; a draw during it asks first; a win lowers the count and charges;
        // too few points opens the purchase screen; a preview ticket opens its web link.
        [Fact]
        public async Task Draw_LossCountdownWinTooFewPointsAndPreview()
        {
            // 0 points plus the 5 added at start gives 5. The screen later shows 3, so the loss
            // and the win together cost one charge of 2.
            await using var h = await Start(new ServerOptions { DrawWinRate = 0 }, point: 0);
            await TapAt(h, "별빛 아래 우리");
            await TapAt(h, "티켓정보");
            await h.Screen("아쉽습니다!");
            await h.Tap("닫기");
            // The countdown is already running below 90 minutes, so only the minutes prefix is
            // matched.
            await h.Screen("재응모 대기시간 - 89:");

            // Changing the rate in the running server makes the next draw win without a restart.
            lock (h.Server.State.Gate) h.Server.State.Settings.DrawWinRate = 1;
            await TapAt(h, "티켓정보");
            await h.Screen("응모시 2물고기가 소진됩니다");
            await h.Tap("응모하기");
            await h.Tap("확 인");
            // The win lowers the remaining count to 4.
            await h.Screen("남은수량\n  4\n");
            h.Device.Back();
            await h.Screen("보유 물고기 3개");

            // With 3 points this draw opens the purchase page instead of drawing.
            await TapAt(h, "거리의 악사");
            await TapAt(h, "티켓정보");
            await h.Screen("== PurchasePage");
            h.Device.Back();
            await h.Screen("블루 아트홀");
            h.Device.Back();
            // The preview ticket's draw button opens its web link instead.
            await TapAt(h, "마지막 항해");
            await TapAt(h, "티켓정보");
            await h.Output("browser: https://event.example/preview/last-voyage");
        }

        // The comment list, adding one (its reward toasted and added), deleting one's own after the confirm.
        [Fact]
        public async Task Comments_ListAddWithRewardAndDeleteOwn()
        {
            // A comment by another member on ticket 1 must stay after the signed-in member deletes
            // its own.
            await using var h = await Start(new ServerOptions
            {
                Configure = s => s.TicketComments.Add(s.Author(new TicketComment { TicketId = 1, Content = "꼭 보고 싶어요" }, s.AddMember("관람객"))),
            }, point: 0);
            await TapAt(h, "별빛 아래 우리");
            await h.Tap("기대평");
            await h.Screen("꼭 보고 싶어요");
            // The editor's number is read from its screen line, then typed into.
            h.Device.Type(await At(h, "] editor"), "기대됩니다");
            await h.Tap("등록");
            await h.Output("toast: 기대평 등록으로 1 물고기가 적립되었습니다.");
            // 0 points, plus 5 added at start, plus the 1-point comment reward, gives 6.
            Assert.Equal(6, Points);

            // The element one further up from the editor line belongs to the comment just added.
            await TapAt(h, "] editor", 1);
            await h.Screen("해당 컨텐츠를 삭제하시겠습니까?");
            await h.Tap("삭제");
            await h.Device.WaitForScreenAsync(s => !s.Contains("기대됩니다") && s.Contains("꼭 보고 싶어요"), Harness.Wait);
            lock (h.Server.State.Gate) Assert.Single(h.Server.State.TicketComments);
        }

        // Won and liked tabs page by 20; a won ticket shows its voucher, likes, shares and is returned.
        [Fact]
        public async Task MyTickets_TabsMoreVoucherAndReturn()
        {
            // With win rate 1, each Apply wins, so the first 21 tickets are won: one more than a
            // page of 20.
            await using var h = await Start(new ServerOptions { DrawWinRate = 1 });
            var st = h.Server.State;
            WonTicket won;
            lock (st.Gate)
            {
                // Apply and the likes change server state directly under the Gate, without going
                // through the app.
                foreach (var t in st.Tickets.Take(21)) st.Apply(Me(h), t);
                // Liking only the tickets after the first three keeps ticket 3, 여름의 끝, out of the
                // liked list, and the wait below checks that.
                Me(h).Likes.AddRange(st.Tickets.Skip(3).Select(t => t.Id));
                won = st.WonTickets.Single(w => w.TicketId == 3);
            }
            await h.Tap("메뉴");
            await h.Tap("보유티켓");
            await h.Screen("당첨티켓");
            await h.Tap("더보기");
            // Row 21 shows only after More loads the second page.
            await h.Screen("▸ row 21");
            await h.Tap("관심티켓");
            await h.Device.WaitForScreenAsync(x => x.Contains("▸ row 20") && !x.Contains("여름의 끝"), Harness.Wait);
            await h.Tap("더보기");
            await h.Screen("▸ row 21");

            await h.Tap("당첨티켓");
            await h.Tap("여름의 끝");
            // The code and term come from the server's WonTicket for ticket 3.
            await h.Screen($"- 예매권 번호 : {won.Code}\n  - 사용기간 : {won.Term}\n  - 사용매수 : 2매");
            await TapAt(h, "LIKE", 1);
            await h.Screen("TIME\n  1\n");
            await TapAt(h, "LIKE", 2);
            await h.Output("share: https://event.example/summer-end");

            int before;
            lock (st.Gate) before = Me(h).Point;
            // The return control is the element at or above the usage-period notice line.
            await TapAt(h, "* 사용 기간이");
            await h.Screen("티켓 반환시 2물고기를 돌려받습니다.");
            await h.Tap("예");
            await h.Output("toast: 티켓을 반납 보상으로 2 물고기를 획득했습니다.");
            // The returned ticket leaves the won list, the app's points rise by 2, and the server
            // no longer holds the WonTicket.
            await h.Device.WaitForScreenAsync(x => x.Contains("당첨티켓") && x.Contains("마지막 항해") && !x.Contains("여름의 끝"), Harness.Wait);
            Assert.Equal(before + 2, Points);
            lock (st.Gate) Assert.DoesNotContain(st.WonTickets, w => w.TicketId == 3);
        }

        // The daily free spin stops on the prize's sector; the spin earned by ticket views; a paid spin;
        // too few points opens the purchase screen.
        [Fact]
        public async Task Roulette_DailyViewAndPaidSpins()
        {
            // All weight on the fourth entry, the 3-point prize. DailyPoint 0 keeps the start-up
            // points at 0.
            await using var h = await Start(new ServerOptions { RouletteWeights = new[] { 0, 0, 0, 1 }, Configure = s => s.Settings.DailyPoint = 0 }, point: 0);
            var st = h.Server.State;
            // The ticket view below raises the count from 9, which earns the view spin used by the
            // second tap.
            lock (st.Gate) Me(h).TicketViews = 9;
            await TapAt(h, "별빛 아래 우리");
            await h.Screen("== TicketDetailPage");
            h.Device.Back();
            await h.Tap("메뉴");
            await h.Tap("행운의 룰렛");

            await TapAt(h, "행운의 룰렛 TIP");
            await h.Output("toast: 3물고기에 당첨되셨습니다!!");
            var wheel = Application.Current.MainPage.Navigation.NavigationStack.Last().FindByName<View>("ctr_Roulette");
            // The fourth entry's sector leaves the wheel at 210 degrees, modulo 360.
            Assert.Equal(210, wheel.Rotation % 360);
            Assert.Equal(3, Points);

            // All weight on the first entry, the losing one, for the view spin.
            lock (st.Gate) st.Settings.RouletteWeights = new[] { 1, 0, 0, 0 };
            await TapAt(h, "행운의 룰렛 TIP");
            await h.Output("toast: 꽝!! 다음기회에...");
            lock (st.Gate) Assert.True(Me(h).ViewRouletteUsed);

            // All weight on the second entry, the 1-point prize. The paid spin costs 3, so 3 - 3 +
            // 1 = 1.
            lock (st.Gate) st.Settings.RouletteWeights = new[] { 0, 1, 0, 0 };
            await TapAt(h, "행운의 룰렛 TIP");
            await h.Tap("3개");
            await h.Output("toast: 1물고기에 당첨되셨습니다!!");
            Assert.Equal(1, Points);
            // With 1 point a paid spin is not affordable, so the purchase page opens.
            await TapAt(h, "행운의 룰렛 TIP");
            await h.Tap("3개");
            await h.Screen("== PurchasePage");
        }

        // The billing stand-in answers unpaid, so nothing is credited; a recorded purchase is credited
        // once, though restore sends its token again.
        [Fact]
        public async Task Purchase_UnpaidThenRecordedPurchaseCreditedOnce()
        {
            await using var h = await Start(point: 0);
            await h.Tap("메뉴");
            await h.Tap("물고기 충전");
            // Every product row is tapped and none is credited.
            foreach (var n in new[] { 350, 150, 70, 20, 7, 4, 1 }) await h.Tap($"물고기 {n}개 :");
            await h.Tap("결제오류 복구");
            await h.Output("toast: 복구할 결제정보가 없습니다.");

            CrossInAppBilling.RecordPurchaseForTest("item02", "token-7");
            await h.Tap("물고기 4개 :");
            await h.Output("toast: 결제되었습니다.");
            // Recording token-7 again makes restore send it a second time. The totals below show
            // it was credited only once.
            CrossInAppBilling.RecordPurchaseForTest("item02", "token-7");
            await h.Tap("결제오류 복구");
            await h.Output("toast: 미처리된 결제 1건이 처리되었습니다.");
            // The daily 5, then item02 as its row shows it: 4 fish and "+ 1개" extra.
            Assert.Equal(5 + 4 + 1, Points);
            // The server's count matches the app's 10.
            lock (h.Server.State.Gate) Assert.Equal(10, Me(h).Point);
        }

        // Too few points refuse a draw and a paid spin; the cooldown lasts 90 minutes and refuses a free
        // ticket; a won ticket can't be returned after its deadline.
        [Fact]
        public async Task Rules_TooFewPointsCooldownAndReturnDeadline()
        {
            var now = DateTime.Now;
            // The Clock closure reads now on each call, so changing now moves the server's time
            // without waiting.
            await using var server = await ApiServerHost.StartAsync(new ServerOptions { DrawWinRate = 0, RouletteWeights = new[] { 1, 0, 0, 0 }, Clock = () => now });
            // The member starts with 1 point, too few for a draw or a paid spin.
            var m = server.State.AddMember("응모자", 1);
            using var http = new HttpClient { BaseAddress = new Uri(server.BaseUrl) };
            async Task<JsonNode> Call(string path, object data) =>
                JsonNode.Parse(await (await http.PostAsJsonAsync("/api/" + path, data)).Content.ReadAsStringAsync());
            var key = m.ApiKey;

            Assert.Equal("보유 물고기가 부족합니다", (string)(await Call("Ticket/ApplyTiket", new { key, TicketId = 1 }))["Message"]);
            // The call without UsePoint is the free spin. The paid spin then fails for points.
            await Call("Roulette/GetRoulettePoint", new { key });
            Assert.Equal("보유 물고기가 부족합니다", (string)(await Call("Roulette/GetRoulettePoint", new { key, UsePoint = true }))["Message"]);

            lock (server.State.Gate) m.Point = 10;
            // At rate 0 the draw loses. The clock hasn't moved, so the full 01:30:00 cooldown
            // remains.
            Assert.False((bool)(await Call("Ticket/ApplyTiket", new { key, TicketId = 1 }))["IsApplySuccess"]);
            Assert.Equal("01:30:00", (string)(await Call("Ticket/GetTicketItem", new { key, TicketId = 1 }))["ApplyTime"]);
            await Call("Ticket/ApplyTiket", new { key, TicketId = 4 });
            Assert.Equal("재응모 대기시간이 남아있습니다.", (string)(await Call("Ticket/ApplyTiket", new { key, TicketId = 4 }))["Message"]);
            // After 90 minutes the cooldown is over, so ApplyTime is null.
            now = now.AddMinutes(90);
            Assert.Null((await Call("Ticket/GetTicketItem", new { key, TicketId = 1 }))["ApplyTime"]);

            lock (server.State.Gate) server.State.Settings.DrawWinRate = 1;
            Assert.True((bool)(await Call("Ticket/ApplyTiket", new { key, TicketId = 1 }))["IsApplySuccess"]);
            // Moving the clock 24 hours and one second past the win puts the return past its
            // deadline.
            now = now.AddHours(24).AddSeconds(1);
            Assert.Equal("반환 가능 시간이 지났습니다.", (string)(await Call("Ticket/ReturnTicket", new { key, TicketId = 1 }))["Message"]);
            // 10 less one 2-point charge leaves 8, so the refused return credits nothing.
            lock (server.State.Gate) Assert.Equal(8, m.Point);
        }

        /// <summary>
        /// The app's own copy of the member's points, separate from the server's.
        /// </summary>
        static int Points => Project.App.Mobile.App.AppData.MemberPoint;

        /// <summary>
        /// The member named 테스터, the one signed in by StartSignedInAsync. Callers take the Gate
        /// lock when reading its fields.
        /// </summary>
        static Member Me(Harness h) => h.Server.State.Members.First(m => m.Nickname == "테스터");

        // Signed in on the main screen, its two start-up popups closed.
        static async Task<Harness> Start(ServerOptions options = null, int point = 100)
        {
            // Closes the two popups in order, recognizing the second by its new-tickets text. If
            // anything fails, the harness is disposed before rethrowing, so its server and device
            // don't outlive the test.
            var h = await Harness.StartSignedInAsync(options, point: point);
            try
            {
                await h.Tap("닫기");
                await h.Screen("이번 주 신규 티켓");
                await h.Tap("닫기");
                await h.Device.WaitForScreenAsync(s => !s.Contains("== popup"), Harness.Wait);
                return h;
            }
            catch
            {
                await h.DisposeAsync();
                throw;
            }
        }

        // The number of the tappable thing nearest at or above the first line showing the text, skipping as many.
        static async Task<string> At(Harness h, string text, int skip = 0)
        {
            var lines = (await h.Screen(text)).Split('\n');
            // The scan goes upward from the first line containing the text. Screen has already
            // waited for that text, so FindIndex finds it.
            for (var at = Array.FindIndex(lines, l => l.Contains(text)); at >= 0; at--)
            {
                var m = Regex.Match(lines[at], @"^\s*\[(\d+)\]");
                // skip counts down once per numbered line. For example, skip 1 passes the nearest
                // [n] and returns the next one up.
                if (m.Success && skip-- == 0) return m.Groups[1].Value;
            }
            throw new InvalidOperationException("Nothing tappable at " + text);
        }

        static async Task TapAt(Harness h, string text, int skip = 0) => h.Device.Tap(await At(h, text, skip));
    }
}
