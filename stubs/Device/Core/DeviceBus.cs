// Stand-in device: the main loop, what the device shows outside the app's pages (toasts,
// notifications, a browser opening, a share, a video cue) and the requests that the person at the
// device answers (a photo, a sign-in account, an alert). Shared by every stand-in of stubs/.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn.Device
{
    /// <summary>A question the device puts to the person (or a test) and waits for.</summary>
    public class DeviceRequest
    {
        public string Kind { get; internal set; }
        public string Prompt { get; internal set; }
        public string[] Options { get; internal set; }
        internal TaskCompletionSource<string> Completion { get; } = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    public static class DeviceBus
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly List<DeviceRequest> requests = new List<DeviceRequest>();
        static int mainThreadId = -1;

        /// <summary>Raised for what the device shows beside the page: (kind, text).</summary>
        public static event Action<string, string> Output;
        /// <summary>Raised when a request waits for an answer.</summary>
        public static event Action<DeviceRequest> RequestAdded;
        /// <summary>Raised when an action posted to the main loop throws.</summary>
        public static event Action<Exception> Error;

        public static string DataDir
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("DEVICE_DATA_DIR");
                if (string.IsNullOrWhiteSpace(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "device-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == mainThreadId;

        public static void Post(Action action) => queue.Add(action);

        /// <summary>Runs posted actions on the calling thread, which becomes the main thread, until the token ends.</summary>
        public static void RunMainLoop(CancellationToken token)
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            try
            {
                foreach (var action in queue.GetConsumingEnumerable(token))
                {
                    try { action(); }
                    catch (Exception e) { if (Error != null) Error(e); else Console.Error.WriteLine(e); }
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>Runs a function on the main loop and returns its result.</summary>
        public static Task<T> Invoke<T>(Func<T> func)
        {
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() => { try { tcs.SetResult(func()); } catch (Exception e) { tcs.SetException(e); } });
            return tcs.Task;
        }

        public static void Print(string kind, string text) => Output?.Invoke(kind, text);

        public static Task<string> Ask(string kind, string prompt, params string[] options)
        {
            var request = new DeviceRequest { Kind = kind, Prompt = prompt, Options = options ?? new string[0] };
            lock (requests) requests.Add(request);
            RequestAdded?.Invoke(request);
            return request.Completion.Task;
        }

        public static DeviceRequest[] Pending
        {
            get { lock (requests) return requests.ToArray(); }
        }

        /// <summary>Answers the oldest waiting request of that kind (or of any kind when kind is null). False when none waits.</summary>
        public static bool Answer(string kind, string value)
        {
            DeviceRequest request;
            lock (requests)
            {
                request = requests.FirstOrDefault(r => kind == null || r.Kind == kind);
                if (request == null) return false;
                requests.Remove(request);
            }
            request.Completion.TrySetResult(value);
            return true;
        }
    }
}
