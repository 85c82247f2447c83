// Stand-in for the Unity engine's AssetBundle. Unity's bundle format isn't read here: a bundle in its plainest form is a
// zip archive, one entry an asset at its project path (e.g. "Data/Table/Unit.asset"), found by that path with or without
// its extension. A TextAsset is the entry's bytes; any other asset is the entry's text, its serialized fields one
// "field: value" a line, as Unity's text serialization writes them: numbers, enum names, text; a field that holds an asset
// names another entry of the bundle (a shader, its name); an array lists them with commas. A material's "_Name: entry"
// lines are its textures, and "shaderKeywords: A B" its keywords. Bytes that aren't a zip archive hold no assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<AssetBundle> loaded = new HashSet<AssetBundle>();
        /// <summary>Whether a bundle is loaded and not unloaded: then art comes from the bundles (see Resources.Load).</summary>
        internal static bool AnyLoaded { get { return loaded.Count > 0; } }
        public byte[] bytes { get; private set; }
        internal AssetBundle(byte[] bytes)
        {
            this.bytes = bytes;
            loaded.Add(this);
            try
            {
                using var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
                foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Length > 0 || !e.FullName.EndsWith("/")))
                {
                    using var s = e.Open();
                    var m = new MemoryStream();
                    s.CopyTo(m);
                    entries[e.FullName.Replace('\\', '/')] = m.ToArray();
                }
            }
            catch (InvalidDataException) { }
        }

        string Find(string name)
        {
            if (string.IsNullOrEmpty(name) || destroyed) return null;
            name = name.Replace('\\', '/');
            if (entries.ContainsKey(name)) return entries.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            return entries.Keys.FirstOrDefault(k => string.Equals(Path.ChangeExtension(k, null), name, StringComparison.OrdinalIgnoreCase));
        }

        public Object mainAsset { get { return null; } }
        public bool Contains(string name) { return Find(name) != null; }
        public string[] GetAllAssetNames() { return entries.Keys.ToArray(); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object[] LoadAllAssets() { return entries.Keys.Select(k => LoadAsset(k)).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { bytes = null; entries.Clear(); destroyed = true; loaded.Remove(this); }

        public Object LoadAsset(string name, Type type)
        {
            string key = Find(name);
            if (key == null) return null;
            if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(entries[key]) { name = Path.GetFileNameWithoutExtension(key) };
            Object asset = type == typeof(Texture2D) ? new Texture2D(0, 0, TextureFormat.RGBA32, false)
                : typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type)
                : Resources.Placeholder(type, key);
            if (asset == null) return null;
            asset.name = Path.GetFileNameWithoutExtension(key);
            foreach (string line in Encoding.UTF8.GetString(entries[key]).Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) Set(asset, line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
            }
            return asset;
        }

        void Set(Object asset, string field, string value)
        {
            if (asset is Material material && field.StartsWith("_")) { material.SetTexture(field, LoadAsset(value, typeof(Texture2D)) as Texture); return; }
            if (asset is Material keyed && field == "shaderKeywords") { keyed.shaderKeywords = value.Split(' ', StringSplitOptions.RemoveEmptyEntries); return; }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = null;
            PropertyInfo p = null;
            for (Type t = asset.GetType(); t != null && f == null && p == null; t = t.BaseType)
            {
                f = t.GetField(field, all | BindingFlags.DeclaredOnly);
                p = f == null ? t.GetProperty(field, all | BindingFlags.DeclaredOnly) : null;
            }
            Type type = f?.FieldType ?? p?.PropertyType;
            if (type == null) return;
            object v = Value(type, value);
            if (f != null) f.SetValue(asset, v);
            else p.GetSetMethod(true)?.Invoke(asset, new[] { v });
        }

        object Value(Type type, string value)
        {
            if (type.IsArray)
            {
                string[] items = value.Length == 0 ? new string[0] : value.Split(',').Select(s => s.Trim()).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; ++i) array.SetValue(Value(type.GetElementType(), items[i]), i);
                return array;
            }
            if (type == typeof(Shader)) return Contains(value) ? LoadAsset(value, type) : Shader.Find(value);
            if (typeof(Object).IsAssignableFrom(type)) return LoadAsset(value, type);
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
