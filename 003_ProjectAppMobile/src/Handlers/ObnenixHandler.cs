/*
 * Runs a two-step OAuth2 authorization-code sign-in. GetTokenInfoAsync posts the code stored at
 * construction to /oauth/token. The AccessToken from that reply is then passed to
 * GetMemberInfoAsync, which sends it as a Bearer header to /v2/user/me. Both calls share one
 * HttpClient that this handler owns and that Dispose releases. A non-success status throws
 * HttpRequestException before any parsing, so neither method returns a partly read reply.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Project.App.Mobile.Handlers.Models;

namespace Project.App.Mobile.Handlers
{
    /// <summary>
    /// Exchanges a sign-in authorize code with the Obnenix sign-in service (at
    /// Settings.ObnenixAuthServerUrl) for an access token, then reads the member's profile with it.
    /// </summary>
    public class ObnenixHandler : IDisposable
    {
        private readonly string authorizeCode;
        /// <summary>
        /// The base address is read once, when the handler is created. The paths begin with a
        /// slash, so they resolve against the host root rather than any path in that address.
        /// </summary>
        private readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Settings.ObnenixAuthServerUrl) };

        public ObnenixHandler(string authorizeCode)
        {
            this.authorizeCode = authorizeCode;
        }

        public async Task<ObnenixTokenInfo> GetTokenInfoAsync()
        {
            // These form fields follow the OAuth2 authorization-code grant. The redirect_uri has
            // to match the one used when the code was issued.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["client_id"] = Settings.ObnenixRestApiKey,
                ["redirect_uri"] = Settings.ObnenixRedirectUrl,
                ["code"] = authorizeCode,
            });
            using (var response = await client.PostAsync("/oauth/token", content).ConfigureAwait(false))
            {
                return JsonConvert.DeserializeObject<ObnenixTokenInfo>(await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }

        public async Task<ObnenixMemberInfo> GetMemberInfoAsync(string accessToken)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "/v2/user/me");
            // The token travels only in this request's header, not in the shared client's default
            // headers, so nothing of it stays on the client.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            using (var response = await client.SendAsync(request).ConfigureAwait(false))
            {
                return JsonConvert.DeserializeObject<ObnenixMemberInfo>(await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
