// Part of the stand-in for the game's servers (stubs/GameServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class HttpRequest
    {
        public string Method;
        /// <summary>Host without port: from the absolute URI of a proxy-form request, else the Host header.</summary>
        public string Host;
        /// <summary>Path without the query, URL-decoded.</summary>
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string BodyText
        {
            get { return Encoding.UTF8.GetString(Body); }
        }

        /// <summary>Form fields of a urlencoded or multipart body.</summary>
        public Dictionary<string, string> Form()
        {
            string type;
            Headers.TryGetValue("Content-Type", out type);
            type = type ?? "";
            if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                return ParseMultipart(type);
            }
            return ParseQuery(BodyText);
        }

        public static Dictionary<string, string> ParseQuery(string text)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                string v = eq < 0 ? "" : pair.Substring(eq + 1);
                d[Decode(k)] = Decode(v);
            }
            return d;
        }

        private static string Decode(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        private Dictionary<string, string> ParseMultipart(string type)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
            {
                return d;
            }
            string boundary = "--" + type.Substring(b + 9).Trim('"', ' ');
            string text = BodyText;
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0)
                {
                    continue;
                }
                string head = part.Substring(0, split);
                int n = head.IndexOf("name=\"", StringComparison.Ordinal);
                if (n < 0)
                {
                    continue;
                }
                string name = head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
                string value = part.Substring(split + 4);
                if (value.EndsWith("\r\n"))
                {
                    value = value.Substring(0, value.Length - 2);
                }
                d[name] = value;
            }
            return d;
        }
    }

    public class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static HttpResponse Text(string text, string type = "text/plain; charset=utf-8", int status = 200)
        {
            return new HttpResponse { Status = status, ContentType = type, Body = Encoding.UTF8.GetBytes(text) };
        }

        public static HttpResponse NotFound()
        {
            return Text("not found", status: 404);
        }
    }

    /// <summary>
    /// A small HTTP/1.1 server on a TcpListener: one request per connection (answered with
    /// Connection: close). Requests may name the server directly (origin form) or, as clients
    /// using it as their http_proxy do, with an absolute URI in the request line.
    /// </summary>
    public class HttpServer
    {
        private readonly TcpListener _listener;
        private readonly Func<HttpRequest, HttpResponse> _handler;
        private Thread _thread;
        private volatile bool _running;

        public HttpServer(IPAddress address, int port, Func<HttpRequest, HttpResponse> handler)
        {
            _listener = new TcpListener(address, port);
            _handler = handler;
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            _listener.Start();
            _running = true;
            _thread = new Thread(AcceptLoop) { IsBackground = true, Name = "http" };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            _listener.Stop();
        }

        private void AcceptLoop()
        {
            while (_running)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    HttpRequest req = Read(stream);
                    if (req == null)
                    {
                        return;
                    }
                    HttpResponse res;
                    try
                    {
                        res = _handler(req);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[http] " + req.Method + " " + req.Path + " failed: " + e);
                        res = HttpResponse.Text(e.Message, status: 500);
                    }
                    Console.WriteLine("[http] " + req.Method + " " + req.Host + req.Path + " -> " + res.Status);
                    Write(stream, req, res);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[http] connection error: " + e.Message);
                }
            }
        }

        private static HttpRequest Read(Stream stream)
        {
            string requestLine = ReadLine(stream);
            if (string.IsNullOrEmpty(requestLine))
            {
                return null;
            }
            string[] parts = requestLine.Split(' ');
            if (parts.Length < 2)
            {
                return null;
            }
            HttpRequest req = new HttpRequest { Method = parts[0].ToUpperInvariant() };
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    req.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            string target = parts[1];
            string pathAndQuery;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri = new Uri(target);
                req.Host = uri.Host;
                pathAndQuery = uri.PathAndQuery;
            }
            else
            {
                string host;
                req.Headers.TryGetValue("Host", out host);
                host = host ?? "";
                int colon = host.LastIndexOf(':');
                req.Host = colon > 0 && !host.EndsWith("]") ? host.Substring(0, colon) : host;
                pathAndQuery = target;
            }
            int q = pathAndQuery.IndexOf('?');
            req.Path = Uri.UnescapeDataString(q < 0 ? pathAndQuery : pathAndQuery.Substring(0, q));
            if (q >= 0)
            {
                req.Query = HttpRequest.ParseQuery(pathAndQuery.Substring(q + 1));
            }
            string lengthText;
            if (req.Headers.TryGetValue("Expect", out lengthText) && lengthText.ToLowerInvariant() == "100-continue")
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
            }
            if (req.Headers.TryGetValue("Content-Length", out lengthText))
            {
                req.Body = ReadExactly(stream, int.Parse(lengthText));
            }
            else if (req.Headers.TryGetValue("Transfer-Encoding", out lengthText) && lengthText.ToLowerInvariant().Contains("chunked"))
            {
                req.Body = ReadChunked(stream);
            }
            return req;
        }

        private static void Write(Stream stream, HttpRequest req, HttpResponse res)
        {
            StringBuilder head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(res.Status).Append(' ').Append(Reason(res.Status)).Append("\r\n");
            head.Append("Content-Type: ").Append(res.ContentType).Append("\r\n");
            head.Append("Content-Length: ").Append(res.Body.Length).Append("\r\n");
            head.Append("Connection: close\r\n\r\n");
            byte[] h = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(h, 0, h.Length);
            if (req.Method != "HEAD")
            {
                stream.Write(res.Body, 0, res.Body.Length);
            }
            stream.Flush();
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 404: return "Not Found";
                default: return "Error";
            }
        }

        private static string ReadLine(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    break;
                }
                if (b != '\r')
                {
                    bytes.Add((byte)b);
                }
            }
            if (b < 0 && bytes.Count == 0)
            {
                return null;
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buf = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buf, read, count - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            return buf;
        }

        private static byte[] ReadChunked(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                string sizeLine = ReadLine(stream);
                if (sizeLine == null)
                {
                    break;
                }
                int semi = sizeLine.IndexOf(';');
                int size = Convert.ToInt32((semi < 0 ? sizeLine : sizeLine.Substring(0, semi)).Trim(), 16);
                if (size == 0)
                {
                    ReadLine(stream);
                    break;
                }
                byte[] chunk = ReadExactly(stream, size);
                ms.Write(chunk, 0, chunk.Length);
                ReadLine(stream);
            }
            return ms.ToArray();
        }
    }
}
