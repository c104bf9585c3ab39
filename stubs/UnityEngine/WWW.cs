// Stand-in for UnityEngine.WWW, WWWForm and WWWTranscoder, built on the UnityWebRequest stand-in.
using System;
using System.Collections.Generic;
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
        public void Dispose() { request.Dispose(); }
    }

    // form fields sent url-encoded (application/x-www-form-urlencoded)
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(WWWTranscoder.URLEncode(fieldName)).Append('=').Append(WWWTranscoder.URLEncode(value));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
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
    }
}
