// Stand-in for the Unity engine's WWW: the real HTTP request, made with HttpClient (file:// URLs read the file); a coroutine yields on it until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;
        internal static int Pending { get { return pending; } }

        readonly Task task;
        byte[] data;
        volatile bool done;
        // A local file, as Unity reads it, is done on a frame after the one that asked for it, never at once.
        readonly Func<bool> laterFrame;
        public string url { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) laterFrame = Engine.NextFrame();
            Interlocked.Increment(ref pending);
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = Uri.UnescapeDataString(url.Substring(7));
                        if (File.Exists(path)) data = await File.ReadAllBytesAsync(path);
                        else error = "Couldn't open file " + path;
                        return;
                    }
                    var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (postData != null) request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using HttpResponseMessage response = await client.SendAsync(request);
                    data = await response.Content.ReadAsByteArrayAsync();
                    // Only the response's own headers are kept, so content headers such as
                    // Content-Type go missing and there is no STATUS entry, both of which Unity
                    // includes.
                    foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.GetBaseException().Message; }
                finally { done = true; Interlocked.Decrement(ref pending); }
            });
        }

        public bool isDone { get { return done && (laterFrame == null || laterFrame()); } }
        /// <summary>
        /// Jumps straight from 0 to 1, whereas Unity reports partial progress.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public byte[] bytes { get { return done ? data ?? new byte[0] : new byte[0]; } }
        public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }
        /// <summary>
        /// Never decodes the downloaded image, unlike Unity, and audioClip below likewise ignores
        /// the data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(0, 0); } }
        public AudioClip audioClip { get { return new AudioClip(); } }
        public AudioClip GetAudioClip(bool threeD) { return audioClip; }
        /// <summary>An asset bundle made of the downloaded bytes (null until done or on error).</summary>
        public AssetBundle assetBundle { get { return done && error == null && data != null ? new AssetBundle(data) { name = Path.GetFileName(url) } : null; } }
        /// <summary>Downloads as a plain request: there is no bundle cache on this device.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        /// <summary>
        /// Does nothing here, whereas Unity's Dispose aborts an unfinished request.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        byte[] raw;
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        /// <summary>
        /// Makes the whole body these raw bytes, dropping the name and the other fields while the
        /// urlencoded Content-Type stays; Unity builds a multipart form instead.
        /// </summary>
        public void AddBinaryData(string name, byte[] contents) { raw = contents; }
        public byte[] data
        {
            get
            {
                if (raw != null) return raw;
                var sb = new StringBuilder();
                foreach (var f in fields) { if (sb.Length > 0) sb.Append('&'); sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value)); }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
