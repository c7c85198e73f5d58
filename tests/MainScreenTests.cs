using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Project.App.Mobile.Apis;
using Project.App.Mobile.Handlers;
using StandIn.ApiServer;
using Xunit;

namespace Project.Tests
{
    public class MainScreenTests
    {
        /// <summary>
        /// Counts list entries drawn as "▸ row N"; a screen listing the first page of tickets gives
        /// 20.
        /// </summary>
        static int Rows(string screen) => Regex.Matches(screen, @"▸ row \d+").Count;

        /// <summary>
        /// Formats a date relative to today as yyyy.MM.dd, the form the filter's date buttons show;
        /// Day(7) is a week from today.
        /// </summary>
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy.MM.dd");

        /// <summary>
        /// Polls the condition every 50 ms on the test's thread, so callers that read server state
        /// take State.Gate inside it; it throws TimeoutException once Harness.Wait (20 s) has
        /// passed.
        /// </summary>
        static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Harness.Wait;
            while (!condition())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException();
                await Task.Delay(50);
            }
        }

        /// <summary>The main screen with the start-up popups closed (by their button).</summary>
        static async Task<Harness> OpenMain(ServerOptions options = null)
        {
            // StartSignedInAsync keeps the server's default popups, so two of them must be closed
            // before the main screen is free.
            var h = await Harness.StartSignedInAsync(options);
            await h.Tap("닫기");
            // Waits for the second popup's text before tapping "닫기" again, so that tap reaches the
            // next popup.
            await h.Screen("지금 응모해");
            h.Device.Tap("닫기");
            // Waits for the page header with no popup section, so tests start on a bare main
            // screen.
            await h.Device.WaitForScreenAsync(s => s.StartsWith("== MainPage") && !s.Contains("== popup"), Harness.Wait);
            return h;
        }

        /// <summary>
        /// The pattern needs whitespace after the state word, so only the full label following "푸시
        /// 알림" is matched.
        /// </summary>
        static Task<string> PushShows(Harness h, string onOff) =>
            h.Device.WaitForScreenAsync(s => Regex.IsMatch(s, @"푸시 알림\s+" + onOff + @"\s"), Harness.Wait);

        /// <summary>
        /// The left menu's "공지사항" item is absent only while the menu is closed.
        /// </summary>
        static Task<string> MainWithMenuClosed(Harness h) =>
            h.Device.WaitForScreenAsync(s => s.StartsWith("== MainPage") && !s.Contains("공지사항"), Harness.Wait);

        // Start-up: points after the check-in, the toast, two MainSlide adverts, the first 20 tickets,
        // then the popups one after another, closed by button, back and a background tap.
        [Fact]
        public async Task StartUp_ShowsPointsCheckInAdvertsTicketsAndPopupsInTurn()
        {
            // The server's Clock reads this captured variable, so moving it forward below moves
            // the server to the next day.
            var now = DateTime.Now;
            await using var h = await Harness.StartSignedInAsync(new ServerOptions
            {
                Clock = () => now,
                Configure = s => s.MainPopups.Add(new MainPopup { Id = 3, Content = "세 번째 팝업" }),
            });
            var screen = await h.Screen("== popup MainPopupPage");
            // 105 is the 100 points StartSignedInAsync gives the member plus the 5-point daily
            // check-in.
            Assert.Contains("보유 물고기 105개", screen);
            Assert.Contains("carousel, slide 1 of 2", screen);
            Assert.Equal(20, Rows(screen));
            // Searches only from the popup section onward, so the picture found is the popup's,
            // not a ticket's.
            Assert.Contains("/uploads/poster.png", screen.Substring(screen.IndexOf("== popup")));
            await h.Output("toast: 출석체크 물고기가 5 지급되었습니다.");

            // The three popups are closed in turn by their button, by Back and by a tap outside
            // the popup.
            h.Device.Tap("닫기");
            await h.Screen("지금 응모해");
            h.Device.Back();
            await h.Screen("세 번째 팝업");
            h.Device.Tap("(outside the popup)");
            await h.Device.WaitForScreenAsync(s => !s.Contains("== popup"), Harness.Wait);

            // once a day: the same day credits nothing, the next day credits again
            string key;
            // Members is read under Gate, the same lock the other tests take around server state.
            lock (h.Server.State.Gate) key = h.Server.State.Members.Single().ApiKey;
            using var server = new ServerHandler();
            var again = await server.GetAsync<ResultGetAppInitData>("/api/Init/GetInitData", new { ApiKey = key, OS = "Android" });
            // A second call on the same day credits 0 and leaves 105; after the clock moves a day,
            // 5 more give 110.
            Assert.Equal((0, 105), (again.DailyPoint, again.Point));
            now = now.AddDays(1);
            var next = await server.GetAsync<ResultGetAppInitData>("/api/Init/GetInitData", new { ApiKey = key, OS = "Android" });
            Assert.Equal((5, 110), (next.DailyPoint, next.Point));
            // The direct server calls raise no toast on the device, so the only check-in toast is
            // the one from start-up.
            Assert.Single(h.Device.Outputs, o => o.StartsWith("toast: 출석체크"));
        }

        // Category tabs fetch their type; "all" pages by 20 with the more button while a page is full.
        [Fact]
        public async Task CategoryTabs_AndMore_ListTheirTickets()
        {
            await using var h = await OpenMain();
            // Each tuple gives the tab, its expected row count and one title it must show; every
            // count is under 20, so no more button appears.
            foreach (var (tab, count, one) in new[] { ("영화", 8, "첫눈"), ("연극", 6, "바람의 섬"), ("전시", 5, "공룡 대탐험"), ("기타", 5, "판소리 한마당") })
            {
                h.Device.Tap(tab);
                var s = await h.Device.WaitForScreenAsync(x => x.Contains(one) && Rows(x) == count, Harness.Wait);
                Assert.DoesNotContain("더보기", s);
            }
            Assert.DoesNotContain("별빛 아래 우리", h.Device.Screen());

            h.Device.Tap("전체");
            // The "all" tab's full first page of 20 shows the more button; the next page brings
            // the total to 24.
            await h.Device.WaitForScreenAsync(x => Rows(x) == 20 && x.Contains("더보기"), Harness.Wait);
            h.Device.Tap("더보기");
            var all = await h.Device.WaitForScreenAsync(x => Rows(x) == 24, Harness.Wait);
            // The second page held only 4 tickets, fewer than 20, so the button is gone.
            Assert.DoesNotContain("더보기", all);
            Assert.Contains("섬의 춤", all);
        }

        // Filter: a preset and an area narrow the list, then the start and end pickers (date dialogs
        // at the device); closing the popup (a double tap) leaves the list as it was.
        [Fact]
        public async Task Filter_PresetAreaAndPickersNarrowList_CloseKeepsIt()
        {
            await using var h = await OpenMain();
            await h.Tap("필터");
            await h.Tap("이번주");
            h.Device.Tap("서울");
            h.Device.Tap("찾기");
            // The weekly preset together with the area 서울 leaves 5 tickets.
            var s = await h.Device.WaitForScreenAsync(x => !x.Contains("== popup") && Rows(x) == 5, Harness.Wait);
            Assert.DoesNotContain("한여름 밤의 꿈", s);
            Assert.DoesNotContain("여름의 끝", s);

            await h.Tap("필터");
            // Tapping the start date opens a date dialog, answered with today + 4; the end date
            // (Day(7)) is then answered with the same day, giving a one-day range.
            await h.Tap(Day(0));
            await h.Screen("date: ");
            h.Device.Answer(DateTime.Today.AddDays(4).ToString("yyyy-MM-dd"));
            await h.Screen(Day(4));
            h.Device.Tap(Day(7));
            await h.Screen("date: ");
            h.Device.Answer(DateTime.Today.AddDays(4).ToString("yyyy-MM-dd"));
            // Waits until the old end date is replaced, so "찾기" searches the new range.
            await h.Device.WaitForScreenAsync(x => !x.Contains(Day(7)), Harness.Wait);
            h.Device.Tap("찾기");
            s = await h.Device.WaitForScreenAsync(x => !x.Contains("== popup") && Rows(x) == 1, Harness.Wait);
            Assert.Contains("거리의 악사", s);

            await h.Tap("필터");
            var popup = await h.Screen("== popup");
            // The close button's number is taken from the popup section only, then tapped twice.
            var close = Regex.Match(popup.Substring(popup.IndexOf("== popup")), @"\[(\d+)\] button ""닫기""").Groups[1].Value;
            h.Device.Tap(close);
            h.Device.Tap(close);
            await h.Device.WaitForScreenAsync(x => !x.Contains("== popup"), Harness.Wait);
            await Task.Delay(700); // a search would refetch after 500 ms
            // The list still holds the single row from the one-day search.
            Assert.Equal(1, Rows(h.Device.Screen()));
        }

        // Left menu: each item opens its screen; the push toggle flips the server's flag and the
        // switch shows it.
        [Fact]
        public async Task LeftMenu_OpensEachScreen_PushToggleFlipsServerSetting()
        {
            await using var h = await OpenMain();
            // Each pair is a menu item and the page header its screen shows.
            var items = new[] { ("공지사항", "NoticeListPage"), ("보유티켓", "MyTicketPage"), ("정보 수정", "MemberPage"), ("관람 인증", "AttendanceListPage"),
                ("번개 장터", "TradeListPage"), ("행운의 룰렛", "RoulettePage"), ("고객센터", "FAQPage"), ("제휴문의", "PartnerQnaCreatePage"), ("물고기 충전", "PurchasePage") };
            foreach (var (item, page) in items)
            {
                // Before each tap, waits for the main screen with the menu closed, since Back from
                // the opened page returns here.
                await MainWithMenuClosed(h);
                h.Device.Tap("메뉴");
                await h.Tap(item);
                await h.Screen("== " + page);
                h.Device.Back();
            }

            await MainWithMenuClosed(h);
            h.Device.Tap("메뉴");
            var state = h.Server.State;
            Member member;
            // Keeps the member object itself, so the polls below read its IsReceivePush flag under
            // the lock.
            lock (state.Gate) member = state.Members.Single();
            await PushShows(h, "ON");
            h.Device.Tap("푸시 알림");
            await PushShows(h, "OFF");
            await Until(() => { lock (state.Gate) return !member.IsReceivePush; });
            h.Device.Tap("푸시 알림");
            await PushShows(h, "ON");
            await Until(() => { lock (state.Gate) return member.IsReceivePush; });
        }

        // Adverts: an http link opens the browser; a ticket id (the second slide) opens that ticket.
        [Fact]
        public async Task AdvertTap_OpensBrowserOrTicket()
        {
            await using var h = await OpenMain();
            // The first slide's banner carries an http link, so the device reports a browser
            // opening.
            h.Device.Tap("image " + h.Server.BaseUrl + "/uploads/banner.png");
            await h.Output("browser: https://event.example/spring");

            // Index 1 picks the second slide, whose link is a ticket id.
            h.Device.Pick("carousel", 1);
            await h.Screen("slide 2 of 2");
            h.Device.Tap("image " + h.Server.BaseUrl + "/uploads/poster.png");
            var s = await h.Screen("== TicketDetailPage");
            Assert.Contains("별빛 아래 우리", s);
        }

        // Back: closes an open menu, else asks; "취소" stays, "종료" ends the app.
        [Fact]
        public async Task Back_ClosesMenuThenAsksToExit()
        {
            await using var h = await OpenMain();
            h.Device.Tap("메뉴");
            await h.Screen("공지사항");
            h.Device.Back();
            await MainWithMenuClosed(h);

            h.Device.Back();
            await h.Screen("앱을 종료하시겠습니까?");
            h.Device.Answer("취소");
            // Waiting ends once the dialog is answered; the app must still be running after "취소".
            await h.Device.WaitForScreenAsync(x => !x.Contains("-- waiting --"), Harness.Wait);
            Assert.False(h.Device.Finished);
            h.Device.Back();
            await h.Screen("앱을 종료하시겠습니까?");
            h.Device.Answer("종료");
            await h.Output("finished: the app has ended");
        }

        // The filter's presets: 오늘 today–today, 이번주 +7, 다음주 +14, 전체 +100 years; the
        // server's range includes both ends.
        [Fact]
        public async Task FilterPresets_SetDateRanges_ServerRangeIsInclusive()
        {
            await using var h = await OpenMain();
            await h.Tap("필터");
            // Each preset with the end date it should set; the start date stays today in every
            // case.
            foreach (var (preset, end) in new[] { ("오늘", Day(0)), ("이번주", Day(7)), ("다음주", Day(14)), ("전체", DateTime.Today.AddYears(100).ToString("yyyy.MM.dd")) })
            {
                // the first such button of the screen: the page's tab "전체" is no button
                h.Device.Tap(Regex.Match(h.Device.Screen(), @"\[(\d+)\] button """ + preset + "\"").Groups[1].Value);
                var s = await h.Screen("button \"" + end + "\"");
                Assert.Contains("button \"" + Day(0) + "\"", s);
            }

            using var server = new ServerHandler();
            var day3 = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd");
            // Asks for a range whose start and end are the same day, three days ahead; both
            // tickets on that day come back.
            var list = await server.GetAsync<ResultGetTicketList>("/api/Ticket/GetTicketList", new { StartDate = day3, EndDate = day3, Skip = 0 });
            Assert.Equal(new[] { "별빛 아래 우리", "작은 방의 기적" }, list.Tickets.Select(t => t.Subject).OrderBy(x => x));
        }

        // More button: shown only when exactly 20 came; a full last page shows it once more and
        // that tap adds nothing and hides it.
        [Fact]
        public async Task MoreButton_ShownOnlyAfterFullPage()
        {
            await using var h = await OpenMain(new ServerOptions
            {
                Configure = s =>
                {
                    // 16 extra tickets make 40 in all: two full pages of 20.
                    for (int i = 0; i < 16; i++)
                        s.Tickets.Add(new Ticket { Id = 100 + i, Type = 3, Area = "서울", Subject = "추가 공연 " + i, ShowTime = DateTime.Today.AddDays(20) });
                },
            });
            // The first page shows 20; the second tap gets a full page of 20, so the button shows
            // once more.
            h.Device.Tap("더보기");
            await h.Device.WaitForScreenAsync(x => Rows(x) == 40 && x.Contains("더보기"), Harness.Wait);
            // The third page is empty: the list stays at 40 and the button is hidden.
            h.Device.Tap("더보기");
            var s = await h.Device.WaitForScreenAsync(x => !x.Contains("더보기"), Harness.Wait);
            Assert.Equal(40, Rows(s));
        }
    }
}
