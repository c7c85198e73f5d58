// Stand-in for Android.Content.Res.Resources: strings by numeric id. The app's strings are given
// through Resources.Values (id → text); an id not given answers its hex name.
using System.Collections.Generic;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static readonly Dictionary<int, string> Values = new Dictionary<int, string>();

        public string GetString(int id) => Values.TryGetValue(id, out var text) ? text : $"0x{id:x8}";
    }
}
