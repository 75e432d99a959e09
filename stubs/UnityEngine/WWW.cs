// Stands in for Unity's UnityEngine.WWW: the request is made synchronously in the constructor, so it is
// done at once. host:port is first rewritten through UNITY_HOST_MAP ("from:port=to:port,...").
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WWW also has bytes, progress and audioClip, and it can be yielded in a coroutine;
    /// here the body is read only through text or texture.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        byte[] data = new byte[0];

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { ReadFile(url.Substring(7)); return; }
                Uri uri = Rewrite(new Uri(url));
                // TEST-NET and LAN addresses of the code are never contacted; they have to be mapped.
                if (uri.Host.StartsWith("203.0.113.") || uri.Host.StartsWith("192.168.")) { error = "Couldn't connect to host"; return; }
                HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (form != null)
                {
                    req.Content = new ByteArrayContent(form.data);
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage res = client.Send(req))
                {
                    MemoryStream body = new MemoryStream();
                    res.Content.ReadAsStream().CopyTo(body);
                    data = body.ToArray();
                    int code = (int)res.StatusCode;
                    if (code < 200 || code > 299) error = code + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is UriFormatException || e is IOException)
            {
                error = e is TaskCanceledException ? "Request timeout" : "Couldn't connect to host";
            }
        }

        void ReadFile(string path)
        {
            path = path.TrimStart('/');
            if (!Path.IsPathRooted(path)) path = "/" + path;
            if (File.Exists(path)) data = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        static Uri Rewrite(Uri uri)
        {
            string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
            if (string.IsNullOrEmpty(map)) return uri;
            foreach (string entry in map.Split(','))
            {
                string[] p = entry.Trim().Split('=');
                if (p.Length != 2) continue;
                string from = p[0].Trim(), to = p[1].Trim();
                bool match = from.Contains(':') ? string.Equals(from, uri.Host + ":" + uri.Port, StringComparison.OrdinalIgnoreCase)
                                                : string.Equals(from, uri.Host, StringComparison.OrdinalIgnoreCase);
                if (!match) continue;
                UriBuilder b = new UriBuilder(uri);
                int colon = to.LastIndexOf(':');
                b.Host = colon < 0 ? to : to.Substring(0, colon);
                b.Port = colon < 0 ? -1 : int.Parse(to.Substring(colon + 1));
                return b.Uri;
            }
            return uri;
        }

        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public string text { get { return Decode(data); } }
        public Texture2D texture { get { return new Texture2D(data); } }

        /// <summary>
        /// Does nothing, where Unity's Dispose aborts a running request and frees its resources.
        /// </summary>
        public void Dispose() { }
    }
}
