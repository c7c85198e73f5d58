using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Project.App.Mobile.Pages.QNA;
using StandIn.ApiServer;
using StandIn.Device;
using Xamarin.Forms;
using Xunit;

namespace Project.Tests
{
    /// <summary>Notices, FAQ, the policy pages, the QnA and partner inquiries (issue #9).</summary>
    public class InfoPagesTests
    {
        // The seed's main popups would sit over every page; these tests go without them.
        static ServerOptions NoPopups(Action<ServerState> more = null) =>
            new ServerOptions { Configure = s => { s.MainPopups.Clear(); more?.Invoke(s); } };

        /// <summary>
        /// Tap waits for its text before tapping, so each step starts only after the screen before
        /// it has shown; the "== " line is the page header and confirms the page that opened.
        /// </summary>
        static async Task Open(Harness h, string menu, string page)
        {
            await h.Tap("메뉴");
            await h.Tap(menu);
            await h.Screen("== " + page);
        }

        /// <summary>
        /// This returns the first screen without the text, so asserts on it run after a popup has
        /// closed or loading has ended, never on an earlier snapshot.
        /// </summary>
        static Task<string> Gone(Harness h, string text) => h.Device.WaitForScreenAsync(s => !s.Contains(text), Harness.Wait);

        /// <summary>
        /// This is the member StartSignedInAsync created with its default nickname; Single throws
        /// if none or more than one has that name. Callers already holding Gate can call it,
        /// because C# lock is re-entrant on the same thread.
        /// </summary>
        static Member Me(Harness h)
        {
            lock (h.Server.State.Gate) return h.Server.State.Members.Single(m => m.Nickname == "테스터");
        }

        [Fact]
        public async Task Notices_PageOfTwentyThenMore_PopupLinkOpensBrowser()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await Open(h, "공지사항", "NoticeListPage");
            // The seed has 22 notices: the first batch of 20 shows "설 연휴 운영 안내" but not "당첨자 발표",
            // which only comes with the second batch.
            var screen = await h.Screen("설 연휴 운영 안내");
            Assert.Contains("row 20", screen);
            Assert.DoesNotContain("당첨자 발표", screen);

            await h.Tap("더보기");
            screen = await h.Screen("당첨자 발표");
            Assert.Contains("row 22", screen);
            // The second batch had 2 items, fewer than 20, so "더보기" must be gone once loading is
            // over.
            Assert.DoesNotContain("더보기", await Gone(h, "(loading…)"));

            await h.Tap("출석체크 이벤트");
            screen = await h.Screen("popup NoticeDetailPage");
            Assert.Contains("매일 접속하면 물고기를 드립니다.", screen);
            // The popup's link button carries the notice's keyword as its text, and tapping it
            // opens the link in the browser.
            await h.Tap("이벤트");
            await h.Output("browser: https://event.example/daily");
        }

        [Fact]
        public async Task Faq_MoreAnswerPopup_QnaFormAndPolicyPages()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await Open(h, "고객센터", "FAQPage");
            // FAQs page by 10, so the question that is checked lies past the first page.
            Assert.DoesNotContain("탈퇴는 어떻게 하나요?", await h.Screen("부가 정보를 입력하면"));
            await h.Tap("더보기");
            await h.Tap("탈퇴는 어떻게 하나요?");
            var screen = await h.Screen("1:1 문의로 요청해 주세요.");
            // The X in the popup's corner has no text: the first numbered element after its title.
            var popup = screen.Substring(screen.IndexOf("popup FAQDetailPage"));
            // The capture is the number in the first "[n] ▸" line after the popup title, and
            // Device.Tap takes that number in place of text.
            h.Device.Tap(Regex.Match(popup, @"\[(\d+)\] ▸").Groups[1].Value);
            // The seed has 12 FAQs, and the second page of 2 reports no more items, so "더보기" has
            // gone along with the popup.
            Assert.DoesNotContain("더보기", await Gone(h, "popup FAQDetailPage"));

            await h.Tap("1:1 문의하기");
            await h.Screen("== QnaCreatePage");
            // Back pops QnaCreatePage, so the next taps act on the page beneath it.
            h.Device.Back();
            await h.Tap("이용정보");
            await h.Tap("이용 약관");
            await h.Screen("제1조 (목적)");
            h.Device.Back();
            await h.Tap("개인 정보 처리방침");
            await h.Screen("1. 수집 항목: 닉네임");
        }

        [Fact]
        public async Task QnaCreate_ToastsEachEmptyField_SendsAndCloses()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await Open(h, "고객센터", "FAQPage");
            await h.Tap("1:1 문의하기");
            await h.Screen("== QnaCreatePage");
            // The validation checks email, then title, then content, and each tap toasts only the
            // first field still empty.
            h.Device.Tap("문의하기");
            await h.Output("toast: 이메일을 입력하세요");
            h.Device.Type("이메일을", "me@example.com");
            h.Device.Tap("문의하기");
            await h.Output("toast: 제목을 입력하세요");
            h.Device.Type("제목을", "응모 문의");
            h.Device.Tap("문의하기");
            await h.Output("toast: 내용을 입력하세요");
            h.Device.Type("내용을", "응모가 안 돼요");
            h.Device.Tap("문의하기");
            await h.Output("toast: 문의 내용이 등록되었습니다.");
            await h.Screen("== FAQPage");

            lock (h.Server.State.Gate)
            {
                var q = h.Server.State.Qnas.Single();
                // A form sent from the FAQ side is stored under the signed-in member's key with
                // the type "일반".
                Assert.Equal((Me(h).ApiKey, "일반", "me@example.com", "응모 문의", "응모가 안 돼요"), (q.ApiKey, q.Type, q.Email, q.Title, q.Content));
            }
        }

        [Fact]
        public async Task QnaList_OpensFromFaq_PullsToRefresh_RowOpensView_AddOpensForm()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await h.Screen("== MainPage");
            var key = Me(h).ApiKey;
            void Add(string title)
            {
                lock (h.Server.State.Gate)
                    h.Server.State.Qnas.Add(new Qna { IDX = h.Server.State.NextId(), ApiKey = key, Title = title, Content = title + " 내용", CreateDate = new DateTime(2024, 3, 5, 14, 7, 9) });
            }
            Add("첫 문의");
            await Open(h, "고객센터", "FAQPage");
            await h.Tap("문의내역");
            Assert.Contains("답변대기", await h.Screen("첫 문의"));

            Add("둘째 문의");
            // This runs on the device's main loop; the top of the navigation stack is the list
            // page just opened.
            var page = await DeviceBus.Invoke(() => (QnaListPage)Application.Current.MainPage.Navigation.NavigationStack.Last());
            // SendRefreshing stands in for a pull-to-refresh; the lambda returns 0 only to give
            // Invoke a result.
            await DeviceBus.Invoke(() => { ((IListViewController)page.FindByName<ListView>("ctr_ListView")).SendRefreshing(); return 0; });
            var screen = await h.Screen("row 2");
            // Both inquiries share one CreateDate, and the later one added is still expected above
            // the first.
            Assert.True(screen.IndexOf("둘째 문의") < screen.IndexOf("첫 문의"));

            await h.Tap("첫 문의");
            screen = await h.Screen("== QnaViewPage");
            // An inquiry with no answer shows the status "답변대기".
            Assert.Contains("상태: 답변대기", screen);
            Assert.Contains("작성일: 2024-03-05 14:07:09", screen);
            Assert.Contains("첫 문의 내용", screen);
            h.Device.Back();
            await h.Screen("== QnaListPage");
            // The list page's own "문의하기" button opens the same form as the FAQ page.
            h.Device.Tap("문의하기");
            await h.Screen("== QnaCreatePage");
        }

        [Fact]
        public async Task PartnerQna_ToastsEmptyFields_SendsAndCloses()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await Open(h, "제휴문의", "PartnerQnaCreatePage");
            h.Device.Tap("문의하기");
            await h.Output("toast: 이메일을 입력하세요");
            h.Device.Type("이메일을", "biz@example.com");
            // Email and title are both filled before the tap, so the next toast is about the
            // content.
            h.Device.Type("제목을", "제휴 제안");
            h.Device.Tap("문의하기");
            await h.Output("toast: 내용을 입력하세요");
            h.Device.Type("내용을", "공연 티켓을 제공하고 싶습니다");
            h.Device.Tap("문의하기");
            await h.Output("toast: 제휴 문의가 등록되었습니다.");
            // A partner inquiry sent closes the form back to the main page.
            await h.Screen("== MainPage");

            lock (h.Server.State.Gate)
            {
                var q = h.Server.State.PartnerQnas.Single();
                Assert.Equal(("biz@example.com", "제휴 제안", "공연 티켓을 제공하고 싶습니다"), (q.Email, q.Title, q.Content));
            }
        }

        // Notices: "더보기" stays while the last batch was a full 20, so exactly 20 takes one more
        // empty tap; the link button needs both a link and a keyword. FAQs page by 10 with HasMoreItems.
        [Fact]
        public async Task MoreAndLinkRules()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups(s =>
            {
                // This cuts the seed to exactly 20 notices, and the second one gets a blank
                // keyword.
                s.Notices.RemoveRange(20, s.Notices.Count - 20);
                s.Notices[1].Keyword = " ";
            }));
            await Open(h, "공지사항", "NoticeListPage");
            // The first batch is a full 20, so "더보기" is still there; the tap fetches 0, which
            // hides it and adds no row 21.
            await h.Tap("더보기");
            var screen = await h.Device.WaitForScreenAsync(s => !s.Contains("더보기") && !s.Contains("(loading…)"), Harness.Wait);
            Assert.Contains("row 20", screen);
            Assert.DoesNotContain("row 21", screen);

            await h.Tap("출석체크 이벤트");
            screen = await h.Screen("매일 접속하면");
            // The notice with the event link now has a blank keyword, and a link alone shows no
            // button.
            Assert.DoesNotContain("button", screen.Substring(screen.IndexOf("popup NoticeDetailPage")));

            using var http = new HttpClient();
            // The server is asked directly, with the offset parameter spelled in two cases: offset
            // 0 has more, while offset 10 returns the last 2 questions.
            Assert.Contains("\"HasMoreItems\":true", await http.GetStringAsync(h.Server.BaseUrl + "/api/FAQ/GetFAQList?Offset=0"));
            var last = await http.GetStringAsync(h.Server.BaseUrl + "/api/FAQ/GetFAQList?offset=10");
            Assert.Contains("\"HasMoreItems\":false", last);
            Assert.Equal(2, Regex.Matches(last, "\"Question\"").Count);
        }

        // Blank-looking fields are refused by the app and by the server; a refusal from the server
        // is toasted and the form stays with its text.
        [Fact]
        public async Task InquiryValidation_BlankRefused_ServerRefusalKeepsForm()
        {
            await using var h = await Harness.StartSignedInAsync(NoPopups());
            await Open(h, "제휴문의", "PartnerQnaCreatePage");
            h.Device.Type("이메일을", "biz@example.com");
            // A title of spaces only counts as empty for the app.
            h.Device.Type("제목을", "   ");
            h.Device.Type("내용을", "내용");
            h.Device.Tap("문의하기");
            await h.Output("toast: 제목을 입력하세요");

            // Once the member is gone, the next send is refused by the server, not by the app's
            // checks.
            lock (h.Server.State.Gate) h.Server.State.Members.Remove(Me(h));
            h.Device.Type("제목을", "제휴 제안");
            h.Device.Tap("문의하기");
            await h.Output("toast: 회원 정보를 찾을 수 없습니다.");
            // After the refusal the form stays open with the typed title.
            Assert.Contains("entry \"제휴 제안\"", await h.Screen("== PartnerQnaCreatePage"));

            using var http = new HttpClient();
            var key = h.Server.State.AddMember("검사", 0).ApiKey;
            // These posts skip the app, so the server's own checks see a blank title and an empty
            // content.
            var reply = await http.PostAsync(h.Server.BaseUrl + "/api/Qna/CreateQna", new FormUrlEncodedContent(new[]
                { Pair("ApiKey", key), Pair("Title", " "), Pair("Content", "내용") }));
            Assert.Contains("제목을 입력하세요.", await reply.Content.ReadAsStringAsync());
            reply = await http.PostAsync(h.Server.BaseUrl + "/api/PartnerQna/CreatePartnerQna", new FormUrlEncodedContent(new[]
                { Pair("ApiKey", key), Pair("Title", "제목"), Pair("Content", "") }));
            Assert.Contains("내용을 입력하세요.", await reply.Content.ReadAsStringAsync());
            // Neither refused post nor the earlier sends stored any inquiry.
            lock (h.Server.State.Gate) Assert.Empty(h.Server.State.Qnas.Concat<object>(h.Server.State.PartnerQnas));
        }

        /// <summary>
        /// This shortens the key-value pairs built for the form posts.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, string> Pair(string k, string v) => new(k, v);
    }
}
