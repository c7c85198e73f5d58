// Stand-in for Xamarin.Forms.Forms of the Forms Android platform: Init gives Forms its platform
// services on the device's main loop (dispatcher, timers, ticker, sizes, Android as the runtime
// platform), the system resources Application asks for, and answers page alerts and action sheets
// at the device.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using StandIn.Device;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool subscribed;

        internal static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new DevicePlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new PhoneInfo();
            Color.SetAccent(Color.FromHex("#FF4081"));
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            if (!subscribed)
            {
                subscribed = true;
                // Forms on Android shows a dialog for this signal; here the device is asked, and
                // any answer other than the accept text, or none, counts as cancel.
                MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) =>
                {
                    var options = new[] { args.Accept, args.Cancel }.Where(o => o != null).ToArray();
                    Answer(DeviceBus.Ask("alert", Prompt(args.Title, args.Message), options), answer => args.SetResult(answer != null && answer == args.Accept));
                });
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Forms), Page.ActionSheetSignalName, (page, args) =>
                {
                    var options = new[] { args.Destruction }.Concat(args.Buttons ?? new string[0]).Concat(new[] { args.Cancel }).Where(o => o != null).ToArray();
                    Answer(DeviceBus.Ask("actionsheet", args.Title, options), args.SetResult);
                });
            }
        }

        static string Prompt(string title, string message) => string.IsNullOrEmpty(title) ? message : title + " — " + message;

        static void Answer(Task<string> answer, Action<string> then) => answer.ContinueWith(t => DeviceBus.Post(() => then(t.Result)));
    }

    /// <summary>A phone of 360 × 640 units at density 2.</summary>
    sealed class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed numbers, where Forms on Android reads them from the display: 360 × 640 units at
        /// density 2 give the 720 × 1280 pixels.
        /// </summary>
        public override Size ScaledScreenSize => new Size(360, 640);
        public override Size PixelScreenSize => new Size(720, 1280);
        public override double ScalingFactor => 2;
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty, unlike the Android platform's provider, which fills in the entries behind
        /// Device.Styles, so those styles resolve to nothing here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    sealed class DevicePlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        static readonly System.Collections.Generic.HashSet<Timer> timers = new System.Collections.Generic.HashSet<Timer>();

        public bool IsInvokeRequired => !DeviceBus.IsMainThread;
        /// <summary>
        /// Always light, where Forms on Android follows the system's dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => DeviceBus.Post(action);
        public Ticker CreateTicker() => new MainLoopTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(DeviceBus.DataDir, "forms"));
        /// <summary>
        /// Prints the uri at the device, where Forms on Android starts a view intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => DeviceBus.Print("browser", uri.ToString());
        public void QuitApplication() => (Forms.Context as global::Android.App.Activity)?.Finish();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                default: return 14;
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => DeviceBus.Post(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else lock (timers) { timers.Remove(timer); timer.Dispose(); }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>An estimate of the native size: text by its length and font size, controls at their usual heights.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Forms on Android has the native view measure itself; this estimate, for a Button
            // "OK" at size 14 with room, counts text 2 × 14 × 0.55 = 15.4 wide and 14 × 1.3 = 18.2
            // high, so the minimums give 64 × 48.
            double fontSize = (view as IFontElement)?.FontSize ?? 14;
            if (fontSize <= 0) fontSize = 14;
            string text = null;
            double padW = 0, padH = 0, minW = 0, minH = 0;
            switch (view)
            {
                case Label label:
                    text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    break;
                case Button button:
                    text = button.Text; padW = 32; padH = 20; minW = 64; minH = 48;
                    break;
                case Entry _:
                case Picker _:
                case DatePicker _:
                case SearchBar _:
                    text = "M"; minW = 200; minH = 48;
                    break;
                case Editor _:
                    text = "M"; minW = 200; minH = 96;
                    break;
                case Switch _:
                    minW = 50; minH = 30;
                    break;
                case CheckBox _:
                    minW = 32; minH = 32;
                    break;
                default:
                    minW = 40; minH = 40;
                    break;
            }
            double width = 0, height = 0;
            if (!string.IsNullOrEmpty(text))
            {
                double max = double.IsInfinity(widthConstraint) || widthConstraint <= 0 ? double.MaxValue : Math.Max(widthConstraint - padW, fontSize);
                int lines = 0;
                foreach (var line in text.Split('\n'))
                {
                    double lineWidth = line.Sum(c => c >= 0x1100 ? fontSize : fontSize * 0.55);
                    lines += Math.Max(1, (int)Math.Ceiling(lineWidth / max));
                    width = Math.Max(width, Math.Min(lineWidth, max));
                }
                height = lines * fontSize * 1.3;
            }
            var size = new Size(Math.Max(width + padW, minW), Math.Max(height + padH, minH));
            return new SizeRequest(size, size);
        }

        /// <summary>The app's own storage (Forms keeps its image cache there): a folder of the device's data folder.</summary>
        sealed class FolderStore : IIsolatedStorageFile
        {
            readonly string root;

            public FolderStore(string root) { this.root = root; Directory.CreateDirectory(root); }

            string Full(string path) => Path.Combine(root, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
        }

        /// <summary>Sends animation frames from the main loop about sixty times a second while animations run.</summary>
        sealed class MainLoopTicker : Ticker
        {
            Timer timer;
            int posted;

            protected override void EnableTimer()
            {
                timer ??= new Timer(_ =>
                {
                    if (Interlocked.Exchange(ref posted, 1) == 0)
                        DeviceBus.Post(() => { posted = 0; SendSignals(); });
                });
                timer.Change(0, 16);
            }

            protected override void DisableTimer() => timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
