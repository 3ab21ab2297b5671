using UnityEngine;
using Newtonsoft.Json;

namespace Assets.Code.Settings
{
    /// <summary>
    /// Plain data holder for version numbers and service addresses, with no logic.
    /// </summary>
    public class ServerUrlConfig
    {
        /// <summary>
        /// 跟新版本号
        /// </summary>
        public int UpdateVersion;

        /// <summary>
        /// 显示版本号
        /// </summary>
        public string ShowVersion;

        /// <summary>
        /// 服务器信息url
        /// </summary>
        public string ServerConfigURL;

        /// <summary>
        /// 版本检测URL
        /// </summary>
        public string VersionURL;

        /// <summary>
        /// Rate url
        /// </summary>
        public string RateURL;

        /// <summary>
        /// Target used when sharing.
        /// </summary>
        public string ShareURL;

        /// <summary>
        /// Main site address.
        /// </summary>
        public string MainSiteURL;
    }
}
