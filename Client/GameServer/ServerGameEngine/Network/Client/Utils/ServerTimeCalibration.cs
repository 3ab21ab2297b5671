/*
 * Estimates the gap between client render time and server time as a moving average of
 * clientRenderTime minus serverTime. The first AddNewDiff, or one with reset, sets the gap
 * directly; later calls blend it in by RecentWeight, and Restart makes the next sample a fresh
 * start. The estimate methods add or subtract the gap to map times between the two clocks.
 */
namespace GameServer.ServerGameEngine.Network.Client.Utils {
    /// <summary>
    /// 服务器与客户端时间校准. 理论上客户端和服务器间晚和早的概率是一样的.
    /// 为了使客户端的时间比服务器偏慢, 所以增加了服务器提前时间. 如果出现客户端时间比服务器时间还要靠后的情况,
    /// 则需要重新手动设定服务器提前时间.
    /// </summary>
    public class ServerTimeCalibration {
        /// <summary>
        /// Set RecentWeight only through the property so _otherWeight stays 1 minus it; the
        /// constructor does this for the default.
        /// </summary>
        private float _recentWight = 0.5f;
        private float _otherWeight;

        private bool _isFirst = true;
        public ServerTimeCalibration(float recentWeight = 0.5f) {
            RecentWeight = recentWeight;
        }

        public float RecentWeight {
            get { return _recentWight; }
            set {
                _recentWight = value;
                _otherWeight = 1 - value;
            }
        }

        public float ClientServerDiffTime { get; private set; }

        public bool IsFirst {
            get { return _isFirst; }
        }

        /// <summary>
        /// 依次提交服务器的时间和客户端的渲染时间. 需要处理收到的数据包时间不同的情况.
        /// </summary>
        public void AddNewDiff(float serverTime, float clientRenderTime, bool reset = false) {
            float diff = clientRenderTime - serverTime;
            if (_isFirst || reset) {
                ClientServerDiffTime = diff;
                _isFirst = false;
            }
            else {
                // With weight 0.5, a stored gap of 0.2 and a new gap of 0.4 give 0.3.
                ClientServerDiffTime = (diff * RecentWeight + ClientServerDiffTime * _otherWeight);
            }
        }



        /// <summary>
        /// 根据服务器时间获得客户端当前时间的估计值.
        /// </summary>
        public float GetEstimateClientTime(float serverTime) {
            return serverTime + ClientServerDiffTime;
        }

        /// <summary>
        /// 根据客户端时间获得服务器当前时间的估计值.
        /// </summary>
        public float GetEstimateServerTime(float clientTime) {
            return clientTime - ClientServerDiffTime;
        }

        /// <summary>
        /// 根据服务器时间获得客户端当前时间与上一个客户端时间的对比.
        /// </summary>
        public float GetEstimateClientDeltaTime(float serverTime, float clientTime) {
            // With a gap of 0.2 and server time 10 the estimated client time is 10.2, so a client
            // time of 10.5 returns 0.3.
            float lastClientTime = GetEstimateClientTime(serverTime);
            return clientTime - lastClientTime;
        }

        public void ResetDiff(float serverTime, float clientRenderTime) {
            // Same result as AddNewDiff with reset set to true.
            float diff = clientRenderTime - serverTime;
            ClientServerDiffTime =  diff;
            _isFirst = false;
        }

        public void Restart() {
            _isFirst = true;
            ClientServerDiffTime = 0;
        }
    }
}
