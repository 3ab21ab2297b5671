// Stand-in for the game's servers: the settings of the stand-in (settings.json beside the program).
using System.IO;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public class ServerSettings
    {
        /// <summary>Where the version check and the server list are served.</summary>
        public string HttpPrefix;
        public string ServerGroup;
        public string ServerName;
        /// <summary>The game server's address as the server list hands it to the client.</summary>
        public string GameHost;
        public int GamePort;
        public int NewVersion;
        public string UpdateUrl;
        public int HighestFrameRate;
        public string LevelName;
        public int BattleSeconds;
        public int SnapshotIntervalMs;
        public float HeroSpeed;

        public static ServerSettings Load(string path)
        {
            return JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(path));
        }
    }
}
