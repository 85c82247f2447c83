// Stand-in for fastJSON (fastJSON.JSON, JSONParameters): objects to JSON text and back, handed on to Newtonsoft.Json with
// fastJSON's choices: public fields and writable properties, enums by name, "$type" extensions unless turned off.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace fastJSON
{
    public sealed class JSONParameters
    {
        /// <summary>Writes "$type" so that objects read back as the type written.</summary>
        public bool UseExtensions = true;
        public bool SerializeNullValues = true;
        public bool UseUTCDateTime = true;
        public bool ShowReadOnlyProperties;
        /// <summary>Writes enums as their numbers instead of their names.</summary>
        public bool UseValuesOfEnums;

        public JSONParameters Clone() { return (JSONParameters)MemberwiseClone(); }
    }

    public static class JSON
    {
        public static JSONParameters Parameters = new JSONParameters();

        public static string ToJSON(object obj) { return ToJSON(obj, Parameters); }
        public static string ToJSON(object obj, JSONParameters param) { return JsonConvert.SerializeObject(obj, Settings(param)); }

        public static T ToObject<T>(string json) { return (T)ToObject(json, typeof(T)); }
        public static T ToObject<T>(string json, JSONParameters param) { return (T)ToObject(json, typeof(T), param); }
        public static object ToObject(string json, Type type) { return ToObject(json, type, Parameters); }
        public static object ToObject(string json, Type type, JSONParameters param) { return JsonConvert.DeserializeObject(json, type, Settings(param)); }
        /// <summary>Reads the text as the type its "$type" names, else as plain values (see Parse).</summary>
        public static object ToObject(string json)
        {
            JToken t = JToken.Parse(json);
            return t is JObject o && o["$type"] != null ? JsonConvert.DeserializeObject(json, Settings(Parameters)) : Plain(t);
        }

        /// <summary>The text as plain values: objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double.</summary>
        public static object Parse(string json) { return Plain(JToken.Parse(json)); }

        public static object FillObject(object input, string json)
        {
            JsonConvert.PopulateObject(json, input, Settings(Parameters));
            return input;
        }
        public static object DeepCopy(object obj) { return obj == null ? null : ToObject(ToJSON(obj), obj.GetType()); }
        public static T DeepCopy<T>(T obj) { return (T)DeepCopy((object)obj); }
        public static string Beautify(string input) { return JToken.Parse(input).ToString(Formatting.Indented); }

        static object Plain(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object: return ((JObject)t).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array: return t.Select(Plain).ToList();
                case JTokenType.Integer: return (long)t;
                case JTokenType.Float: return (double)t;
                case JTokenType.Boolean: return (bool)t;
                case JTokenType.Null: case JTokenType.Undefined: return null;
                default: return (string)t;
            }
        }

        static readonly Resolver Writable = new Resolver(false), WithReadOnly = new Resolver(true);

        static JsonSerializerSettings Settings(JSONParameters p)
        {
            var s = new JsonSerializerSettings
            {
                ContractResolver = p.ShowReadOnlyProperties ? WithReadOnly : Writable,
                NullValueHandling = p.SerializeNullValues ? NullValueHandling.Include : NullValueHandling.Ignore,
                TypeNameHandling = p.UseExtensions ? TypeNameHandling.Auto : TypeNameHandling.None,
                DateTimeZoneHandling = p.UseUTCDateTime ? DateTimeZoneHandling.Utc : DateTimeZoneHandling.Local,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
            if (!p.UseValuesOfEnums) s.Converters.Add(new StringEnumConverter());
            return s;
        }

        // fastJSON's members: public fields and properties with a public setter (read-only ones if asked for).
        sealed class Resolver : DefaultContractResolver
        {
            readonly bool readOnly;
            public Resolver(bool readOnly) { this.readOnly = readOnly; }
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return base.GetSerializableMembers(objectType).Where(m => !(m is PropertyInfo pi) || readOnly || pi.GetSetMethod() != null).ToList();
            }
        }
    }
}
