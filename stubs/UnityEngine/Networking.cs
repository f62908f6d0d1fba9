// Stand-in for UnityEngine.Networking: UnityWebRequest does real HTTP (the game reaches the
// content server on loopback). A reply is fetched while the frame loop waits for it, then handed
// over at 256 KiB a frame, so downloadProgress moves as in a real download. `url` returns its input
// unchanged. An asset bundle is the stand-in's own manifest file (see AssetBundle).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbHEAD = "HEAD";
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();
        const int BytesPerFrame = 256 * 1024;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        Task<HttpResponseMessage> task;
        byte[] body;
        long shown;
        bool sent, disposed, finished;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get { return !finished ? Result.InProgress : error == null ? Result.Success : responseCode >= 400 ? Result.ProtocolError : Result.ConnectionError; } }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        public bool isDone { get { CheckDisposed(); return finished; } }
        public float downloadProgress { get { CheckDisposed(); return finished ? 1f : body == null || body.Length == 0 ? 0f : shown / (float)body.Length; } }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, "DELETE"); }
        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public string GetResponseHeader(string name)
        {
            string v;
            return responseHeaders.TryGetValue(name.ToLowerInvariant(), out v) ? v : null;
        }

        void CheckDisposed() { if (disposed) throw new ArgumentNullException("UnityWebRequest has already been destroyed"); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            CheckDisposed();
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent");
            sent = true;
            HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null && uploadHandler.data != null)
            {
                msg.Content = new ByteArrayContent(uploadHandler.data);
                if (!string.IsNullOrEmpty(uploadHandler.contentType)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
            }
            foreach (KeyValuePair<string, string> h in headers)
                if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value))
                {
                    if (msg.Content == null) msg.Content = new ByteArrayContent(new byte[0]);
                    msg.Content.Headers.Remove(h.Key);
                    msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            try { task = client.SendAsync(msg); }
            catch (Exception ex) { task = Task.FromException<HttpResponseMessage>(ex); }
            Engine.OnFrame += Pump;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.doneWhen = () => finished || disposed;
            return op;
        }

        void Pump()
        {
            if (disposed) { Engine.OnFrame -= Pump; return; }
            if (body == null)
            {
                try
                {
                    // A timeout of 0 waits up to 30 seconds here, unlike Unity, where 0 means the
                    // request never times out; the wait also blocks the frame loop until the reply
                    // or the limit.
                    if (!task.Wait(TimeSpan.FromSeconds(timeout > 0 ? timeout : 30))) throw new TimeoutException("Request timeout");
                    HttpResponseMessage res = task.Result;
                    responseCode = (long)res.StatusCode;
                    foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToLowerInvariant()] = string.Join(",", h.Value);
                    body = res.Content.ReadAsByteArrayAsync().Result;
                    if (!res.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
                }
                catch (Exception ex)
                {
                    Exception inner = ex is AggregateException a && a.InnerException != null ? a.InnerException : ex;
                    // Every failure other than a timeout gets this one message and leaves
                    // responseCode at 0, unlike Unity, which reports the specific cause (such as
                    // an unresolved host).
                    error = inner is TimeoutException ? "Request timeout" : "Cannot connect to destination host";
                    body = new byte[0];
                }
                return;
            }
            shown = Math.Min(body.Length, shown + BytesPerFrame);
            if (shown < body.Length) return;
            Engine.OnFrame -= Pump;
            // After an error status the download handler receives nothing, so its data stays null
            // and text is "", unlike Unity, where the body of an error reply is still readable
            // from the handler.
            if (error == null && downloadHandler != null) downloadHandler.Receive(body, url);
            finished = true;
        }

        public void Dispose() { disposed = true; Engine.OnFrame -= Pump; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public bool isDone { get; private set; }
        internal virtual void Receive(byte[] bytes, string url) { data = bytes; isDone = true; }
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored here, unlike Unity, where it decides whether the texture's
        /// pixels can be read.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        internal override void Receive(byte[] bytes, string url)
        {
            base.Receive(bytes, url);
            // The texture is a blank 2x2 named after the file, unlike Unity, which decodes the
            // downloaded image into it.
            texture = new Texture2D(2, 2) { name = System.IO.Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
        }
        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        internal uint version;
        public AssetBundle assetBundle { get; private set; }
        /// <summary>
        /// The crc is never checked here, and this overload also drops the version, unlike Unity,
        /// which fails the download on a CRC mismatch.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { this.version = version; }
        internal override void Receive(byte[] bytes, string url)
        {
            base.Receive(bytes, url);
            assetBundle = AssetBundle.FromManifest(text, url);
            Caching.Add(url, version);
        }
        public static AssetBundle GetContent(UnityWebRequest www) { return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle; }
    }
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
        }
    }
    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, 0, 0); }
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, version, crc), null);
        }
    }
}

namespace UnityEngine
{
    /// <summary>The stand-in's asset bundle: a JSON manifest, {"assets":[{"name":..,"type":..,"length":..}]}.
    /// LoadAsset gives placeholders named as asked; an AudioClip or AnimationClip gets its length. A
    /// GameObject may list "children" (paths of child objects, e.g. a rig) and "components" (type
    /// names its author added in the editor, where adding a component runs its Reset).
    /// An asset whose name has a builder in Builders is what that builder makes (a GameObject it
    /// makes becomes an asset outside the scene; a timeline without a duration gets the length).</summary>
    public class AssetBundle : Object
    {
        public static readonly Dictionary<string, Func<Object>> Builders = new Dictionary<string, Func<Object>>();
        internal class Entry { public string name = "", type = ""; public float length; public List<string> children = new List<string>(), components = new List<string>(); }
        internal class Manifest { public List<Entry> assets = new List<Entry>(); }
        Manifest manifest = new Manifest();

        internal static AssetBundle FromManifest(string json, string url)
        {
            AssetBundle bundle = new AssetBundle { name = System.IO.Path.GetFileName(url) };
            try { bundle.manifest = Newtonsoft.Json.JsonConvert.DeserializeObject<Manifest>(json) ?? new Manifest(); }
            catch (Newtonsoft.Json.JsonException) { }
            return bundle;
        }
        /// <summary>A bundle file read from disk (an editor scene references its assets so).</summary>
        public static AssetBundle LoadFromFile(string path) { return FromManifest(System.IO.File.ReadAllText(path), path); }
        public string[] GetAllAssetNames() { return manifest.assets.Select(a => a.name).ToArray(); }
        public bool Contains(string name) { return manifest.assets.Any(a => a.name == name); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        /// <summary>
        /// The requested type is not checked against the entry's type here, unlike Unity, which
        /// returns null when the asset is not of that type.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            Entry e = manifest.assets.FirstOrDefault(a => a.name == name);
            if (e == null) return null;
            return Make(e, type);
        }
        public T[] LoadAllAssets<T>() where T : Object
        {
            return manifest.assets.Where(a => a.type == "" || a.type == typeof(T).Name).Select(a => (T)Make(a, typeof(T))).ToArray();
        }
        static Object Make(Entry e, Type type)
        {
            Func<Object> build;
            if (Builders.TryGetValue(e.name, out build))
            {
                Object built = null;
                Engine.Suspend(() => built = build());
                GameObject root = built as GameObject ?? (built as Component)?.gameObject;
                if (root != null) { root.isAsset = true; Engine.RemoveRoot(root); }
                if (built is Timeline.TimelineAsset made && made.fixedDuration <= 0) made.fixedDuration = e.length;
                return built;
            }
            if (type == typeof(GameObject))
            {
                GameObject go = null;
                Engine.Suspend(() => { go = new GameObject(e.name) { isAsset = true }; Engine.RemoveRoot(go); Author(go, e); go.isPlaceholder = true; });
                return go;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = e.name;
            if (asset is AudioClip clip) clip.length = e.length;
            if (asset is AnimationClip anim && e.length > 0) anim.length = e.length;
            if (asset is Timeline.TimelineAsset timeline) timeline.fixedDuration = e.length;
            return asset;
        }
        static void Author(GameObject go, Entry e)
        {
            foreach (string path in e.children)
            {
                Transform parent = go.transform;
                foreach (string part in path.Split('/'))
                {
                    Transform child = parent.Find(part);
                    if (child == null) { child = new GameObject(part).transform; child.SetParent(parent, false); }
                    parent = child;
                }
            }
            foreach (string name in e.components)
                go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t)));
            foreach (Component c in go.GetComponents<Component>())
                c.GetType().GetMethod("Reset", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
        }
        /// <summary>
        /// Unloading does nothing here, unlike Unity, which releases the bundle and, when passed
        /// true, also destroys the assets loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        static readonly HashSet<string> cached = new HashSet<string>();
        internal static void Add(string url, uint version) { cached.Add(url + "#" + version); }
        public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
        public static bool ClearAllCachedVersions(string assetBundleName)
        {
            cached.RemoveWhere(c => c.Contains("/" + assetBundleName + "#"));
            return true;
        }
        public static bool ClearCache() { cached.Clear(); return true; }
    }
}
