// Stand-in for UnityEngine.Networking.UnityWebRequest and its handlers: real HTTP through System.Net on a worker
// thread (the http_proxy environment setting applies), and file:// or absolute local paths read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal readonly MemoryStream buffer = new MemoryStream();
        public bool isDone { get; internal set; }
        public virtual byte[] data { get { lock (buffer) return buffer.ToArray(); } }
        public virtual string text => Encoding.UTF8.GetString(data);
        internal virtual void Receive(byte[] chunk, int count) { lock (buffer) buffer.Write(chunk, 0, count); }
        internal virtual void Finish() { isDone = true; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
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

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders;
        volatile bool done, started, aborted;
        long received;
        HttpWebRequest http;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isDone => done;
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref received);
        public float downloadProgress { get; private set; } = -1;
        public float uploadProgress => done ? 1 : 0;

        static UnityWebRequest()
        {
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 16;
            ResetProxy();
        }
        // the proxy named by the http_proxy environment setting, or none
        internal static void ResetProxy()
        {
            string p = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            WebRequest.DefaultWebProxy = string.IsNullOrEmpty(p) ? null : new WebProxy(p.Contains("://") ? p : "http://" + p);
        }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data) { contentType = form.headers["Content-Type"] });
            return r;
        }
        // a string body is sent form-url-encoded, as Unity does
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(WWWTranscoder.URLEncode(postData));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), body == null ? null : new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });
        }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
        public string GetRequestHeader(string name) => requestHeaders.TryGetValue(name, out string v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => responseHeaders;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (started) throw new InvalidOperationException("UnityWebRequest has already been sent");
            started = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this, doneCheck = () => done, progressCheck = () => Math.Max(0, downloadProgress) };
            EngineLoop.Track(op);
            ThreadPool.QueueUserWorkItem(_ => Run());
            return op;
        }

        public void Abort()
        {
            aborted = true;
            try { http?.Abort(); } catch (Exception) { }
        }

        void Run()
        {
            try
            {
                string path = LocalPath(url);
                if (path != null) ReadFile(path);
                else Fetch();
            }
            catch (Exception e)
            {
                Fail(Result.ConnectionError, aborted ? "Request aborted" : e.Message);
            }
            finally
            {
                downloadHandler?.Finish();
                if (downloadProgress < 0) downloadProgress = 1;
                done = true;
            }
        }

        static string LocalPath(string u)
        {
            if (u == null) return null;
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(u.Substring(7)).Replace("///", "/");
            if (u.StartsWith("/") || u.Length > 2 && u[1] == ':') return u;
            return null;
        }

        void ReadFile(string path)
        {
            if (!File.Exists(path)) { Fail(Result.ConnectionError, "Cannot connect to destination host"); return; }
            byte[] b = File.ReadAllBytes(path);
            downloadHandler?.Receive(b, b.Length);
            Interlocked.Exchange(ref received, b.Length);
            responseCode = 200;
            responseHeaders = new Dictionary<string, string> { { "Content-Length", b.Length.ToString() } };
            result = Result.Success;
        }

        void Fetch()
        {
            http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = method;
            http.AllowAutoRedirect = redirectLimit > 0;
            if (redirectLimit > 0) http.MaximumAutomaticRedirections = redirectLimit;
            if (timeout > 0) http.Timeout = http.ReadWriteTimeout = timeout * 1000;
            foreach (var h in requestHeaders)
            {
                switch (h.Key.ToLowerInvariant())
                {
                    case "content-type": http.ContentType = h.Value; break;
                    case "user-agent": http.UserAgent = h.Value; break;
                    case "accept": http.Accept = h.Value; break;
                    default: http.Headers[h.Key] = h.Value; break;
                }
            }
            byte[] body = uploadHandler?.data;
            if (body != null)
            {
                if (http.ContentType == null) http.ContentType = uploadHandler.contentType ?? "application/octet-stream";
                http.ContentLength = body.Length;
                using (Stream s = http.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)http.GetResponse(); }
            catch (WebException e) when (e.Response is HttpWebResponse r) { resp = r; }
            catch (WebException e)
            {
                Fail(Result.ConnectionError, e.Status == WebExceptionStatus.NameResolutionFailure ? "Cannot resolve destination host"
                    : e.Status == WebExceptionStatus.ConnectFailure ? "Cannot connect to destination host"
                    : e.Status == WebExceptionStatus.Timeout ? "Request timeout" : e.Message);
                return;
            }
            using (resp)
            {
                responseCode = (long)resp.StatusCode;
                responseHeaders = resp.Headers.AllKeys.ToDictionary(k => k, k => resp.Headers[k]);
                long total = resp.ContentLength;
                using (Stream s = resp.GetResponseStream())
                {
                    byte[] buf = new byte[16384];
                    int n;
                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    {
                        downloadHandler?.Receive(buf, n);
                        long got = Interlocked.Add(ref received, n);
                        if (total > 0) downloadProgress = (float)got / total;
                    }
                }
                if (responseCode >= 400) Fail(Result.ProtocolError, "HTTP/1.1 " + responseCode + " " + resp.StatusDescription);
                else result = Result.Success;
            }
        }

        void Fail(Result r, string message)
        {
            result = r;
            error = message;
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
            if (!done) Abort();
        }
    }
}
