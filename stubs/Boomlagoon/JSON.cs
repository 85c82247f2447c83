// Stand-in for Boomlagoon's JSON (Boomlagoon.JSON: JSONObject, JSONArray, JSONValue, JSONValueType): a JSON tree to read and
// build; parsing is handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Boomlagoon.JSON
{
    public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

    public class JSONValue
    {
        public JSONValueType Type { get; private set; }
        public string Str { get; set; }
        public double Number { get; set; }
        public JSONObject Obj { get; set; }
        public JSONArray Array { get; set; }
        public bool Boolean { get; set; }

        public JSONValue(JSONValueType type) { Type = type; }
        public JSONValue(string str) { Type = JSONValueType.String; Str = str; }
        public JSONValue(double number) { Type = JSONValueType.Number; Number = number; }
        public JSONValue(JSONObject obj) { if (obj == null) Type = JSONValueType.Null; else { Type = JSONValueType.Object; Obj = obj; } }
        public JSONValue(JSONArray array) { Type = JSONValueType.Array; Array = array; }
        public JSONValue(bool boolean) { Type = JSONValueType.Boolean; Boolean = boolean; }
        public JSONValue(JSONValue value)
        {
            Type = value.Type;
            switch (Type)
            {
                case JSONValueType.String: Str = value.Str; break;
                case JSONValueType.Number: Number = value.Number; break;
                case JSONValueType.Boolean: Boolean = value.Boolean; break;
                case JSONValueType.Object: if (value.Obj != null) Obj = new JSONObject(value.Obj); break;
                case JSONValueType.Array: Array = new JSONArray(value.Array); break;
            }
        }

        public static implicit operator JSONValue(string str) { return new JSONValue(str); }
        public static implicit operator JSONValue(double number) { return new JSONValue(number); }
        public static implicit operator JSONValue(JSONObject obj) { return new JSONValue(obj); }
        public static implicit operator JSONValue(JSONArray array) { return new JSONValue(array); }
        public static implicit operator JSONValue(bool boolean) { return new JSONValue(boolean); }

        internal static JSONValue From(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object: return new JSONValue(JSONObject.From((JObject)t));
                case JTokenType.Array: return new JSONValue(JSONArray.From((JArray)t));
                case JTokenType.Integer: case JTokenType.Float: return new JSONValue((double)t);
                case JTokenType.Boolean: return new JSONValue((bool)t);
                case JTokenType.Null: case JTokenType.Undefined: return new JSONValue(JSONValueType.Null);
                // Newtonsoft reads a string that looks like a date as a Date token, so it lands
                // here and comes back in Newtonsoft's own string form, which need not match the
                // text. Boomlagoon keeps such a string exactly as written.
                default: return new JSONValue((string)t);
            }
        }

        public override string ToString()
        {
            switch (Type)
            {
                case JSONValueType.Object: return Obj.ToString();
                case JSONValueType.Array: return Array.ToString();
                case JSONValueType.Boolean: return Boolean ? "true" : "false";
                case JSONValueType.Number: return Number.ToString(CultureInfo.InvariantCulture);
                case JSONValueType.String: return JsonConvert.ToString(Str);
                default: return "null";
            }
        }
    }

    public class JSONArray : IEnumerable<JSONValue>
    {
        readonly List<JSONValue> values = new List<JSONValue>();

        public JSONArray() { }
        public JSONArray(JSONArray array) { values = array.values.Select(v => new JSONValue(v)).ToList(); }

        public void Add(JSONValue value) { values.Add(value); }
        public JSONValue this[int index] { get { return values[index]; } set { values[index] = value; } }
        public int Length { get { return values.Count; } }
        public void Remove(int index) { if (index >= 0 && index < values.Count) values.RemoveAt(index); }
        public void Clear() { values.Clear(); }
        public static JSONArray operator +(JSONArray lhs, JSONArray rhs)
        {
            var result = new JSONArray(lhs);
            foreach (JSONValue v in rhs.values) result.Add(v);
            return result;
        }

        /// <summary>The array that the text holds, or null if the text isn't a JSON array.</summary>
        public static JSONArray Parse(string jsonString)
        {
            try { return JToken.Parse(jsonString) is JArray a ? From(a) : null; }
            catch (JsonException) { return null; }
        }
        internal static JSONArray From(JArray a)
        {
            var result = new JSONArray();
            foreach (JToken t in a) result.Add(JSONValue.From(t));
            return result;
        }

        public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public override string ToString() { return "[" + string.Join(",", values.Select(v => v.ToString())) + "]"; }
    }

    public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

        public JSONObject() { }
        public JSONObject(JSONObject other) { foreach (var kv in other.values) values[kv.Key] = new JSONValue(kv.Value); }

        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public JSONValue GetValue(string key) { return values.TryGetValue(key, out JSONValue v) ? v : null; }
        public string GetString(string key) { return GetValue(key)?.Str ?? string.Empty; }
        public double GetNumber(string key) { return GetValue(key)?.Number ?? double.NaN; }
        public JSONObject GetObject(string key) { return GetValue(key)?.Obj; }
        public bool GetBoolean(string key) { return GetValue(key)?.Boolean ?? false; }
        public JSONArray GetArray(string key) { return GetValue(key)?.Array; }
        public JSONValue this[string key] { get { return GetValue(key); } set { values[key] = value; } }
        public void Add(string key, JSONValue value) { values[key] = value; }
        public void Add(KeyValuePair<string, JSONValue> pair) { values[pair.Key] = pair.Value; }
        public void Remove(string key) { values.Remove(key); }
        public void Clear() { values.Clear(); }

        /// <summary>The object that the text holds, or null if the text isn't a JSON object.</summary>
        public static JSONObject Parse(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString)) return null;
            // Newtonsoft also accepts text that Boomlagoon's own parser rejects, such as
            // single-quoted strings or comments. For such text this stub can return an object
            // where Boomlagoon returns null.
            try { return JToken.Parse(jsonString) is JObject o ? From(o) : null; }
            catch (JsonException) { return null; }
        }
        internal static JSONObject From(JObject o)
        {
            var result = new JSONObject();
            foreach (JProperty p in o.Properties()) result.values[p.Name] = JSONValue.From(p.Value);
            return result;
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public override string ToString() { return "{" + string.Join(",", values.Select(kv => JsonConvert.ToString(kv.Key) + ":" + kv.Value)) + "}"; }
    }
}
