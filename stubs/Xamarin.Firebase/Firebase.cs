// Stand-in for Firebase instance id and messaging. The token is made once and kept in a file under
// the device's data folder. The device delivers a push through FirebaseMessagingService.Deliver,
// and a new token through DeliverNewToken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Gms.Tasks;
using StandIn.Device;

namespace Firebase.Iid
{
    public interface IInstanceIdResult : Android.Runtime.IJavaObject
    {
        string Id { get; }
        string Token { get; }
    }

    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>Completes later on the main loop with the device's token.</summary>
        public Task GetInstanceId()
        {
            var source = new TaskCompletionSource();
            DeviceBus.Post(() =>
            {
                var file = Path.Combine(DeviceBus.DataDir, "push-token.txt");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));
                var token = File.ReadAllText(file).Trim();
                source.SetResult(new InstanceIdResult { Id = token.Substring(0, Math.Min(11, token.Length)), Token = token });
            });
            return source.Task;
        }

        class InstanceIdResult : Java.Lang.Object, IInstanceIdResult
        {
            public string Id { get; set; }
            public string Token { get; set; }
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = new Dictionary<string, string>(data); }

        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }

        /// <summary>
        /// Device side: delivers a push with the given data to the app's messaging service (the one
        /// subclass in the loaded assemblies), on a worker thread as the messaging service runs.
        /// Returns the task of the delivery; false when the app has no messaging service.
        /// </summary>
        public static System.Threading.Tasks.Task<bool> Deliver(IDictionary<string, string> data) =>
            Run(service => service.OnMessageReceived(new RemoteMessage(data)));

        /// <summary>
        /// Device side: the device's token changes (to the one given, else a fresh one); GetInstanceId
        /// answers it from now on, and the app's messaging service gets it through OnNewToken.
        /// </summary>
        public static System.Threading.Tasks.Task<bool> DeliverNewToken(string token = null)
        {
            token ??= Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(DeviceBus.DataDir, "push-token.txt"), token);
            return Run(service => service.OnNewToken(token));
        }

        static System.Threading.Tasks.Task<bool> Run(Action<FirebaseMessagingService> handle)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.IsSubclassOf(typeof(FirebaseMessagingService)) && !t.IsAbstract);
            if (type == null) return System.Threading.Tasks.Task.FromResult(false);
            return System.Threading.Tasks.Task.Run(() =>
            {
                handle((FirebaseMessagingService)Activator.CreateInstance(type));
                return true;
            });
        }
    }
}
