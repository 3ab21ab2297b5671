/*
 * Tracks the frame offset from server to client as an exponential moving average: the first sample
 * sets it directly, later samples blend in by Weight, and the two Get methods map frame numbers
 * either way.
 */
namespace GameServer.ServerGameEngine.Network.Client.Utils {

    /// <summary>
    /// 服务器与客户端帧校准. 理论上客户端和服务器间晚和早的概率是一样的.
    /// </summary>
    public class ServerFrameOffsetUtil {
        /// <summary>
        /// Share of each new sample; at 0.5 a stored offset of 10 and a new diff of 14 give 12.
        /// </summary>
        public float Weight = 0.5f;

        public ServerFrameOffsetUtil() {
            IsFirst = true;
        }

        public bool IsFirst { get; private set; }

        private double _frameOffsetClientToServer;
        public double FrameOffsetClientToServer {
            get { return _frameOffsetClientToServer; }
        }

        public void ResetDiff(uint serverFrame, uint clientFrame) {
            IsFirst = false;
            // Unsigned subtraction wraps, and the int cast recovers the sign: client 5 and server
            // 8 give -3.
            _frameOffsetClientToServer = (int) (clientFrame - serverFrame);
        }

        public double GetClientFrame(uint serverFrame) {
            return serverFrame + _frameOffsetClientToServer;
        }

        public double GetServerFrame(uint clientFrame) {
            return clientFrame - _frameOffsetClientToServer;
        }

        public void AddNewDiff(uint serverFrame, uint clientFrame) {
            if (IsFirst) {
                ResetDiff(serverFrame, clientFrame);
            }
            else {
                var diff = (int)(clientFrame - serverFrame);
                _frameOffsetClientToServer = (_frameOffsetClientToServer * (1 - Weight) + diff * Weight);
            }
        }
    }
}
