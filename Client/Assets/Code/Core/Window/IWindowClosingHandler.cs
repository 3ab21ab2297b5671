/*
 * Declares a contract for registering an action to run when a window closes.
 */
using System;

namespace Assets.Code.Core.Window
{
    public interface IWindowClosingHandler
    {
        void OnWindowClosed(Action handler);
    }
}
