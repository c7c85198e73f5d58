/*
 * Every public call builds its request inside a lambda that SendAsync invokes inside its try
 * block. Errors from building the request, such as a property getter throwing in Values, are
 * therefore caught like network errors. SendAsync reduces each exchange to an (ok, body, message)
 * triple, and ToResult turns that into the typed result. Values flattens an object's public
 * properties into name/value strings, and the query string, the form and the multipart parts all
 * use it. One HttpClient serves every call until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Project.Share;
using Project.App.Mobile.Models;

namespace Project.App.Mobile.Handlers
{
    /// <summary>
    /// Calls the app server at Settings.ApiServerUrl: GET parameters go in the query string, POST as
    /// a form, or multipart when files are attached. A failure comes back as a result with
    /// Status=false and a message, never as null or an exception.
    /// </summary>
    public class ServerHandler : IDisposable
    {
        private readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Settings.ApiServerUrl) };

        public Task<T> GetAsync<T>(string uri) where T : DefaultResult, new() => GetAsync<T>(uri, null);

        public async Task<T> GetAsync<T>(string uri, object data) where T : DefaultResult, new()
            => ToResult<T>(await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, uri + Query(data))).ConfigureAwait(false));

        /// <summary>
        /// The reply as JSON text, for callers that read it themselves.
        /// </summary>
        public async Task<string> GetAsync(string uri, object data)
        {
            var (ok, body, message) = await SendAsync(() => new HttpRequestMessage(HttpMethod.Get, uri + Query(data))).ConfigureAwait(false);
            // On failure the reply body is dropped, even if the server sent one. The caller gets a
            // serialized DefaultResult instead, so it always receives JSON.
            return ok ? body : JsonConvert.SerializeObject(new DefaultResult { Status = false, Message = message });
        }

        public async Task<T> PostAsync<T>(string uri, object data) where T : DefaultResult, new()
            => ToResult<T>(await SendAsync(() => new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(Values(data)) }).ConfigureAwait(false));

        public async Task<T> PostAsync<T>(string uri, object data, AttachFile[] files) where T : DefaultResult, new()
        {
            return ToResult<T>(await SendAsync(() =>
            {
                var content = new MultipartFormDataContent();
                foreach (var item in Values(data))
                {
                    content.Add(new StringContent(item.Value), item.Key);
                }
                // A null files array gives zero iterations, so only the data fields are sent.
                for (int i = 0; i < (files?.Length ?? 0); i++)
                {
                    // A file with a null Buffer is still sent, as an empty part.
                    var file = new ByteArrayContent(files[i].Buffer ?? new byte[0]);
                    file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/jpeg");
                    // Every part is labelled image/jpeg whatever its bytes are. The field name
                    // comes from the file, and the file name comes from its position: two files go
                    // out as image0.jpg and image1.jpg.
                    content.Add(file, files[i].Name, $"image{i}.jpg");
                }
                return new HttpRequestMessage(HttpMethod.Post, uri) { Content = content };
            }).ConfigureAwait(false));
        }

        // [설명] 요청을 보내고 (성공 여부, 본문, 실패 메시지)를 돌려줍니다.
        private async Task<(bool ok, string body, string message)> SendAsync(Func<HttpRequestMessage> request)
        {
            try
            {
                using (var response = await client.SendAsync(request()).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // The message is built even on success, but ToResult uses it only when ok is
                    // false. For example, a 404 reply gives "(404)" at its end.
                    return (response.IsSuccessStatusCode, body, $"서버 오류가 발생했습니다. ({(int)response.StatusCode})");
                }
            }
            catch (Exception)
            {
                // Any exception maps to the connection-failure message with a null body. That
                // includes a timeout, a DNS failure or an error thrown while building the request.
                return (false, null, "서버에 연결할 수 없습니다.");
            }
        }

        private static T ToResult<T>((bool ok, string body, string message) reply) where T : DefaultResult, new()
        {
            T result = null;
            try
            {
                // A null body skips parsing. Malformed JSON throws, and the empty catch swallows
                // that, leaving result null.
                result = reply.body == null ? null : JsonConvert.DeserializeObject<T>(reply.body);
            }
            catch (Exception)
            {
            }
            if (result == null)
            {
                // If the body is null or the HTTP status failed, SendAsync's message is used. A
                // 2xx reply whose body cannot be read, including the JSON text null, gets the
                // unreadable-reply message instead.
                return new T { Status = false, Message = reply.body == null || !reply.ok ? reply.message : "서버 응답을 읽을 수 없습니다." };
            }
            // A failed status with a readable body keeps the server's own Message if it is not
            // blank. Status is forced to false even when the body said true.
            if (!reply.ok)
            {
                result.Status = false;
                result.Message = string.IsNullOrWhiteSpace(result.Message) ? reply.message : result.Message;
            }
            return result;
        }

        // [설명] 익명 객체의 속성을 이름/값 쌍으로 바꿉니다. null 값은 보내지 않습니다.
        private static List<KeyValuePair<string, string>> Values(object data)
        {
            // A null data object gives an empty list. Properties whose value is null are left out
            // entirely rather than sent empty.
            return (data?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
                .Select(x => new { x.Name, Value = x.GetValue(data) })
                .Where(x => x.Value != null)
                .Select(x => new KeyValuePair<string, string>(x.Name,
                    x.Value is DateTime date ? date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                    : x.Value is bool flag ? (flag ? "true" : "false")
                    : Convert.ToString(x.Value, CultureInfo.InvariantCulture)))
                .ToList();
        }

        private static string Query(object data)
        {
            var values = Values(data);
            // No values give an empty string, leaving uri unchanged. new { page = 2, q = "a b" }
            // becomes ?page=2&q=a%20b, with keys and values escaped.
            return values.Count == 0 ? "" : "?" + string.Join("&", values.Select(x => Uri.EscapeDataString(x.Key) + "=" + Uri.EscapeDataString(x.Value)));
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
