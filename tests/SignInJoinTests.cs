/*
 * Runs sign-in, join and member editing through a Harness that starts the app on a device object
 * against a local API server. Each test checks the screen text and the server's member records.
 * Taps and picks act on the device, and awaited Screen and Output calls wait for the given text
 * before the test goes on. Server state is read under its Gate lock. The device's stored key is
 * read from a file in the harness data folder. The last test posts forms straight to the member
 * endpoints to check the nickname and join-point rules.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using StandIn.ApiServer;
using Xunit;

namespace Project.Tests
{
    public class SignInJoinTests
    {
        /// <summary>
        /// Reads the key the app saved under the harness data folder, so it can be compared with a
        /// member's ApiKey on the server.
        /// </summary>
        static string StoredKey(Harness h) => File.ReadAllText(Path.Combine(h.DataDir, "secure-storage", "apikey"));

        /// <summary>
        /// Single throws unless exactly one member has the nickname, so a duplicate or missing join
        /// fails the test here. The Gate lock keeps the read from overlapping the server's own
        /// updates.
        /// </summary>
        static Member Find(Harness h, string nickname)
        {
            lock (h.Server.State.Gate) return h.Server.State.Members.Single(m => m.Nickname == nickname);
        }

        /// <summary>
        /// Posts the fields url-encoded and parses the reply as JSON without checking the HTTP
        /// status. Refused calls are therefore judged by their Status and Message fields.
        /// </summary>
        static async Task<JsonElement> Call(Harness h, string path, Dictionary<string, string> form)
        {
            using var http = new HttpClient();
            var reply = await http.PostAsync(h.Server.BaseUrl + path, new FormUrlEncodedContent(form));
            return JsonDocument.Parse(await reply.Content.ReadAsStringAsync()).RootElement;
        }

        // Job 1: a stored key the server knows skips the sign-in buttons.
        [Fact]
        public async Task Start_KnownKey_OpensMainScreen()
        {
            // The 10 stored points show as 15, so 5 are added when the app starts.
            await using var h = await Harness.StartSignedInAsync(point: 10);
            var screen = await h.Screen("보유 물고기 15개");
            Assert.Contains("== MainPage", screen);
            Assert.DoesNotContain("intro_button", screen);
        }

        // Jobs 2 and 3: a new account opens the join screen prefilled from the profile; a known
        // one goes to the main screen with its key stored.
        [Theory]
        [InlineData("intro_button_obnenix", "account-obnenix", 1, "5001", "5002 새회원 new@example.com")]
        [InlineData("intro_button_facebook", "account-facebook", 2, "fb-1", "fb-2 새회원 new@example.com")]
        public async Task SignIn_NewAccountJoins_KnownAccountOpensMain(string button, string kind, int type, string knownId, string fresh)
        {
            // Captured inside Configure so that the key stored at the end can be compared with
            // this member's ApiKey.
            Member known = null;
            await using var h = await Harness.StartAsync(new ServerOptions
            {
                Configure = s => { known = s.AddMember("기존회원"); known.AccountType = type; known.AccountId = knownId; },
            });

            // The first pass answers the account prompt with an id the server doesn't know. The
            // join page then opens with the nickname and email of that answer filled in.
            await h.Tap(button);
            await h.Screen(kind);
            // The account answer holds the id, the nickname and the email, separated by spaces,
            // and both passes use that order.
            h.Device.Account(fresh);
            var join = await h.Screen("== JoinPage");
            Assert.Contains("entry \"새회원\"", join);
            Assert.Contains("entry \"new@example.com\"", join);

            // Back leaves the join page, so the same button can be tried again with the existing
            // member's id.
            h.Device.Back();
            await h.Tap(button);
            await h.Screen(kind);
            h.Device.Account(knownId + " 기존회원 old@example.com");
            await h.Screen("== MainPage");
            Assert.Equal(known.ApiKey, StoredKey(h));
        }

        // Job 4: terms required, the bonus popup (skip submits, confirm opens the extra tab), a
        // refused join toasted, a birth date that doesn't exist toasted, then a join with the
        // extra details: key stored, main screen alone.
        [Fact]
        public async Task Join_BothTabs_TermsPopupRefusal_ThenMainScreen()
        {
            // A member named 새회원 already exists, so the first join with that nickname must be
            // refused.
            await using var h = await Harness.StartAsync(new ServerOptions { Configure = s => s.AddMember("새회원") });
            await h.SignInObnenix("5003 새회원 new@example.com");
            await h.Screen("== JoinPage");

            // Submitting before agreeing only raises the terms toast. The agreement and the gender
            // follow.
            await h.Tap("가입완료");
            await h.Output("toast: 이용약관 및 개인정보 취급방침에 동의해야 합니다.");
            await h.Tap("동의합니다");
            await h.Tap("여자");
            await h.Tap("가입완료");
            // Skipping the bonus popup submits at once, and the server refuses the taken nickname.
            await h.Tap("건너뛰기");
            await h.Output("toast: 이미 사용중인 닉네임입니다.");

            await h.Tap("가입완료");
            // Confirming the popup opens the extra-details tab instead of submitting.
            await h.Tap("입력하기");
            await h.Screen("핸드폰");
            h.Device.Type("핸드폰 번호", "010-1234-5678");
            h.Device.Pick("선택하세요", 0);
            // Picker indexes are zero-based. Month 1 and day 29 give February 30, which is
            // refused. Later, month 2 and day 4 give March 5, which the final assertion checks.
            h.Device.Pick("년도", 10);
            h.Device.Pick("월", 1);
            h.Device.Pick("일", 29);
            await h.Tap("기본정보");
            // A free nickname replaces the taken one before the submit.
            h.Device.Type("닉네임을", "가입회원");
            h.Device.Tap("가입완료");
            await h.Output("toast: 생년월일을 확인해 주세요.");
            await h.Tap("부가정보");
            h.Device.Pick("월", 2);
            h.Device.Pick("일", 4);
            await h.Tap("기본정보");
            h.Device.Type("닉네임을", "가입회원");
            h.Device.Tap("가입완료");

            // 35 is the 30-point join credit plus the 5 added at start.
            await h.Screen("보유 물고기 35개");
            var m = Find(h, "가입회원");
            Assert.Equal(m.ApiKey, StoredKey(h));
            // Gender 1 comes from the 여자 tap. 서울특별시 is the area at picker index 0.
            Assert.Equal((1, "5003", "서울특별시", 3, 5), (m.Gender, m.AccountId, m.Area, m.BirthDay.Value.Month, m.BirthDay.Value.Day));
            // Only MainPage is left on the navigation stack, so the intro and join pages are gone.
            Assert.IsType<Project.App.Mobile.Pages.Main.MainPage>(Assert.Single(Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack));
        }

        // Job 5: the member page loads the member, toasts a birth date that doesn't exist, and saves
        // the extra details and the switches; the join point is credited and shown in the points.
        [Fact]
        public async Task MemberPage_SavesDetails_CreditsJoinPoint()
        {
            // Starts with 100 points. The final 135 is 100, plus 5 added at start, plus the 30
            // join credit.
            await using var h = await Harness.StartSignedInAsync(point: 100);
            await h.Tap("메뉴");
            await h.Tap("정보 수정");
            Assert.Contains("닉네임(*)", await h.Screen("entry \"테스터\""));
            await h.Tap("부가정보");
            h.Device.Type("핸드폰 번호", "010-9999-0000");
            // Area index 8 is 경기도. Month index 1 with day index 30 gives February 31, which is
            // refused. Day index 0 then gives February 1, which is saved.
            h.Device.Pick("선택하세요", 8);
            h.Device.Pick("년도", 5);
            h.Device.Pick("월", 1);
            h.Device.Pick("일", 30);
            h.Device.Tap("switch on");
            h.Device.Tap("수정완료");
            await h.Output("toast: 생년월일을 확인해 주세요.");
            h.Device.Pick("일", 0);
            h.Device.Tap("수정완료");

            await h.Output("toast: 30물고기가 적립되었습니다.");
            await h.Screen("보유 물고기 135개");
            var m = Find(h, "테스터");
            // After the switch tap, the saved member has IsReceivePush false and the join credit
            // recorded.
            Assert.Equal(("010-9999-0000", "경기도", false, true, 135), (m.Phone, m.Area, m.IsReceivePush, m.IsReceivedJoinPoint, m.Point));
        }

        // Job 6: the terms and privacy spans of the join screen open the server's texts.
        [Fact]
        public async Task JoinScreen_TermsAndPrivacy_ShowServerText()
        {
            await using var h = await Harness.StartAsync();
            await h.SignInObnenix("5004 새회원 new@example.com");
            // Each span opens a text from the server. The test waits for a heading of the terms,
            // then of the privacy text.
            await h.Tap("이용약관");
            await h.Screen("제1조 (목적)");
            h.Device.Back();
            await h.Tap("개인정보 취급방침");
            await h.Screen("1. 수집 항목");
        }

        // Rules: a taken nickname is refused; the join point is credited once, whether the
        // details come with the join or with a later update.
        [Fact]
        public async Task Rules_TakenNicknameRefused_JoinPointOnce()
        {
            await using var h = await Harness.StartAsync(new ServerOptions { Configure = s => s.AddMember("있는닉") });
            // Phone, area and birthday are the extra details that earn the 30-point join credit.
            var details = new Dictionary<string, string> { ["Phone"] = "010-1111-2222", ["Area"] = "부산광역시", ["Birthday"] = "2000-01-02" };

            // The nickname is padded with spaces and is still refused, so the server compares it
            // after trimming.
            var taken = await Call(h, "/api/Member/MemberJoin", new Dictionary<string, string> { ["Nickname"] = " 있는닉 ", ["Email"] = "a@example.com" });
            Assert.False(taken.GetProperty("Status").GetBoolean());
            Assert.Equal("이미 사용중인 닉네임입니다.", taken.GetProperty("Message").GetString());

            // The details are copied and the nickname and email are added, so this join carries
            // the details and is credited at once.
            var withDetails = await Call(h, "/api/Member/MemberJoin", new Dictionary<string, string>(details) { ["Nickname"] = "상세", ["Email"] = "b@example.com" });
            var plain = await Call(h, "/api/Member/MemberJoin", new Dictionary<string, string> { ["Nickname"] = "나중", ["Email"] = "c@example.com" });
            Assert.Equal(30, Find(h, "상세").Point);
            Assert.Equal(0, Find(h, "나중").Point);

            // The updates run in order. The member credited at join gets nothing. The plain member
            // gets 30 on its first update and 0 on its second, so each member is credited once.
            foreach (var (join, expected) in new[] { (withDetails, false), (plain, true), (plain, false) })
            {
                var update = await Call(h, "/api/Member/MemberUpdate", new Dictionary<string, string>(details) { ["Key"] = join.GetProperty("ApiKey").GetString() });
                Assert.Equal(expected, update.GetProperty("IsReceivedJoinPoint").GetBoolean());
                Assert.Equal(expected ? 30 : 0, update.GetProperty("JoinPoint").GetInt32());
            }
            Assert.Equal(30, Find(h, "상세").Point);
            Assert.Equal(30, Find(h, "나중").Point);
        }
    }
}
