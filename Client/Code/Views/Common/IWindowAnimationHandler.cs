namespace Code.Views.Common
{
    /// <summary>
    /// Receivers of the window's open and close animation events (called by the animation clips).
    /// </summary>
    public interface IWindowAnimationHandler
    {
        void OnWindowBeginAnimationEnd();

        void OnWindowAnimationEnd();
    }
}
