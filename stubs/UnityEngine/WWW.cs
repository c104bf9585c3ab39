// Stand-in for UnityEngine.WWW, WWWForm and WWWTranscoder, built on the UnityWebRequest stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string verb = postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST;
            request = new UnityWebRequest(url, verb, new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            if (postData != null && request.GetRequestHeader("Content-Type") == null) request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            request.SendWebRequest();
        }

        public string url { get; }
        public bool isDone => request.isDone;
        public override bool keepWaiting => !request.isDone;
        public float progress => request.isDone ? 1 : Math.Max(0, request.downloadProgress);
        public float uploadProgress => request.uploadProgress;
        public int bytesDownloaded => (int)request.downloadedBytes;
        // null when the request succeeded; an HTTP status of 400 or more counts as an error, as in Unity
        public string error
        {
            get
            {
                if (!request.isDone) return null;
                if (request.isNetworkError) return request.error;
                return request.responseCode >= 400 ? request.responseCode + " " + StatusText(request.responseCode) : null;
            }
        }
        static string StatusText(long code) => code == 404 ? "Not Found" : code == 403 ? "Forbidden" : code == 500 ? "Internal Server Error" : code == 400 ? "Bad Request" : "Error";
        public byte[] bytes => request.isDone && !request.isNetworkError ? request.downloadHandler.data : new byte[0];
        public string text => request.isDone && !request.isNetworkError ? request.downloadHandler.text : "";
        public Dictionary<string, string> responseHeaders => request.GetResponseHeaders() ?? new Dictionary<string, string>();
        public static string EscapeURL(string s) => WWWTranscoder.URLEncode(s);
        public static string UnEscapeURL(string s) => WWWTranscoder.URLDecode(s);
        public void Dispose() { request.Dispose(); }
    }

    public class WWWForm
    {
        readonly List<string> names = new List<string>(), files = new List<string>(), types = new List<string>();
        readonly List<byte[]> values = new List<byte[]>();
        bool multipart;
        readonly string boundary = "----UnityBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { Add(fieldName, e.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\""); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType = null)
        {
            multipart = true;
            Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
        }
        void Add(string n, byte[] v, string f, string t) { names.Add(n); values.Add(v); files.Add(f); types.Add(t); }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            { "Content-Type", multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" }
        };

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                for (int i = 0; i < names.Count; i++)
                {
                    if (multipart)
                    {
                        string head = "--" + boundary + "\r\nContent-Type: " + types[i] + "\r\nContent-disposition: form-data; name=\"" + names[i] + "\""
                            + (files[i] != null ? "; filename=\"" + files[i] + "\"" : "") + "\r\n\r\n";
                        Write(ms, Encoding.UTF8.GetBytes(head));
                        Write(ms, values[i]);
                        Write(ms, Encoding.UTF8.GetBytes("\r\n"));
                    }
                    else
                    {
                        if (i > 0) ms.WriteByte((byte)'&');
                        Write(ms, Encoding.UTF8.GetBytes(WWWTranscoder.URLEncode(names[i]) + "=" + WWWTranscoder.URLEncode(Encoding.UTF8.GetString(values[i]))));
                    }
                }
                if (multipart) Write(ms, Encoding.UTF8.GetBytes("--" + boundary + "--"));
                return ms.ToArray();
            }
        }
        static void Write(Stream s, byte[] b) { s.Write(b, 0, b.Length); }
    }

    public static class WWWTranscoder
    {
        // form encoding: unreserved characters kept, space as '+', the rest as %XX of the UTF-8 bytes
        public static string URLEncode(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if (char.IsLetterOrDigit(c) && b < 128 || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
        public static string URLDecode(string s) => Uri.UnescapeDataString((s ?? "").Replace('+', ' '));
    }
}
