/*
 * Shows a YouTube player for the shared Video view by hosting a YouTubePlayerFragment inside a
 * generated FrameLayout. On every element change, any earlier fragment is removed first. If the
 * new element has a non-blank Source, a container with a fresh view id becomes the native control.
 * The fragment is then added to it through MainActivity's fragment manager and initialised with a
 * listener that cues Source as the video id. The fragment field is the only state, and it is
 * cleared on removal and on dispose.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Project.App.Mobile.Droid.Renderers;
using Project.App.Mobile.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using YouTube.Player;

[assembly: ExportRenderer(typeof(Video), typeof(YoutubePlayersRenderer))]
namespace Project.App.Mobile.Droid.Renderers
{
    public class YoutubePlayersRenderer : ViewRenderer<Video, global::Android.Views.View>
    {
        /// <summary>
        /// The fragment attached to this renderer's container, or null. RemoveFragment relies on it
        /// to detach the player.
        /// </summary>
        YouTubePlayerFragment fragment;

        public YoutubePlayersRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Video> e)
        {
            base.OnElementChanged(e);

            // The player of an earlier element goes with it.
            RemoveFragment();

            var video = e.NewElement;

            if (video is not null && string.IsNullOrWhiteSpace(video.Source) == false)
            {
                // A generated id is needed because the fragment transaction finds its container by
                // Control.Id. For that reason SetNativeControl must run before the fragment is
                // added.
                var nativeView = new FrameLayout(Context)
                {
                    Id = global::Android.Views.View.GenerateViewId(),
                    LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                };
            
                SetNativeControl(nativeView);
            
                fragment = YouTubePlayerFragment.NewInstance();
            
                MainActivity.Instance.FragmentManager.BeginTransaction().Add(Control.Id, fragment, "YouTube Player").Commit();
                
                fragment.Initialize("YOUR_YOUTUBE_API_KEY", new YouTubePlayerOnInitializedListener(video.Source));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                RemoveFragment();

            base.Dispose(disposing);
        }

        void RemoveFragment()
        {
            if (fragment == null)
                return;

            // CommitAllowingStateLoss lets the removal go through even after the activity has
            // saved its state, where a plain Commit would throw.
            MainActivity.Instance.FragmentManager.BeginTransaction().Remove(fragment).CommitAllowingStateLoss();
            fragment = null;
        }

        internal class YouTubePlayerOnInitializedListener : Java.Lang.Object, IYouTubePlayerOnInitializedListener
        {
            public string VideoId { get; }
            
            /// <summary>
            /// Ensures the video is cued only on the first successful initialisation, even if
            /// success is reported again.
            /// </summary>
            public bool IsLoadedVideo { get; set; }

            public YouTubePlayerOnInitializedListener(string videoId)
            {
                VideoId = videoId;
                IsLoadedVideo = false;
            }

            public void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result)
            {
            }
            
            public void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored)
            {
                if (IsLoadedVideo == true)
                {
                    return;
                }
                
                IsLoadedVideo = true;

                // CueVideo loads the video without starting playback.
                player.CueVideo(VideoId);
            }
        }
    }
}
