// Stands in for the app's backend server: the /api/{controller}/{action} endpoints the app calls,
// their parameters (query, form, multipart or JSON; names matched case-insensitively) and the JSON
// replies (property names as the app's result classes read them). Failures are HTTP 200 with
// Status=false and a Korean Message.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace StandIn.ApiServer
{
    /// <summary>One request's parameters and attached files.</summary>
    public sealed class Req
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<byte[]> Files = new List<byte[]>();
        public string BaseUrl;
        public ServerState S;

        public string Str(params string[] names)
        {
            foreach (var n in names) if (Values.TryGetValue(n, out var v) && v != null) return v;
            return null;
        }
        public bool Has(string name) => Values.ContainsKey(name);
        /// <summary>The member key travels as ApiKey, apiKey, Key or id.</summary>
        public string Key => Str("ApiKey", "Key", "id");
        public int? Int(params string[] names) => int.TryParse(Str(names), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : (int?)null;
        public bool? Bool(params string[] names)
        {
            var s = Str(names)?.Trim();
            return bool.TryParse(s, out var b) ? b : s == "1" ? true : s == "0" ? false : (bool?)null;
        }
        public DateTime? Date(params string[] names) => DateTime.TryParse(Str(names), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : (DateTime?)null;
        /// <summary>An enum sent as its number or its name (index in names).</summary>
        public int? Enum(string[] names, params string[] keys)
        {
            var s = Str(keys)?.Trim();
            if (string.IsNullOrEmpty(s)) return null;
            if (int.TryParse(s, out var i)) return i;
            var ix = Array.FindIndex(names, n => n.Equals(s, StringComparison.OrdinalIgnoreCase));
            return ix >= 0 ? ix : (int?)null;
        }
        public string Url(string u) => u != null && u.StartsWith("/") ? BaseUrl + u : u;
        public Member Me => S.RequireMember(Key);
        public bool IsMine(string owner) => owner != null && owner == Key;
    }

    public static class Endpoints
    {
        static readonly string[] TicketTypes = { "Movie", "Drama", "Exhibit", "Ext" }, TradeTypes = { "Sell", "Buy" },
            AccountTypes = { "-", "Obnenix", "Facebook" }, Genders = { "Male", "Female" }, AlertTypes = { "None", "Fraud", "Wrong", "Etc" };
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, Converters = { new WallClock() } };

        /// <summary>Times go out as local wall-clock text without an offset, e.g. 2024-03-05T19:30:00.</summary>
        sealed class WallClock : JsonConverter<DateTime>
        {
            public override DateTime Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => DateTime.Parse(reader.GetString(), CultureInfo.InvariantCulture);
            public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
        }

        static string Need(string v, string message) => string.IsNullOrWhiteSpace(v) ? throw new ServerException(message) : v.Trim();
        static IEnumerable<T> Page<T>(IEnumerable<T> src, int? skip, int size) => src.Skip(Math.Max(0, skip ?? 0)).Take(size);

        #region ■ 응답 모양 ■
        static object TicketView(Req r, Ticket t, WonTicket won = null) => new
        {
            t.Id, t.ApplyPoint, Thumbnail = r.Url(t.Thumbnail), t.TicketTypeText, t.Subject, t.Place, t.Discription, t.DetailInformation,
            t.TicketCount, t.TempTicketCount, t.LikeCount, t.ShowTime, t.Grade, t.Hour, t.VideoUrl, t.CreateTime,
            ReturnPoint = won?.ReturnPoint ?? t.ReturnPoint, ReturnTime = won?.ReturnTime, t.WebLinkUrl,
            TicketImages = t.Images.Select((u, i) => new { Id = t.Id * 100 + i, TicketId = t.Id, ImageUrl = r.Url(u), t.CreateTime }),
        };

        static object MemberView(Member m) => new
        {
            m.Thumbnail, m.Nickname, m.Email, m.Gender, m.Phone, m.Area, m.BirthDay, m.IsReceivePush, m.IsReceiveEmail, m.IsReceivedJoinPoint, m.CreateTime,
        };

        static object Who(Req r, Authored a) => new { Thumbnail = r.Url(a.Thumbnail), a.Nickname };

        static object TicketCommentView(Req r, TicketComment c) => new
        {
            c.Id, Thumbnail = r.Url(c.Thumbnail), c.Nickname, Comment = c.Content, c.CreateTime, IsMyContent = r.IsMine(c.ApiKey),
        };

        static object TradeCommentView(Req r, TradeComment c) => new
        {
            c.Id, c.TradeId, ParentTrandCommentId = c.ParentId, Member = Who(r, c), c.Content, c.CreateTime, IsMyComment = r.IsMine(c.ApiKey),
            ChildTradeComments = c.ParentId != null ? new object[0]
                : r.S.TradeComments.Where(x => x.ParentId == c.Id).Select(x => TradeCommentView(r, x)).ToArray(),
        };

        static object TradeView(Req r, Trade t, bool withComments) => new
        {
            t.Id, t.TradeType, t.Title, t.Content, ThumbnailUrl = r.Url(t.Images.FirstOrDefault()), IsMyTrade = r.IsMine(t.ApiKey), t.CreateTime,
            Member = Who(r, t),
            TradeImages = t.Images.Select((u, i) => new { Id = i + 1, TradeId = t.Id, ImageUrl = r.Url(u), t.CreateTime }),
            TradeComments = !withComments ? new object[0]
                : r.S.TradeComments.Where(x => x.TradeId == t.Id && x.ParentId == null).Select(x => TradeCommentView(r, x)).ToArray(),
        };

        static object AttendanceView(Req r, Attendance p) => new
        {
            p.Id, MemberNickname = p.Nickname, MemberThumbanil = r.Url(p.Thumbnail), ThumbnailUrl = r.Url(p.Images.FirstOrDefault()),
            p.Title, p.Content, p.CreateTime, Images = p.Images.Select(r.Url).ToArray(),
        };

        static object AttendanceCommentView(Req r, AttendanceComment c) => new
        {
            MemberThumbanil = r.Url(c.Thumbnail), MemberNickname = c.Nickname, c.Content, c.CreateTime, c.Id,
        };
        #endregion

        #region ■ 엔드포인트 ■
        static readonly Dictionary<string, Func<Req, object>> Routes = new Dictionary<string, Func<Req, object>>(StringComparer.OrdinalIgnoreCase)
        {
            // [설명] 회원
            ["Member/CheckApiKey"] = r => new { HasApikey = r.S.FindMember(r.Key) != null },
            ["Member/GetApiKeyFromAccountId"] = r =>
            {
                var type = r.Enum(AccountTypes, "oauthType", "AccountType") ?? 0;
                var id = r.Str("oauthId", "AccountId");
                var m = string.IsNullOrWhiteSpace(id) ? null : r.S.Members.FirstOrDefault(x => x.AccountType == type && x.AccountId == id);
                return new { ApiKey = m?.ApiKey ?? "" };
            },
            ["Member/MemberJoin"] = r => new
            {
                r.S.Join(new Member
                {
                    Platform = r.Str("Platform"), AccountId = r.Str("AccountId"), AccountType = r.Enum(AccountTypes, "AccountType") ?? 0,
                    Nickname = r.Str("Nickname"), Email = r.Str("Email"), Password = r.Str("Password"), Gender = r.Enum(Genders, "Gender") ?? 0,
                    Phone = r.Str("Phone"), Area = r.Str("Area"), BirthDay = r.Date("Birthday")?.Date, IsReceiveEmail = r.Bool("IsReceiveEmail") ?? false,
                    IsReceivePush = r.Bool("IsReceivePush") ?? true, Thumbnail = r.Str("Thumbnail"), Recommender = r.Str("Recommender"),
                }).ApiKey,
            },
            ["Member/GetMember"] = r => new { Member = MemberView(r.Me) },
            ["Member/MemberUpdate"] = r =>
            {
                var m = r.Me;
                if (r.Has("Phone")) m.Phone = r.Str("Phone");
                if (r.Has("Area")) m.Area = r.Str("Area");
                if (r.Has("Birthday")) m.BirthDay = r.Date("Birthday")?.Date;
                m.IsReceiveEmail = r.Bool("IsReceiveEmail") ?? m.IsReceiveEmail;
                m.IsReceivePush = r.Bool("IsReceivePush") ?? m.IsReceivePush;
                var before = m.IsReceivedJoinPoint;
                var point = r.S.GrantJoinPoint(m);
                return new { JoinPoint = point, IsReceivedJoinPoint = !before && m.IsReceivedJoinPoint, MemberPoint = m.Point };
            },
            ["Member/MemberIsPushReceiveToggle"] = r => { var m = r.Me; m.IsReceivePush = !m.IsReceivePush; return new { m.IsReceivePush }; },

            // [설명] 시작 / 설정
            ["Init/GetInitData"] = r =>
            {
                var m = r.Me;
                m.OS = r.Str("OS") ?? m.OS;
                m.PushToken = r.Str("PushToken") ?? m.PushToken;
                var daily = r.S.GrantDailyPoint(m);
                return new
                {
                    m.IsReceivePush, m.Point, DailyPoint = daily,
                    Advertisements = r.S.Advertisements.Select(a => new { a.Id, a.Type, Image = r.Url(a.Image), a.Link, a.CreateTime }),
                    Tickets = r.S.Tickets.Take(20).Select(t => TicketView(r, t)),
                    MainPopups = r.S.MainPopups.Select(p => new { p.Id, Url = r.Url(p.Url), p.Content }),
                };
            },
            ["Init/UpdateMemberPushToken"] = r => { var m = r.Me; m.OS = r.Str("OS") ?? m.OS; m.PushToken = r.Str("PushToken") ?? m.PushToken; return new { }; },
            ["Setting/GetJoinPoint"] = r => new { Point = r.S.Settings.JoinPoint },

            // [설명] 티켓
            ["Ticket/GetTicketList"] = r => new
            {
                Tickets = Page(r.S.FindTickets(r.Enum(TicketTypes, "Type"), r.Date("StartDate"), r.Date("EndDate"), r.Str("Area")), r.Int("Skip"), 20).Select(t => TicketView(r, t)),
            },
            ["Ticket/GetTicketItem"] = r =>
            {
                var m = r.S.FindMember(r.Key);
                var t = r.S.RequireTicket(r.Int("TicketId"));
                r.S.CountView(m);
                return new
                {
                    Ticket = TicketView(r, t), IsLikeTicket = m?.Likes.Contains(t.Id) == true,
                    CommentCount = r.S.TicketComments.Count(x => x.TicketId == t.Id), ApplyTime = r.S.ApplyTimeLeft(m, t),
                };
            },
            ["Ticket/ApplyTiket"] = r => { var m = r.Me; var win = r.S.Apply(m, r.S.RequireTicket(r.Int("TicketId"))); return new { IsApplySuccess = win, MemberPoint = m.Point }; },
            ["Ticket/GetMyTickets"] = r =>
            {
                var m = r.Me;
                var list = (r.Int("listType") ?? 0) == 0
                    ? r.S.WonTickets.Where(x => x.ApiKey == m.ApiKey).OrderByDescending(x => x.CreateTime).Select(w => TicketView(r, r.S.RequireTicket(w.TicketId), w))
                    : m.Likes.Select(id => r.S.Tickets.FirstOrDefault(t => t.Id == id)).Where(t => t != null).Select(t => TicketView(r, t));
                return new { Tickets = Page(list, r.Int("skip"), 20) };
            },
            ["Ticket/GetMyTicket"] = r =>
            {
                var m = r.Me;
                var t = r.S.RequireTicket(r.Int("TicketId"));
                var won = r.S.FindWon(m, t.Id) ?? throw new ServerException("당첨된 티켓 정보를 찾을 수 없습니다.");
                return new
                {
                    Data = new
                    {
                        ApplyTime = r.S.ApplyTimeLeft(m, t), IsLikeTicket = m.Likes.Contains(t.Id), Ticket = TicketView(r, t, won),
                        TicketData = new { won.Id, won.Code, won.Term, won.TicketCount },
                    },
                };
            },
            ["Ticket/ReturnTicket"] = r => { var m = r.Me; var take = r.S.Return(m, r.Int("TicketId") ?? 0); return new { MemberPoint = m.Point, TakePoint = take }; },
            ["Ticket/TicketLikeToggle"] = r => { var t = r.S.RequireTicket(r.Int("TicketId")); return new { IsLike = r.S.ToggleLike(r.Me, t), t.LikeCount }; },
            ["Ticket/GetTicketComments"] = r =>
            {
                var t = r.S.RequireTicket(r.Int("TicketId"));
                return new { TicketComments = r.S.TicketComments.Where(x => x.TicketId == t.Id).Select(c => TicketCommentView(r, c)) };
            },
            ["Ticket/TicketAppendComment"] = r =>
            {
                var m = r.Me;
                var point = r.S.AddTicketComment(m, r.S.RequireTicket(r.Int("TicketId")), r.Str("Comment"), out var c);
                return new { Comment = TicketCommentView(r, c), Point = point, MemberPoint = m.Point };
            },
            ["Ticket/TicketRemoveComment"] = r => { r.S.RemoveTicketComment(r.Me, r.Int("Id")); return new { }; },

            // [설명] 거래
            ["Trade/GetTrades"] = r =>
            {
                var type = r.Enum(TradeTypes, "TradeType");
                var list = r.S.Trades.Where(t => type == null || t.TradeType == type).OrderByDescending(t => t.CreateTime).ThenByDescending(t => t.Id);
                return new { Trades = Page(list, r.Int("Skip"), 20).Select(t => TradeView(r, t, false)) };
            },
            ["Trade/GetTrade"] = r => new { Trade = TradeView(r, r.S.RequireTrade(r.Int("TradeId")), true) },
            ["Trade/CreateTrade"] = r =>
            {
                var m = r.Me;
                var t = r.S.Author(new Trade { Title = Need(r.Str("Title"), "제목을 입력하세요."), Content = Need(r.Str("Content"), "내용을 입력하세요."), TradeType = r.Enum(TradeTypes, "TradeType") ?? 0 }, m);
                t.Images = r.Files.Select(r.S.Store).ToList();
                r.S.Trades.Add(t);
                return new { TradeId = t.Id };
            },
            ["Trade/DeleteTrade"] = r => { r.S.DeleteTrade(r.Me, r.S.RequireTrade(r.Int("TradeId"))); return new { }; },
            ["Trade/CreateTradeComment"] = r => new
            {
                TradeComment = TradeCommentView(r, r.S.AddTradeComment(r.Me, r.S.RequireTrade(r.Int("TradeId")), r.Str("Content"), r.Int("ParentTrandCommentId"))),
            },
            ["Trade/CreateTradeAlert"] = r =>
            {
                var m = r.Me;
                var t = r.S.RequireTrade(r.Int("TradeId"));
                var type = r.Enum(AlertTypes, "AlertType") ?? 0;
                if (type <= 0 || type >= AlertTypes.Length) throw new ServerException("신고 사유를 선택하세요.");
                r.S.TradeAlerts.Add(new TradeAlert { Id = r.S.NextId(), TradeId = t.Id, ApiKey = m.ApiKey, AlertType = type, Comment = r.Str("Comment"), CreateTime = r.S.Now });
                return new { };
            },

            // [설명] 출석
            ["Attendance/Items"] = r =>
            {
                var start = Math.Max(0, r.Int("StartIndex") ?? 0);
                var list = r.S.Attendances.OrderByDescending(x => x.CreateTime).ThenByDescending(x => x.Id).ToList();
                return new { HasMore = start + 10 < list.Count, Items = Page(list, start, 10).Select(p => AttendanceView(r, p)) };
            },
            ["Attendance/Comments"] = r =>
            {
                var id = r.Int("AttendanceId");
                return new { Items = r.S.AttendanceComments.Where(x => x.AttendanceId == id).Select(c => AttendanceCommentView(r, c)) };
            },
            ["Attendance/AppendComment"] = r =>
            {
                var m = r.Me;
                var p = r.S.Attendances.FirstOrDefault(x => x.Id == r.Int("AttendanceId")) ?? throw new ServerException("게시글을 찾을 수 없습니다.");
                var c = r.S.Author(new AttendanceComment { AttendanceId = p.Id, Content = Need(r.Str("Content"), "댓글을 입력하세요.") }, m);
                r.S.AttendanceComments.Add(c);
                return new { Item = AttendanceCommentView(r, c) };
            },
            ["Attendance/Append"] = r =>
            {
                var m = r.Me;
                var p = r.S.Author(new Attendance { Title = Need(r.Str("Title"), "제목을 입력하세요."), Content = Need(r.Str("Content"), "내용을 입력하세요.") }, m);
                p.Images = r.Files.Select(r.S.Store).ToList();
                r.S.Attendances.Add(p);
                return new { };
            },

            // [설명] 룰렛
            ["Roulette/GetRouletteInitData"] = r =>
            {
                var m = r.Me;
                return new
                {
                    MemberPoint = m.Point, r.S.Settings.RoulettePoint, LastRouletteLogMessage = r.S.RouletteLog.LastOrDefault(),
                    HasDailyRoulette = r.S.HasDailyRoulette(m), HasTicketViewRoulette = r.S.HasViewRoulette(m),
                };
            },
            ["Roulette/GetRoulettePoint"] = r =>
            {
                var m = r.Me;
                var prize = r.S.Spin(m, r.Bool("UsePoint") ?? false);
                return new { Point = prize, MemberPoint = m.Point, HasDailyRoulette = r.S.HasDailyRoulette(m), HasTicketViewRoulette = r.S.HasViewRoulette(m) };
            },

            // [설명] 문의 / FAQ / 공지 / 약관 / 결제
            ["Qna/CreateQna"] = r =>
            {
                var m = r.Me;
                r.S.Qnas.Add(new Qna
                {
                    IDX = r.S.NextId(), ApiKey = m.ApiKey, Type = r.Str("Type"), Email = r.Str("Email"), CreateDate = r.S.Now,
                    Title = Need(r.Str("Title"), "제목을 입력하세요."), Content = Need(r.Str("Content"), "내용을 입력하세요."),
                });
                return new { };
            },
            ["Qna/GetQnaList"] = r =>
            {
                var m = r.Me;
                return new { Qnalists = r.S.Qnas.Where(x => x.ApiKey == m.ApiKey).OrderByDescending(x => x.IDX).Select(q => new { q.IDX, q.Title, q.Content, q.Status, q.CreateDate }) };
            },
            ["Qna/GetQnaCategories"] = r => new { Categories = r.S.QnaCategories },
            ["PartnerQna/CreatePartnerQna"] = r =>
            {
                r.S.PartnerQnas.Add(new PartnerQna
                {
                    Id = r.S.NextId(), ApiKey = r.Me.ApiKey, Email = r.Str("Email"), CreateTime = r.S.Now,
                    Title = Need(r.Str("Title"), "제목을 입력하세요."), Content = Need(r.Str("Content"), "내용을 입력하세요."),
                });
                return new { };
            },
            ["FAQ/GetFAQList"] = r =>
            {
                var offset = Math.Max(0, r.Int("Offset") ?? 0);
                return new { Faqs = Page(r.S.Faqs, offset, 10), HasMoreItems = offset + 10 < r.S.Faqs.Count };
            },
            ["Notice/GetNotices"] = r => new { Notices = Page(r.S.Notices, r.Int("index"), 20) },
            ["Policy/Terms"] = r => new { Content = r.S.Terms },
            ["Policy/Privacy"] = r => new { Content = r.S.Privacy },
            ["Purchase/Check"] = r =>
            {
                var m = r.Me;
                var point = r.S.CheckPurchase(m, new Purchase
                {
                    Platform = r.Str("Platform"), PackageName = r.Str("PackageName"), ProductId = r.Str("ProductId"),
                    PurchaseToken = r.Str("PurchaseToken"), TransactionDateUtc = r.Str("TransactionDateUtc"),
                });
                return new { Point = point, MemberPoint = m.Point, Message = point == 0 ? "이미 처리된 결제입니다." : null };
            },
        };
        #endregion

        #region ■ 처리 ■
        static async Task<Req> Read(HttpContext ctx, ServerState s)
        {
            var req = ctx.Request;
            var r = new Req { S = s, BaseUrl = $"{req.Scheme}://{req.Host}" };
            foreach (var q in req.Query) r.Values[q.Key] = q.Value.ToString();
            if (req.HasFormContentType)
            {
                var form = await req.ReadFormAsync();
                foreach (var f in form) r.Values[f.Key] = f.Value.ToString();
                foreach (var file in form.Files)
                {
                    using var ms = new MemoryStream();
                    await file.CopyToAsync(ms);
                    r.Files.Add(ms.ToArray());
                }
            }
            else if (req.ContentType?.Contains("json", StringComparison.OrdinalIgnoreCase) == true)
            {
                using var doc = await JsonDocument.ParseAsync(req.Body);
                if (doc.RootElement.ValueKind == JsonValueKind.Object)
                    foreach (var p in doc.RootElement.EnumerateObject())
                        if (p.Value.ValueKind != JsonValueKind.Null)
                            r.Values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            return r;
        }

        static JsonObject Fail(string message) => new JsonObject { ["Status"] = false, ["Message"] = message };

        /// <summary>Answers /api/{controller}/{action}, any method.</summary>
        public static async Task Handle(HttpContext ctx, ServerState s)
        {
            var path = $"{ctx.Request.RouteValues["controller"]}/{ctx.Request.RouteValues["action"]}";
            JsonObject node;
            if (!Routes.TryGetValue(path, out var handler))
            {
                ctx.Response.StatusCode = 404;
                node = Fail("요청한 기능을 찾을 수 없습니다.");
            }
            else
            {
                Req r = null;
                try { r = await Read(ctx, s); }
                catch (Exception) { }
                lock (s.Gate)
                {
                    try
                    {
                        node = r == null ? Fail("요청을 읽을 수 없습니다.") : JsonSerializer.SerializeToNode(handler(r), Json) as JsonObject ?? new JsonObject();
                        if (r != null)
                        {
                            node["Status"] = true;
                            if (!node.ContainsKey("Message")) node["Message"] = null;
                        }
                    }
                    catch (ServerException e) { node = Fail(e.Message); }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine($"ApiServer {path}: {e}");
                        node = Fail("서버 오류가 발생했습니다.");
                    }
                    s.Save();
                }
            }
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(node.ToJsonString(Json));
        }

        /// <summary>Serves a kept image: GET /uploads/{name}.</summary>
        public static IResult Upload(string name, ServerState s)
        {
            byte[] data;
            lock (s.Gate) s.Uploads.TryGetValue(name, out data);
            return data == null ? Results.NotFound() : Results.Bytes(data, name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg");
        }
        #endregion
    }
}
