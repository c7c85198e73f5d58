// Stand-in for org.json: the JSON object a Graph response carries.
using System.Collections.Generic;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    public class JSONObject : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// A null value is stored here; Android's org.json removes the key.
        /// </summary>
        public JSONObject Put(string name, string value) { values[name] = value; return this; }
        public bool Has(string name) => values.ContainsKey(name);
        public string GetString(string name) => values.TryGetValue(name, out var v) ? v?.ToString() : throw new JSONException("No value for " + name);
    }

    public class JSONArray : Java.Lang.Object { }
}
