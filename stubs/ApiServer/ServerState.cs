// Stands in for the app's backend server: the state it keeps (seeded from seed.json, or loaded from
// the file it is kept in between runs) and the rules each endpoint follows. Every call runs under the
// state's lock (Gate).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace StandIn.ApiServer
{
    /// <summary>A business failure: answered as Status=false with this Korean message.</summary>
    public sealed class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
    }

    public sealed class ServerSettings
    {
        public int RandomSeed = 1;
        public int JoinPoint, DailyPoint, CommentPoint, RoulettePoint;
        public double DrawWinRate = 0.3;            // chance that a draw wins (0..1)
        public int CooldownMinutes = 90;            // wait after a losing draw
        public int ReturnHours = 24;                // a won ticket can be returned until win time + this
        public int TicketViewsForRoulette = 10;     // ticket views that earn the one extra spin
        public int[] RouletteWeights = { 40, 30, 20, 10 }; // weights of prizes 0, 1, 2, 3
        public Dictionary<string, int> Products = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed class Member
    {
        public string ApiKey, AccountId, Platform, Nickname, Email, Password, Thumbnail, Recommender, Phone, Area, OS, PushToken;
        public int AccountType, Gender, Point, TicketViews;
        public DateTime? BirthDay, LastDailyPoint, LastDailyRoulette;
        public bool IsReceivePush, IsReceiveEmail, IsReceivedJoinPoint, ViewRouletteGiven, ViewRouletteUsed;
        public DateTime CreateTime;
        public List<int> Likes = new List<int>();                                   // newest first
        public Dictionary<int, DateTime> Losses = new Dictionary<int, DateTime>();  // ticket id → last losing draw
    }

    public sealed class Ticket
    {
        public int Id, Type, ApplyPoint, TicketCount, TempTicketCount, LikeCount, ReturnPoint, Day, Per = 1;
        public string Area, Thumbnail, TicketTypeText, Subject, Place, Discription, DetailInformation, Grade, Hour, VideoUrl, WebLinkUrl, At, Term;
        public DateTime ShowTime, CreateTime;
        public List<string> Images = new List<string>();
    }

    public sealed class WonTicket
    {
        public int Id, TicketId, ReturnPoint;
        public string ApiKey, Code, Term, TicketCount;
        public DateTime CreateTime, ReturnTime;
    }

    public sealed class Advertisement { public int Id, Type; public string Image, Link; public DateTime CreateTime; }
    public sealed class MainPopup { public int Id; public string Url, Content; }
    public sealed class Notice { public string Title, Content, Keyword, Link; }
    public sealed class Faq { public int Id; public string Question, Answer; public DateTime CreateTime; }

    /// <summary>A comment or post author's view, kept with the item (nicknames never change).</summary>
    public class Authored { public int Id; public string ApiKey, Nickname, Thumbnail, Content; public DateTime CreateTime; }
    public sealed class TicketComment : Authored { public int TicketId; }
    public sealed class Trade : Authored { public int TradeType; public string Title; public List<string> Images = new List<string>(); }
    public sealed class TradeComment : Authored { public int TradeId; public int? ParentId; }
    public sealed class TradeAlert { public int Id, TradeId, AlertType; public string ApiKey, Comment; public DateTime CreateTime; }
    public sealed class Attendance : Authored { public string Title; public List<string> Images = new List<string>(); }
    public sealed class AttendanceComment : Authored { public int AttendanceId; }
    public sealed class Qna { public int IDX; public string ApiKey, Type, Title, Content, Email, Status = "답변대기"; public DateTime CreateDate; }
    public sealed class PartnerQna { public int Id; public string ApiKey, Email, Title, Content; public DateTime CreateTime; }
    public sealed class Purchase { public string ApiKey, Platform, PackageName, ProductId, PurchaseToken, TransactionDateUtc; public int Point; public DateTime CreateTime; }

    public sealed class ServerState
    {
        #region ■ 데이터 ■
        [JsonIgnore] public readonly object Gate = new object();
        [JsonIgnore] public Func<DateTime> Clock = () => DateTime.Now;
        [JsonIgnore] public DateTime Now => Clock();
        [JsonIgnore] public Random Random;
        public ServerSettings Settings = new ServerSettings();
        public string Terms, Privacy;
        public List<string> QnaCategories = new List<string>();
        public List<Member> Members = new List<Member>();
        public List<Ticket> Tickets = new List<Ticket>();
        public List<WonTicket> WonTickets = new List<WonTicket>();
        public List<Advertisement> Advertisements = new List<Advertisement>();
        public List<MainPopup> MainPopups = new List<MainPopup>();
        public List<Notice> Notices = new List<Notice>();
        public List<Faq> Faqs = new List<Faq>();
        public List<TicketComment> TicketComments = new List<TicketComment>();
        public HashSet<string> CommentRewards = new HashSet<string>();          // "key/ticketId" already rewarded
        public List<Trade> Trades = new List<Trade>();
        public List<TradeComment> TradeComments = new List<TradeComment>();
        public List<TradeAlert> TradeAlerts = new List<TradeAlert>();
        public List<Attendance> Attendances = new List<Attendance>();
        public List<AttendanceComment> AttendanceComments = new List<AttendanceComment>();
        public List<Qna> Qnas = new List<Qna>();
        public List<PartnerQna> PartnerQnas = new List<PartnerQna>();
        public List<Purchase> Purchases = new List<Purchase>();
        public List<string> RouletteLog = new List<string>();
        public Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        [JsonInclude] int nextId = 1000;
        public int NextId() => ++nextId;
        #endregion

        #region ■ 시드 ■
        sealed class Seed
        {
            public ServerSettings Settings;
            public string Terms, Privacy;
            public List<string> QnaCategories;
            public Dictionary<string, string> Files;
            public List<Ticket> Tickets;
            public List<Advertisement> Advertisements;
            public List<MainPopup> MainPopups;
            public List<Notice> Notices;
            public List<Faq> Faqs;
            public List<Attendance> Attendances;
        }

        /// <summary>Loads the seed (a path, else seed.json beside the assembly, else the embedded copy).</summary>
        public static ServerState Load(string seedPath = null, Func<DateTime> clock = null)
        {
            string text;
            var beside = Path.Combine(Path.GetDirectoryName(typeof(ServerState).Assembly.Location) ?? ".", "seed.json");
            if (seedPath != null) text = File.ReadAllText(seedPath);
            else if (File.Exists(beside)) text = File.ReadAllText(beside);
            else using (var reader = new StreamReader(typeof(ServerState).Assembly.GetManifestResourceStream("ApiServer.seed.json"))) text = reader.ReadToEnd();

            var seed = JsonSerializer.Deserialize<Seed>(text, new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var s = new ServerState();
            if (clock != null) s.Clock = clock;
            var now = s.Now;
            s.Settings = seed.Settings ?? new ServerSettings();
            s.Settings.Products = new Dictionary<string, int>(s.Settings.Products ?? new Dictionary<string, int>(), StringComparer.OrdinalIgnoreCase);
            s.Terms = seed.Terms ?? "";
            s.Privacy = seed.Privacy ?? "";
            s.QnaCategories = seed.QnaCategories ?? s.QnaCategories;
            foreach (var f in seed.Files ?? new Dictionary<string, string>()) s.Uploads[f.Key] = Convert.FromBase64String(f.Value);
            int id = 0;
            foreach (var t in seed.Tickets ?? new List<Ticket>())
            {
                if (t.Id == 0) t.Id = ++id; else id = t.Id;
                var at = TimeSpan.TryParse(t.At, out var a) ? a : TimeSpan.FromHours(19);
                t.ShowTime = now.Date.AddDays(t.Day) + at;
                t.CreateTime = now.AddDays(-t.Id);
                t.Thumbnail ??= "/uploads/poster.png";
                t.TicketTypeText ??= new[] { "영화", "연극", "전시", "공연" }[Math.Clamp(t.Type, 0, 3)];
                t.Grade ??= "전체관람가";
                t.Hour ??= "120분";
                t.DetailInformation ??= "당첨 후 마이 티켓에서 교환권 코드를 확인하고 현장 매표소에 제시해 주세요.";
                if (t.Images == null || t.Images.Count == 0) t.Images = new List<string> { t.Thumbnail };
                t.TempTicketCount = Math.Max(t.TempTicketCount, t.TicketCount);
                s.Tickets.Add(t);
            }
            s.Advertisements = seed.Advertisements ?? s.Advertisements;
            s.MainPopups = seed.MainPopups ?? s.MainPopups;
            s.Notices = seed.Notices ?? s.Notices;
            s.Faqs = seed.Faqs ?? s.Faqs;
            for (int i = 0; i < s.Faqs.Count; i++) { if (s.Faqs[i].Id == 0) s.Faqs[i].Id = i + 1; s.Faqs[i].CreateTime = now.Date.AddDays(-i); }
            foreach (var ad in s.Advertisements) ad.CreateTime = now.Date;
            foreach (var p in seed.Attendances ?? new List<Attendance>()) { p.Id = s.NextId(); p.CreateTime = now.AddHours(-s.Attendances.Count - 1); s.Attendances.Add(p); }
            var env = Environment.GetEnvironmentVariable("APISERVER_RANDOM_SEED");
            if (int.TryParse(env, out var envSeed)) s.Settings.RandomSeed = envSeed;
            s.Random = new Random(s.Settings.RandomSeed);
            return s;
        }
        #endregion

        #region ■ 보관 ■
        static readonly JsonSerializerOptions Kept = new JsonSerializerOptions { IncludeFields = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate };
        [JsonIgnore] public string StatePath;   // the file the state is kept in between runs; null: memory only
        string saved;

        /// <summary>Loads a state written by Save (its own data as it was); Random starts again from the settings' seed.</summary>
        public static ServerState Restore(string path, Func<DateTime> clock = null)
        {
            var s = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(path), Kept);
            if (clock != null) s.Clock = clock;
            s.Random = new Random(s.Settings.RandomSeed);
            return s;
        }

        /// <summary>Writes the state to StatePath when it differs from what was last written (under Gate).</summary>
        public void Save()
        {
            if (StatePath == null) return;
            var text = JsonSerializer.Serialize(this, Kept);
            if (text != saved) File.WriteAllText(StatePath, saved = text);
        }
        #endregion

        #region ■ 회원 ■
        public Member FindMember(string key) => string.IsNullOrWhiteSpace(key) ? null : Members.FirstOrDefault(x => x.ApiKey == key);

        public Member RequireMember(string key) => FindMember(key) ?? throw new ServerException("회원 정보를 찾을 수 없습니다. 다시 로그인해 주세요.");

        /// <summary>Creates a member (join); refuses a blank or taken nickname and an account joined before.</summary>
        public Member Join(Member m)
        {
            m.Nickname = m.Nickname?.Trim();
            if (string.IsNullOrWhiteSpace(m.Nickname)) throw new ServerException("닉네임을 입력하세요.");
            if (Members.Any(x => string.Equals(x.Nickname, m.Nickname, StringComparison.OrdinalIgnoreCase))) throw new ServerException("이미 사용중인 닉네임입니다.");
            if (m.AccountType == 0 && string.IsNullOrWhiteSpace(m.AccountId)) m.AccountId = m.Email;
            if (!string.IsNullOrWhiteSpace(m.AccountId) && Members.Any(x => x.AccountType == m.AccountType && string.Equals(x.AccountId, m.AccountId, StringComparison.OrdinalIgnoreCase)))
                throw new ServerException("이미 가입된 계정입니다.");
            m.ApiKey = Guid.NewGuid().ToString("N");
            m.CreateTime = Now;
            Members.Add(m);
            GrantJoinPoint(m);
            return m;
        }

        /// <summary>For tests: a member with a nickname and a balance.</summary>
        public Member AddMember(string nickname, int point = 0)
        {
            lock (Gate) { var m = Join(new Member { Nickname = nickname, IsReceivePush = true }); m.Point += point; return m; }
        }

        /// <summary>The join point, once, when phone, area and birthday are all given. Returns what was credited.</summary>
        public int GrantJoinPoint(Member m)
        {
            if (m.IsReceivedJoinPoint || string.IsNullOrWhiteSpace(m.Phone) || string.IsNullOrWhiteSpace(m.Area) || m.BirthDay == null) return 0;
            m.IsReceivedJoinPoint = true;
            m.Point += Settings.JoinPoint;
            return Settings.JoinPoint;
        }

        /// <summary>The daily check-in point, once per calendar day. Returns what was credited.</summary>
        public int GrantDailyPoint(Member m)
        {
            if (m.LastDailyPoint == Now.Date) return 0;
            m.LastDailyPoint = Now.Date;
            m.Point += Settings.DailyPoint;
            return Settings.DailyPoint;
        }
        #endregion

        #region ■ 티켓 ■
        public Ticket RequireTicket(int? id) => Tickets.FirstOrDefault(x => x.Id == id) ?? throw new ServerException("티켓 정보를 찾을 수 없습니다.");

        public IEnumerable<Ticket> FindTickets(int? type, DateTime? start, DateTime? end, string area)
            => Tickets.Where(t => (type == null || t.Type == type) && (start == null || t.ShowTime.Date >= start.Value.Date)
                && (end == null || t.ShowTime.Date <= end.Value.Date) && (string.IsNullOrWhiteSpace(area) || t.Area == area.Trim()));

        public WonTicket FindWon(Member m, int ticketId) => m == null ? null : WonTickets.FirstOrDefault(x => x.ApiKey == m.ApiKey && x.TicketId == ticketId);

        /// <summary>Time left of the member's wait after losing a draw of this ticket, or null.</summary>
        public TimeSpan? ApplyTimeLeft(Member m, Ticket t)
        {
            if (m == null || !m.Losses.TryGetValue(t.Id, out var lost)) return null;
            var left = lost.AddMinutes(Settings.CooldownMinutes) - Now;
            return left > TimeSpan.Zero ? TimeSpan.FromSeconds(Math.Ceiling(left.TotalSeconds)) : (TimeSpan?)null;
        }

        /// <summary>Counts a ticket view; the tenth view (first time only) earns one extra roulette spin.</summary>
        public void CountView(Member m)
        {
            if (m == null) return;
            m.TicketViews++;
            if (m.TicketViews >= Settings.TicketViewsForRoulette) m.ViewRouletteGiven = true;
        }

        /// <summary>
        /// A draw. A win charges ApplyPoint (as the app deducts it), lowers the counts and records the
        /// voucher; a loss is free and starts the cooldown. During the cooldown a free ticket is refused.
        /// </summary>
        public bool Apply(Member m, Ticket t)
        {
            if (FindWon(m, t.Id) != null) throw new ServerException("이미 당첨된 티켓입니다.");
            if (t.TicketCount <= 0) throw new ServerException("남은 티켓이 없습니다.");
            if (ApplyTimeLeft(m, t) != null && t.ApplyPoint <= 0) throw new ServerException("재응모 대기시간이 남아있습니다.");
            if (m.Point < t.ApplyPoint) throw new ServerException("보유 물고기가 부족합니다");
            if (Random.NextDouble() >= Settings.DrawWinRate)
            {
                m.Losses[t.Id] = Now;
                return false;
            }
            m.Point -= t.ApplyPoint;
            t.TicketCount--;
            t.TempTicketCount = Math.Max(0, t.TempTicketCount - 1);
            m.Losses.Remove(t.Id);
            WonTickets.Add(new WonTicket
            {
                Id = NextId(), TicketId = t.Id, ApiKey = m.ApiKey, ReturnPoint = t.ReturnPoint, CreateTime = Now,
                ReturnTime = Now.AddHours(Settings.ReturnHours), TicketCount = $"{t.Per}매",
                Code = $"{Random.Next(1000, 10000)}-{Random.Next(1000, 10000)}-{Random.Next(1000, 10000)}",
                Term = t.Term ?? $"{t.ShowTime:yyyy.MM.dd HH:mm} 까지",
            });
            return true;
        }

        /// <summary>Returns a won ticket before its ReturnTime: removes it and credits ReturnPoint.</summary>
        public int Return(Member m, int ticketId)
        {
            var won = FindWon(m, ticketId) ?? throw new ServerException("반환할 티켓이 없습니다.");
            if (Now > won.ReturnTime) throw new ServerException("반환 가능 시간이 지났습니다.");
            WonTickets.Remove(won);
            var t = Tickets.FirstOrDefault(x => x.Id == ticketId);
            if (t != null) { t.TicketCount++; t.TempTicketCount++; }
            m.Point += won.ReturnPoint;
            return won.ReturnPoint;
        }

        public bool ToggleLike(Member m, Ticket t)
        {
            var liked = m.Likes.Remove(t.Id);
            if (liked) t.LikeCount = Math.Max(0, t.LikeCount - 1);
            else { m.Likes.Insert(0, t.Id); t.LikeCount++; }
            return !liked;
        }

        /// <summary>Adds a comment; the first one by a member on a ticket earns CommentPoint. Returns the reward.</summary>
        public int AddTicketComment(Member m, Ticket t, string text, out TicketComment comment)
        {
            if (string.IsNullOrWhiteSpace(text)) throw new ServerException("기대평을 입력하세요.");
            comment = Author(new TicketComment { TicketId = t.Id, Content = text.Trim() }, m);
            TicketComments.Add(comment);
            if (!CommentRewards.Add(m.ApiKey + "/" + t.Id)) return 0;
            m.Point += Settings.CommentPoint;
            return Settings.CommentPoint;
        }

        public void RemoveTicketComment(Member m, int? id)
        {
            var c = TicketComments.FirstOrDefault(x => x.Id == id) ?? throw new ServerException("기대평을 찾을 수 없습니다.");
            if (c.ApiKey != m.ApiKey) throw new ServerException("본인이 작성한 기대평만 삭제할 수 있습니다.");
            TicketComments.Remove(c);
        }
        #endregion

        #region ■ 거래 / 출석 ■
        public T Author<T>(T item, Member m) where T : Authored
        {
            item.Id = NextId();
            item.ApiKey = m.ApiKey;
            item.Nickname = m.Nickname;
            item.Thumbnail = m.Thumbnail;
            item.CreateTime = Now;
            return item;
        }

        /// <summary>Keeps an uploaded image; returns its path /uploads/{name} (made absolute in replies).</summary>
        public string Store(byte[] data)
        {
            var png = data.Length > 4 && data[0] == 0x89 && data[1] == 'P';
            var name = $"{NextId()}-{Random.Next(100000, 1000000)}{(png ? ".png" : ".jpg")}";
            Uploads[name] = data;
            return "/uploads/" + name;
        }

        public Trade RequireTrade(int? id) => Trades.FirstOrDefault(x => x.Id == id) ?? throw new ServerException("게시글을 찾을 수 없습니다.");

        public void DeleteTrade(Member m, Trade t)
        {
            if (t.ApiKey != m.ApiKey) throw new ServerException("본인이 작성한 글만 삭제할 수 있습니다.");
            Trades.Remove(t);
            TradeComments.RemoveAll(x => x.TradeId == t.Id);
        }

        /// <summary>A trade comment; a reply to a reply goes under the same top-level comment (one level).</summary>
        public TradeComment AddTradeComment(Member m, Trade t, string text, int? parentId)
        {
            if (string.IsNullOrWhiteSpace(text)) throw new ServerException("댓글을 입력하세요.");
            if (parentId != null)
            {
                var parent = TradeComments.FirstOrDefault(x => x.Id == parentId && x.TradeId == t.Id) ?? throw new ServerException("댓글을 찾을 수 없습니다.");
                parentId = parent.ParentId ?? parent.Id;
            }
            var c = Author(new TradeComment { TradeId = t.Id, ParentId = parentId, Content = text.Trim() }, m);
            TradeComments.Add(c);
            return c;
        }
        #endregion

        #region ■ 룰렛 / 결제 ■
        public bool HasDailyRoulette(Member m) => m.LastDailyRoulette != Now.Date;
        public bool HasViewRoulette(Member m) => m.ViewRouletteGiven && !m.ViewRouletteUsed;

        /// <summary>A spin: the free daily spin first, then the ticket-view spin, else a paid one when asked.</summary>
        public int Spin(Member m, bool usePoint)
        {
            if (HasDailyRoulette(m)) m.LastDailyRoulette = Now.Date;
            else if (HasViewRoulette(m)) m.ViewRouletteUsed = true;
            else if (!usePoint) throw new ServerException("사용 가능한 무료 룰렛이 없습니다.");
            else if (m.Point < Settings.RoulettePoint) throw new ServerException("보유 물고기가 부족합니다");
            else m.Point -= Settings.RoulettePoint;
            var w = Settings.RouletteWeights;
            int roll = Random.Next(Math.Max(1, w.Sum())), prize = 0;
            while (prize < w.Length - 1 && roll >= w[prize]) roll -= w[prize++];
            m.Point += prize;
            if (prize > 0) RouletteLog.Add($"{m.Nickname}님이 룰렛에서 {prize}물고기에 당첨되었습니다!");
            return prize;
        }

        /// <summary>Credits a purchase once per token; a token seen before credits 0 (so the app consumes it).</summary>
        public int CheckPurchase(Member m, Purchase p)
        {
            if (string.IsNullOrWhiteSpace(p.PurchaseToken)) throw new ServerException("결제 정보가 올바르지 않습니다.");
            if (!Settings.Products.TryGetValue(p.ProductId ?? "", out var point)) throw new ServerException("알 수 없는 상품입니다.");
            if (Purchases.Any(x => x.PurchaseToken == p.PurchaseToken)) return 0;
            p.ApiKey = m.ApiKey;
            p.Point = point;
            p.CreateTime = Now;
            Purchases.Add(p);
            m.Point += point;
            return point;
        }
        #endregion
    }
}
