/*
 * A plain profile record for a Facebook sign-in that fills the shared IOAuthUserProfile shape with
 * auto-properties and no logic.
 */
using Project.App.Mobile.Interfaces;

namespace Project.App.Mobile.Models
{
    public class FacebookUserProfile : IOAuthUserProfile
    {
        public string Id { get; set; }
        public string Nickname { get; set; }
        public string Email { get; set; }
        public string ProfilePictureUrl { get; set; }
        public string Thumbnail { get; set; }
    }
}
