using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using StandIn.ApiServer;
using StandIn.Device;
using Xunit;

namespace Project.Tests
{
    /// <summary>
    /// The backend stand-in on a free loopback port and the device on a fresh data folder, the app
    /// pointed at that backend; the device is driven as a person would.
    /// </summary>
    public sealed class Harness : IAsyncDisposable
    {
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        public ApiServerHost Server { get; private set; }
        public DeviceSession Device { get; private set; }
        public string DataDir { get; private set; }

        public static async Task<Harness> StartAsync(ServerOptions options = null, Action<string> prepareDataDir = null, string dataDir = null)
        {
            var h = new Harness { DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N")) };
            Directory.CreateDirectory(h.DataDir);
            h.Server = await ApiServerHost.StartAsync(options);
            Environment.SetEnvironmentVariable("API_SERVER_URL", h.Server.BaseUrl);
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", h.DataDir);
            prepareDataDir?.Invoke(h.DataDir);
            h.Device = DeviceSession.Start();
            return h;
        }

        public Task<string> Screen(string text) => Device.WaitForScreenAsync(s => s.Contains(text), Wait);

        public Task<string> Output(string text) => Device.WaitForOutputAsync(o => o.Contains(text), Wait);

        /// <summary>Waits for the text on the screen, then taps it.</summary>
        public async Task Tap(string text)
        {
            await Screen(text);
            Device.Tap(text);
        }

        /// <summary>Signs in through the Obnenix button with the given account.</summary>
        public async Task SignInObnenix(string account)
        {
            await Tap("intro_button_obnenix");
            await Device.WaitForScreenAsync(s => s.Contains("account-obnenix"), Wait);
            Device.Account(account);
        }

        /// <summary>A member the server knows, whose key the device has stored: the app opens on the main screen.</summary>
        public static Task<Harness> StartSignedInAsync(ServerOptions options = null, string nickname = "테스터", int point = 100)
        {
            string key = null;
            options ??= new ServerOptions();
            var configure = options.Configure;
            options.Configure = state => { configure?.Invoke(state); key = state.AddMember(nickname, point).ApiKey; };
            return StartAsync(options, dir =>
            {
                Directory.CreateDirectory(Path.Combine(dir, "secure-storage"));
                File.WriteAllText(Path.Combine(dir, "secure-storage", "apikey"), key);
            });
        }

        public async ValueTask DisposeAsync()
        {
            Device?.Dispose();
            if (Server != null) await Server.DisposeAsync();
            try { Directory.Delete(DataDir, true); } catch { }
        }
    }
}
