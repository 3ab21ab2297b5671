/*
 * Passes the context of a newly opened window to OnWindowInit listeners when that window's id
 * equals TargetWindowId. It subscribes to WindowManager.WindowOpened in Awake, so
 * WindowManager.Instance must already exist by then.
 */
using System;
using UnityEngine;

namespace Assets.Code.Core.Window
{
    public class WindowContextInitializer : MonoBehaviour
    {
        public string TargetWindowId;

        public Window CurrentWindow;
        public event Action<object> OnWindowInit;
        public event Action OnWindowClose;

        private void Awake()
        {
            WindowManager.Instance.WindowOpened += OnWindowOpened;
        }

        private void OnDestroy()
        {
            WindowManager.Instance.WindowOpened -= OnWindowOpened;
        }

        private void OnWindowOpened(Window window)
        {
            if (window.WindowId == TargetWindowId && OnWindowInit != null)
            {
                OnWindowInit(window.RawContext);
            }
        }
    }
}
