using Project.App.Mobile.Interfaces;

namespace Project.App.Mobile.Models
{
    /// <summary>
    /// Profile data from a Obnenix sign-in. It carries image paths beside Thumbnail, so it exposes
    /// more than the shared profile interface.
    /// </summary>
    public class ObnenixUserProfile : IOAuthUserProfile
    {
        public string Id { get; set; }
        public string Nickname { get; set; }
        public string Email { get; set; }
        public string ProfileImagePath { get; set; }
        public string ThumbnailImagePath { get; set; }
        public string Thumbnail { get; set; }
    }
}
