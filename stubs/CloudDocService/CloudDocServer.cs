// Stand-in for the cloud document service that fileUploadUi uploads to (see the README): an HTTP
// server on 127.0.0.1 that makes folders, hands out upload URLs, stores the uploaded bytes under its
// data folder and records the file info. Every request must carry a token
// ("Authorization: Bearer TOKEN"); one without is refused with 401.
//   POST /folder      tokenId, cloudType, app        -> the folder's id
//   POST /uploadurl   folder, name, size             -> the URL to PUT the file's bytes to
//   PUT  /upload/ID   the file's bytes               -> stored as DATA/FOLDER/NAME
//   POST /fileinfo    folder, name, size             -> a line added to DATA/FOLDER/fileinfo.txt
// Usage: CloudDocService.exe PORT DATA
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace CloudDocService
{
    public class CloudDocServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> uploads = new ConcurrentDictionary<string, string>();
        private readonly string dataFolder;
        private readonly string baseUrl;

        public CloudDocServer(int port, string dataFolder)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
        }

        public void Start()
        {
            Directory.CreateDirectory(dataFolder);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            var server = new CloudDocServer(args.Length > 0 ? int.Parse(args[0]) : 8765, args.Length > 1 ? args[1] : "clouddata");
            server.Start();
            Console.WriteLine("Cloud document service on " + server.baseUrl + ", data in " + server.dataFolder);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            string answer = string.Empty;
            try
            {
                string auth = request.Headers["Authorization"] ?? string.Empty;
                string path = request.Url.AbsolutePath;
                if (!auth.StartsWith("Bearer ") || auth.Length == "Bearer ".Length)
                {
                    status = 401;
                    answer = "no token";
                }
                else if (request.HttpMethod == "PUT" && path.StartsWith("/upload/"))
                {
                    string target;
                    if (uploads.TryRemove(path.Substring("/upload/".Length), out target))
                    {
                        using (FileStream file = File.Create(target))
                        {
                            request.InputStream.CopyTo(file);
                        }
                    }
                    else
                    {
                        status = 404;
                    }
                }
                else if (request.HttpMethod == "POST")
                {
                    NameValueCollection form;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    }
                    if (path == "/folder")
                    {
                        answer = Safe(form["tokenId"]) + "_" + Safe(form["app"]);
                        Directory.CreateDirectory(Path.Combine(dataFolder, answer));
                    }
                    else if (path == "/uploadurl" && Directory.Exists(Path.Combine(dataFolder, Safe(form["folder"]))))
                    {
                        string id = Guid.NewGuid().ToString("N");
                        uploads[id] = Path.Combine(dataFolder, Safe(form["folder"]), Safe(form["name"]));
                        answer = baseUrl + "upload/" + id;
                    }
                    else if (path == "/fileinfo" && Directory.Exists(Path.Combine(dataFolder, Safe(form["folder"]))))
                    {
                        File.AppendAllText(Path.Combine(dataFolder, Safe(form["folder"]), "fileinfo.txt"),
                            Safe(form["name"]) + "\t" + form["size"] + "\t" + DateTime.Now.ToString("s") + Environment.NewLine);
                    }
                    else
                    {
                        status = 404;
                    }
                }
                else
                {
                    status = 404;
                }
            }
            catch (Exception ex)
            {
                status = 500;
                answer = ex.Message;
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// A name that stays inside the data folder.
        /// </summary>
        private static string Safe(string name)
        {
            name = Path.GetFileName(name ?? string.Empty);
            if (name.Length == 0 || name == "..") throw new ArgumentException("missing name");
            return name;
        }
    }
}
