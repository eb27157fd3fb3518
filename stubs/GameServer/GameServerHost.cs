// Stand-in for the game server, not the real server: an HttpListener on 127.0.0.1 with a data folder.
// GET returns the file at that path in the folder (404 when missing). POST answers the command (the last
// path segment) with replies/<command>.json from the folder as it is, or {"result":0} when there is none.
// A multipart POST to patch/upload keeps its file under its "name" field in memory while the server runs,
// and GET patch/photo/<name> serves it back. Each request is logged with its body to standard output and kept in Requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace GameServer
{
    public class ServerRequest
    {
        public string Method;
        public string Path;
        public string Command;
        public string Body;
    }

    public class GameServerHost : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public int Port { get; private set; }
        public string DataFolder { get; set; }

        /// <summary>Every request so far, oldest first; lock on the list while reading it.</summary>
        public List<ServerRequest> Requests { get; } = new List<ServerRequest>();

        /// <summary>Uploaded photos by their path, patch/photo/<name>, kept while the server runs.</summary>
        readonly Dictionary<string, byte[]> photos = new Dictionary<string, byte[]>();

        /// <summary>port 0 picks a free port.</summary>
        public GameServerHost(int port, string dataFolder)
        {
            Port = port > 0 ? port : FindFreePort();
            DataFolder = dataFolder;
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        }

        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        static int FindFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Loop);
            Console.WriteLine("[GameServer] listening on " + BaseUrl + " data " + Path.GetFullPath(DataFolder));
        }

        public void Stop()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
        }

        public void Dispose()
        {
            Stop();
            listener.Close();
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;     // stopped
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[GameServer] " + e.Message);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            MemoryStream content = new MemoryStream();
            request.InputStream.CopyTo(content);
            string body = Encoding.UTF8.GetString(content.ToArray());

            ServerRequest entry = new ServerRequest();
            entry.Method = request.HttpMethod;
            entry.Path = path;
            entry.Command = path.TrimEnd('/').Substring(path.TrimEnd('/').LastIndexOf('/') + 1);
            entry.Body = body;
            lock (Requests)
            {
                Requests.Add(entry);
            }
            bool upload = request.HttpMethod == "POST" && path == "/patch/upload";
            Console.WriteLine("[GameServer] " + entry.Method + " " + path + (body.Length > 0 ? " " + (upload ? content.Length + " bytes" : body) : ""));
            if (upload)
            {
                KeepUpload(request.ContentType, content);
            }

            string folder = Path.GetFullPath(DataFolder);
            byte[] answer;
            if (request.HttpMethod == "POST")
            {
                string file = Path.Combine(folder, "replies", entry.Command + ".json");
                answer = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("{\"result\":0}");
                context.Response.ContentType = "application/json; charset=utf-8";
            }
            else if (!photos.TryGetValue(path, out answer))
            {
                string file = Path.GetFullPath(Path.Combine(folder, path.TrimStart('/')));
                if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                answer = File.ReadAllBytes(file);
            }
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        void KeepUpload(string contentType, MemoryStream content)
        {
            string boundary = HeaderUtilities.RemoveQuotes(MediaTypeHeaderValue.Parse(contentType).Boundary).Value;
            content.Position = 0;
            MultipartReader reader = new MultipartReader(boundary, content);
            string name = null;
            byte[] file = null;
            for (MultipartSection section = reader.ReadNextSectionAsync().Result; section != null; section = reader.ReadNextSectionAsync().Result)
            {
                ContentDispositionHeaderValue disposition = ContentDispositionHeaderValue.Parse(section.ContentDisposition);
                MemoryStream part = new MemoryStream();
                section.Body.CopyTo(part);
                if (disposition.FileName.HasValue) file = part.ToArray();
                else if (HeaderUtilities.RemoveQuotes(disposition.Name).Value == "name") name = Encoding.UTF8.GetString(part.ToArray());
            }
            if (name != null && file != null)
            {
                photos["/patch/photo/" + name] = file;
            }
        }
    }
}
