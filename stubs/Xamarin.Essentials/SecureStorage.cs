// Stands in for Xamarin.Essentials' SecureStorage: each key is a file in the device's data folder
// (DEVICE_DATA_DIR/secure-storage), so what the app keeps (the sign-in key) outlives a restart.
// Works on the calling thread; needs no main thread.
using System.IO;
using System.Text;
using System.Threading.Tasks;
using StandIn.Device;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object gate = new object();

        static string PathOf(string key)
        {
            var dir = Path.Combine(DeviceBus.DataDir, "secure-storage");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, key);
        }

        /// <summary>The value stored under the key, or null when there is none.</summary>
        public static Task<string> GetAsync(string key)
        {
            lock (gate)
            {
                var path = PathOf(key);
                return Task.FromResult(File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null);
            }
        }

        /// <summary>Stores the value; a null value removes the key.</summary>
        public static Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var path = PathOf(key);
                if (value == null) File.Delete(path);
                else File.WriteAllText(path, value, Encoding.UTF8);
            }
            return Task.CompletedTask;
        }
    }
}
