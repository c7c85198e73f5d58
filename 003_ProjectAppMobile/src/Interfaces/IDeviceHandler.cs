/*
 * Declares the platform services that shared code calls, such as toasts, the push token, social
 * logins and logout, closing the app and image capture as raw bytes. It also declares the profile
 * shape that the OAuth calls return.
 */
using Project.App.Mobile.Types;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Project.App.Mobile.Interfaces
{
    public interface IDeviceHandler
    {
        void Toast(string message);
        Task<string> GetPushToken();
        Task<IOAuthUserProfile> ObnenixLogin();
        void FacebookLogin();
        Task<IOAuthUserProfile> GetOAuthProfile();
        void OAuthLogout();

        void FinishApp();
        Task<byte[]> GetCameraSource();
        Task<byte[]> GetGallaySource();
    }

    public interface IOAuthUserProfile
    {
        string Id { get; set; }
        string Nickname { get; set; }
        string Email { get; set; }

        string Thumbnail { get; set; }
    }
}
