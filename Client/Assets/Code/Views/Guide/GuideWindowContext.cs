/*
 * Carries one public field holding the id of the next window.
 */
namespace Assets.Code.Views.Guide
{
    //引导的数据类：

    public class GuideWindowContext
    {
        public string NextWindowId;
    }
}
