using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SkiaSharp;
using StandIn.ApiServer;
using Xunit;

namespace Project.Tests
{
    public class TradeAttendanceTests
    {
        // Trade list: buy tab, bar advert, 23 trades over two pages (the next page asked for when the
        // last row shows, skipping the trades shown, not the adverts) with an advert row after every
        // fifth trade (its row and picture tapped), sell tab, one's own trade beyond the first page
        // deleted after the confirm.
        [Fact]
        public async Task TradeList_TabsAdvertsAndDeleteOwn()
        {
            await using var h = await Start((s, me) =>
            {
                var other = s.AddMember("판매자");
                Trade(s, me, "내 거래");
                for (int i = 1; i <= 22; i++) Trade(s, other, "삽니다 " + i);
                Trade(s, other, "팝니다 자전거", 0);
            });
            await Open(h, "번개 장터");
            var screen = await h.Screen("내 거래");
            Assert.Equal(27, Rows(screen));
            Assert.Equal(new[] { "6", "12", "18", "24" }, Regex.Matches(screen, @"▸ row (\d+)\s+\[\d+\] image http[^\n]*banner\.png").Select(m => m.Groups[1].Value));
            Assert.Equal(Enumerable.Range(1, 22).Reverse().Select(i => "삽니다 " + i).Append("내 거래"), Regex.Matches(screen, @"<구매>\s+(.+)").Select(m => m.Groups[1].Value));
            Assert.Single(Regex.Matches(screen, "button \"삭제\""));

            Tap(h, @"\[(\d+)\] ▸ row 6");
            Tap(h, @"▸ row 6\s+\[(\d+)\]");
            await h.Output("browser: 9");
            Tap(h, @"\[(\d+)\] image [^\n]*banner\.png\s+\[\d+\] ▸\s+삽니다");
            await h.Output("browser: https://event.example/bar");

            await h.Tap("팝니다");
            screen = await h.Screen("팝니다 자전거");
            Assert.DoesNotContain("삽니다 1", screen);
            await h.Tap("삽니다");
            await h.Tap("삭제");
            await h.Screen("해당 거래를 삭제하시겠습니까?");
            Tap(h, @"\[(\d+)\] button ""삭제""");
            await h.Device.WaitForScreenAsync(x => !x.Contains("내 거래") && x.Contains("삽니다 5"), Harness.Wait);
            lock (h.Server.State.Gate) Assert.Equal(23, h.Server.State.Trades.Count);
            Assert.DoesNotContain(h.Device.Outputs, x => x.StartsWith("error"));
        }

        // Trade create: the camera refused while storage is denied, a camera file that is no picture
        // adds none, then a turned camera photo (resized and turned upright by the head) and a gallery
        // photo, the latter removed; the new trade shows in the sell tab with its thumbnail.
        [Fact]
        public async Task TradeCreate_PhotosFromCameraAndGallery()
        {
            await using var h = await Start();
            await Open(h, "번개 장터");
            await h.Tap("trade_floating.png");
            await h.Screen("거래등록");
            h.Device.Pick("선택하세요", 1);
            h.Device.Type("제목을", "자전거 팝니다");
            h.Device.Type("내용을", "거의 새것");
            Android.Support.V4.App.ActivityCompat.DenyNextForTest(Android.Manifest.Permission.WriteExternalStorage);
            await h.Tap("trade_pic.png");
            await h.Screen("actionsheet");
            h.Device.Answer("카메라");
            var notPicture = Path.Combine(h.DataDir, "note.jpg");
            File.WriteAllText(notPicture, "사진 아님");
            await AddPhoto(h, "카메라", notPicture, 0);
            await AddPhoto(h, "카메라", Jpeg(h.DataDir, 1000, 600, true), 1);
            await AddPhoto(h, "갤러리", Jpeg(h.DataDir, 300, 200), 2);
            Tap(h, @"\[(\d+)\] image \(picture\)");
            await h.Screen("선택한 이미지를 제외하시겠습니까?");
            h.Device.Answer("예");
            await Pictures(h, 1);
            await h.Tap("등록하기");
            await h.Tap("확 인");
            await h.Screen("== TradeListPage");
            await h.Tap("팝니다");
            var screen = await h.Screen("자전거 팝니다");
            lock (h.Server.State.Gate)
            {
                var trade = h.Server.State.Trades.Single();
                Assert.Equal((0, "거의 새것"), (trade.TradeType, trade.Content));
                using var photo = SKBitmap.Decode(h.Server.State.Uploads[Path.GetFileName(Assert.Single(trade.Images))]);
                Assert.Equal((480, 800), (photo.Width, photo.Height));
                Assert.Contains("image " + h.Server.BaseUrl + trade.Images[0], screen);
            }
            Assert.DoesNotContain(h.Device.Outputs, x => x.StartsWith("error"));
        }

        // Trade detail: images, a comment and its reply; a new comment and a reply take their places,
        // the count follows; a report (its button tapped twice as the popup closes) reaches the server.
        [Fact]
        public async Task TradeDetail_CommentsRepliesAndReport()
        {
            await using var h = await Start((s, me) =>
            {
                var other = s.AddMember("판매자");
                var t = Trade(s, other, "카메라 삽니다", 1, "/uploads/poster.png", "/uploads/banner.png");
                s.AddTradeComment(other, t, "판매자 답변", s.AddTradeComment(me, t, "내 질문", null).Id);
            });
            await Open(h, "번개 장터");
            await h.Tap("카메라 삽니다");
            var screen = await h.Screen("댓글 2개");
            Assert.Matches(@"image http[^\n]*poster\.png\s+\[\d+\] image http[^\n]*banner\.png\s+카메라 삽니다 내용", screen);

            h.Device.Type("댓글을 작성하세요", "새 댓글");
            await h.Tap("등록");
            await h.Screen("댓글 3개");
            await h.Tap("답글쓰기");
            await h.Screen("테스터님에게 댓글을 작성하세요");
            h.Device.Type("테스터님에게", "추가 질문");
            await h.Tap("등록");
            screen = await h.Screen("댓글 4개");
            Assert.Matches(new Regex("내 질문.*판매자 답변.*추가 질문.*새 댓글.*editor \"\"", RegexOptions.Singleline), screen);

            Tap(h, @"\[(\d+)\] image-button");
            await h.Tap("거래 사기");
            var report = Regex.Matches(h.Device.Screen(), @"\[(\d+)\] button ""신고하기""").Last().Groups[1].Value;
            h.Device.Tap(report);
            h.Device.Tap(report);
            await h.Output("toast: 해당 게시글이 신고되었습니다.");
            lock (h.Server.State.Gate) Assert.Equal(1, h.Server.State.TradeAlerts.Single().AlertType);
        }

        // Rule: only the writer deletes a trade.
        [Fact]
        public async Task TradeRules_OwnerOnlyDelete()
        {
            Trade theirs = null;
            string key = null;
            await using var h = await Start((s, me) =>
            {
                key = me.ApiKey;
                theirs = Trade(s, s.AddMember("판매자"), "거래");
            });
            using (var http = new HttpClient())
                Assert.Contains("\"Status\":false,\"Message\":\"본인이 작성한 글만 삭제할 수 있습니다.\"",
                    await http.GetStringAsync($"{h.Server.BaseUrl}/api/Trade/DeleteTrade?ApiKey={key}&TradeId={theirs.Id}"));
        }

        // Rule: a comment shows to the trade's and the comment's writers only; others see a placeholder.
        [Fact]
        public async Task TradeDetail_PrivateCommentsShownToWriterAndOwnerOnly()
        {
            await using var h = await Start((s, me) =>
            {
                var seller = s.AddMember("판매자");
                var third = s.AddMember("구경꾼");
                var theirs = Trade(s, seller, "남의 거래");
                var hidden = s.AddTradeComment(third, theirs, "남의 비밀", null);
                s.AddTradeComment(seller, theirs, "판매자 답", hidden.Id);
                s.AddTradeComment(me, theirs, "내 댓글", null);
                s.AddTradeComment(third, Trade(s, me, "내 거래"), "구경꾼 문의", null);
            });
            await Open(h, "번개 장터");
            await h.Tap("남의 거래");
            var screen = await h.Screen("댓글 3개");
            Assert.Contains("비밀 댓글입니다. 글 작성자만 볼 수 있습니다.", screen);
            Assert.Contains("내 댓글", screen);
            Assert.DoesNotContain("남의 비밀", screen);
            Assert.DoesNotContain("판매자 답", screen);

            h.Device.Back();
            await h.Tap("내 거래");
            screen = await h.Screen("구경꾼 문의");
            Assert.DoesNotContain("비밀 댓글", screen);
        }

        // Attendance list: ten posts, the rest through "more"; reopened, the screen has its own list.
        [Fact]
        public async Task AttendanceList_MoreAndEachOpeningItsOwnList()
        {
            await using var h = await Start((s, me) =>
            {
                for (int i = 1; i <= 9; i++) s.Attendances.Add(s.Author(new Attendance { Title = "후기 " + i, Content = "좋았어요" }, me));
            });
            await Open(h, "관람 인증");
            var screen = await h.Screen("AttendanceListPage");
            Assert.Equal(10, Rows(screen));
            await h.Tap("더보기");
            screen = await h.Screen("출석 게시판 오픈");
            Assert.Equal(11, Rows(screen));
            Assert.DoesNotContain("더보기", screen);

            h.Device.Back();
            await Open(h, "관람 인증");
            screen = await h.Screen("AttendanceListPage");
            Assert.Equal(10, Rows(screen));
            Assert.Contains("후기 9", screen);
        }

        // Attendance detail: the post with its picture and comments; a new comment joins them.
        [Fact]
        public async Task AttendanceDetail_PostImagesAndNewComment()
        {
            await using var h = await Start((s, me) =>
                s.AttendanceComments.Add(s.Author(new AttendanceComment { AttendanceId = s.Attendances[0].Id, Content = "멋져요" }, s.AddMember("관객"))));
            await Open(h, "관람 인증");
            await h.Tap("관람 인증 예시");
            var screen = await h.Screen("댓글 1개");
            Assert.Matches(@"관람 인증 예시\s+\[\d+\] image http[^\n]*poster\.png\s+공연을 보고", screen);
            Assert.Contains("멋져요", screen);

            h.Device.Type("댓글을 작성하세요", "저도 봤어요");
            await h.Tap("등록");
            screen = await h.Screen("댓글 2개");
            Assert.Matches(new Regex("멋져요.*저도 봤어요.*editor \"\"", RegexOptions.Singleline), screen);
            lock (h.Server.State.Gate) Assert.Equal("저도 봤어요", h.Server.State.AttendanceComments.Last().Content);
        }

        // Attendance post with a gallery photo (resized by the head); the list reloads, the post first.
        [Fact]
        public async Task AttendanceAppend_PostWithPhotoReloadsList()
        {
            await using var h = await Start();
            await Open(h, "관람 인증");
            await h.Tap("trade_floating.png");
            await h.Screen("관람 인증 등록");
            h.Device.Type("제목을", "뮤지컬 관람");
            h.Device.Type("내용을", "최고였어요");
            await AddPhoto(h, "갤러리", Jpeg(h.DataDir, 1200, 900), 1);
            await h.Tap("등록하기");
            await h.Tap("확 인");
            var screen = await h.Device.WaitForScreenAsync(x => x.StartsWith("== AttendanceListPage") && x.Contains("뮤지컬 관람"), Harness.Wait);
            lock (h.Server.State.Gate)
            {
                var post = h.Server.State.Attendances.Single(a => a.Title == "뮤지컬 관람");
                using var photo = SKBitmap.Decode(h.Server.State.Uploads[Path.GetFileName(Assert.Single(post.Images))]);
                Assert.Equal((800, 600), (photo.Width, photo.Height));
                Assert.Matches(@"row 1\s+image " + Regex.Escape(h.Server.BaseUrl + post.Images[0]) + @"\s+뮤지컬 관람", screen);
            }
            Assert.Equal(3, Rows(screen));
        }

        static async Task<Harness> Start(Action<ServerState, Member> setup = null)
        {
            var h = await Harness.StartSignedInAsync(new ServerOptions { Configure = s => s.MainPopups.Clear() });
            var state = h.Server.State;
            lock (state.Gate) setup?.Invoke(state, state.Members.Last());
            return h;
        }

        static Trade Trade(ServerState s, Member m, string title, int type = 1, params string[] images)
        {
            var t = s.Author(new Trade { Title = title, Content = title + " 내용", TradeType = type, Images = images.ToList() }, m);
            s.Trades.Add(t);
            return t;
        }

        /// <summary>Opens a screen from the main screen's left menu (once the menu's last slide has ended).</summary>
        static async Task Open(Harness h, string menu)
        {
            await h.Device.WaitForScreenAsync(x => x.Contains("button \"메뉴\"") && !x.Contains("공지사항"), Harness.Wait);
            h.Device.Tap("메뉴");
            await h.Tap(menu);
        }

        /// <summary>Adds a photo from the camera or the gallery; then that many are shown.</summary>
        static async Task AddPhoto(Harness h, string from, string path, int count)
        {
            await h.Tap("trade_pic.png");
            await h.Screen("actionsheet");
            h.Device.Answer(from);
            await h.Screen("-- waiting --\n  photo");
            h.Device.Photo(path);
            await Pictures(h, count);
        }

        static Task Pictures(Harness h, int count) =>
            h.Device.WaitForScreenAsync(x => Regex.Matches(x, @"image \(picture\)").Count == count, Harness.Wait);

        static int Rows(string screen) => Regex.Matches(screen, "▸ row").Count;

        /// <summary>Taps the number the pattern's group captures, in its last match on the screen (a popup's over the page's).</summary>
        static void Tap(Harness h, string pattern) => h.Device.Tap(Regex.Matches(h.Device.Screen(), pattern).Last().Groups[1].Value);

        /// <summary>A JPEG file; turned adds EXIF orientation 6 (a quarter turn).</summary>
        static string Jpeg(string dir, int width, int height, bool turned = false)
        {
            using var bitmap = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(bitmap)) canvas.Clear(SKColors.Orange);
            var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
            if (turned)
                data = data.Take(2).Concat(new byte[] { 0xFF, 0xE1, 0, 34, 0x45, 0x78, 0x69, 0x66, 0, 0, 0x4D, 0x4D, 0, 42, 0, 0, 0, 8,
                    0, 1, 1, 0x12, 0, 3, 0, 0, 0, 1, 0, 6, 0, 0, 0, 0, 0, 0 }).Concat(data.Skip(2)).ToArray();
            var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
