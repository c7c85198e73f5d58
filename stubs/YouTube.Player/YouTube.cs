// Stand-in for the YouTube Android player: initialising the fragment succeeds later on the main
// loop, and cueing a video is shown by the device as a "video" line.
using StandIn.Device;

namespace YouTube.Player
{
    public interface IYouTubePlayerProvider : Android.Runtime.IJavaObject { }

    public interface IYouTubePlayer : Android.Runtime.IJavaObject
    {
        void CueVideo(string videoId);
    }

    public sealed class YouTubeInitializationResult : Java.Lang.Object { }

    public interface IYouTubePlayerOnInitializedListener : Android.Runtime.IJavaObject
    {
        void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result);
        void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored);
    }

    public class YouTubePlayerFragment : Android.App.Fragment, IYouTubePlayerProvider
    {
        public static YouTubePlayerFragment NewInstance() => new YouTubePlayerFragment();

        public void Initialize(string developerKey, IYouTubePlayerOnInitializedListener listener) =>
            DeviceBus.Post(() => listener.OnInitializationSuccess(this, new Player(), false));

        class Player : Java.Lang.Object, IYouTubePlayer
        {
            public void CueVideo(string videoId) => DeviceBus.Print("video", videoId);
        }
    }
}
