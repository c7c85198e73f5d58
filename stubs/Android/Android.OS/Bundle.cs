// Stand-in for Android.OS.Bundle: a key/value bag handed to activities.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
        public bool ContainsKey(string key) => values.ContainsKey(key);
    }
}
