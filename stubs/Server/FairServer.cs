// Replacement of the fair's web API (link.php of www.cookingfair.example, the other /app/*.php of
// www.foodfair.example): GET /app/NAME.php answers data/NAME.json; news.php and
// news-dettaglio.php?id=N are projected from news.json. Anything else answers 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Norraro.Server
{
    public class FairServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dataFolder;

        public string Address { get; }

        /// <summary>
        /// Port 0 takes a free one.
        /// </summary>
        public FairServer(string dataFolder, string host = "127.0.0.1", int port = 0)
        {
            this.dataFolder = dataFolder;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Parse(host), 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = $"http://{host}:{port}";
            listener.Prefixes.Add(Address + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                var body = Answer(context.Request.Url);
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    await context.Response.OutputStream.WriteAsync(bytes);
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// The JSON answer for a request, null for 404.
        /// </summary>
        string Answer(Uri url)
        {
            var path = url.AbsolutePath;
            if (!path.StartsWith("/app/") || !path.EndsWith(".php"))
                return null;
            var name = path.Substring(5, path.Length - 9);
            var endpoint = name == "news-dettaglio" ? "news" : name;
            var file = Path.Combine(dataFolder, endpoint + ".json");
            if (endpoint.Contains('/') || !File.Exists(file))
                return null;
            var data = File.ReadAllText(file);
            if (name == "news")
            {
                return new JsonArray(JsonNode.Parse(data).AsArray().Select(news => (JsonNode)new JsonObject
                {
                    ["Id"] = news["Id"]?.DeepClone(),
                    ["Data"] = news["Data"]?.DeepClone(),
                    ["Titolo"] = news["Titolo"]?.DeepClone(),
                    ["img_elenco"] = news["img_elenco"]?.DeepClone()
                }).ToArray()).ToJsonString();
            }
            if (name == "news-dettaglio")
            {
                var id = System.Web.HttpUtility.ParseQueryString(url.Query)["id"];
                var news = JsonNode.Parse(data).AsArray().FirstOrDefault(n => n["Id"]?.ToString() == id);
                if (news == null)
                    return null;
                return new JsonObject
                {
                    ["Titolo"] = news["Titolo"]?.DeepClone(),
                    ["Testo"] = news["Testo"]?.DeepClone(),
                    ["img_dettaglio"] = news["img_dettaglio"]?.DeepClone()
                }.ToJsonString();
            }
            return data;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
