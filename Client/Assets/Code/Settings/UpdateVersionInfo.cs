/*
 * Holds update data: new version, forced-update flag, package URL and a 30 frame-rate cap.
 */
namespace Assets.Code.Settings
{
    public class UpdateVersionInfo
    {
        //新的版本号
        public int NewVersion;

        //是否强制更新
        public bool ForceUpdate;

        //更新包的URL路径
        public string UpdateUrl;
        //游戏最高帧率
        public int HighestFrameRate = 30;
    }
}
