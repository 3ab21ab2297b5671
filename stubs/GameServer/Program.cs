// Stand-in for the game's servers: starts the web service and the game server from settings.json
// (or the file given as the first argument) and runs until stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            var settings = ServerSettings.Load(path);
            using (var http = new HttpService(settings))
            using (var game = new GameService(settings))
            {
                http.Start();
                game.Start();
                Console.WriteLine("server stand-in: web {0}, game {1}:{2}", settings.HttpPrefix, settings.GameHost, settings.GamePort);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
            }
        }
    }
}
