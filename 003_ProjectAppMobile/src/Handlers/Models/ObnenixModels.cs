using Newtonsoft.Json;

namespace Project.App.Mobile.Handlers.Models
{
    /// <summary>
    /// The sign-in service's token reply (OAuth2 field names).
    /// </summary>
    public class ObnenixTokenInfo
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// The signed-in member's profile as the sign-in service returns it.
    /// </summary>
    public class ObnenixMemberInfo
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("nickname")]
        public string Nickname { get; set; }
        [JsonProperty("profile_image")]
        public string ProfileImage { get; set; }
        [JsonProperty("thumbnail_image")]
        public string ThumbnailImage { get; set; }
    }
}
