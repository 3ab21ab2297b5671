/*
 * Holds the state of one window scene: its id, the context it was opened with, its root
 * transforms, load status and open and close callbacks. Show and Hide toggle every root together,
 * so Roots must be filled before either is called.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.Core.Window
{
    public class Window
    {
        public object RawContext;

        public String WindowId;
        public Transform[] Roots;
        public Scene Scene;
        public bool Loaded;
        public bool NeedClean;
        public WindowStatus WindowStatus;
        public Action<Window> OnOpenedAction;
        public Action<Window, object> OnClosedAction;

        public LoadSceneMode LoadMode = LoadSceneMode.Additive;

        public void Show()
        {
            foreach (var transform in Roots)
            {
                transform.gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            foreach (var transform in Roots)
            {
                transform.gameObject.SetActive(false);
            }
        }
    }
}
