// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient (GET, POST of a form, POST of bytes with headers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests fail after 30 seconds in this stub; Unity's WWW sets no timeout of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task<(int status, string reason, byte[] body)> task;
        byte[] mBytes = new byte[0];
        string mError;
        bool mDone;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null, "GET") { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, "POST") { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, "POST") { }

        WWW(string url, byte[] body, Dictionary<string, string> headers, string method)
        {
            this.url = url;
            HttpRequestMessage req;
            try { req = new HttpRequestMessage(new HttpMethod(method), url); }
            catch (Exception e) { mError = e.Message; mDone = true; return; }
            if (body != null)
            {
                req.Content = new ByteArrayContent(body);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            task = Send(req);
            Engine.requests.Add(this);
        }

        static async Task<(int, string, byte[])> Send(HttpRequestMessage req)
        {
            using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
                return ((int)res.StatusCode, res.ReasonPhrase, await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
        }

        // Takes the answer in once the request has finished (called on the game's thread).
        internal void Poll()
        {
            if (mDone || !task.IsCompleted) return;
            if (task.IsFaulted || task.IsCanceled)
            {
                Exception e = task.Exception?.GetBaseException();
                mError = e != null ? e.Message : "Request timed out";
            }
            else
            {
                var r = task.Result;
                mBytes = r.body ?? new byte[0];
                if (r.status < 200 || r.status > 299) mError = r.status + " " + r.reason;
            }
            mDone = true;
            Engine.requests.Remove(this);
        }

        public bool isDone { get { Poll(); return mDone; } }
        public string error { get { Poll(); return mError; } }
        public byte[] bytes { get { Poll(); return mBytes; } }
        public string text { get { Poll(); return Encoding.UTF8.GetString(mBytes); } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----form" + Guid.NewGuid().ToString("N");
        bool binary;

        public void AddField(string fieldName, string value) { fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            binary = true;
            fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string> { { "Content-Type", binary ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" } };
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                for (int i = 0; i < fields.Count; i++)
                {
                    var f = fields[i];
                    if (!binary)
                    {
                        write((i > 0 ? "&" : "") + Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)));
                        continue;
                    }
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    if (f.fileName != null) write("; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime);
                    write("\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    write("\r\n");
                }
                if (binary) write("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
