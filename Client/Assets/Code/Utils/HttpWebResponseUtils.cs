using System.Net;

namespace Assets.Code.Utils
{
    public static class HttpWebResponseUtils
    {
        /// <summary>
        /// Blocking HTTP GET; throws on a failure or when no answer comes within timeoutMs.
        /// </summary>
        public static HttpWebResponse CreateGetHttpResponse(string url, int timeoutMs)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Timeout = timeoutMs;
            request.ReadWriteTimeout = timeoutMs;
            return (HttpWebResponse)request.GetResponse();
        }
    }
}
