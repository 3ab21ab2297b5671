// Stand-in for the game's web service: the version check and the server list, as JSON over HTTP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public class HttpService : IDisposable
    {
        private readonly ServerSettings _settings;
        private readonly HttpListener _listener = new HttpListener();

        public HttpService(ServerSettings settings)
        {
            _settings = settings;
            _listener.Prefixes.Add(settings.HttpPrefix);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "http" }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var body = Answer(context.Request.Url.AbsolutePath.Trim('/'));
                context.Response.StatusCode = body == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(body ?? "not found");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(string path)
        {
            if (path == "version")
            {
                return JsonConvert.SerializeObject(new
                {
                    NewVersion = _settings.NewVersion,
                    ForceUpdate = false,
                    UpdateUrl = _settings.UpdateUrl,
                    HighestFrameRate = _settings.HighestFrameRate
                });
            }
            if (path == "serverlist")
            {
                var server = new { Name = _settings.ServerName, Domain = _settings.GameHost, Port = _settings.GamePort };
                return JsonConvert.SerializeObject(new Dictionary<string, object[]> { { _settings.ServerGroup, new object[] { server } } });
            }
            return null;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
