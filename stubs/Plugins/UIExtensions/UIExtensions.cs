// Stand-in for the Unity UI Extensions package (UnityEngine.UI.Extensions; UIParticleSystem is
// global, as its caller names it without that namespace): page state and events, no layout,
// dragging or particles.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable] public class SelectionPageChangedEvent : UnityEvent<int> { }
        [Serializable] public class SelectionChangeEndEvent : UnityEvent<int> { }

        public int StartingScreen;
        public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
        public SelectionChangeEndEvent OnSelectionChangeEndEvent = new SelectionChangeEndEvent();

        public int CurrentPage { get; private set; }

        public void InitialiseChildObjectsFromScene() { }

        public void UpdateLayout() { }

        /// <summary>Jumps to the page and raises the page-changed and change-end events.</summary>
        public void GoToScreen(int screenIndex)
        {
            CurrentPage = screenIndex;
            OnSelectionPageChangedEvent.Invoke(screenIndex);
            OnSelectionChangeEndEvent.Invoke(screenIndex);
        }
    }

    /// <summary>Input module of the VR cursor: holds the cursor position; no pointer events.</summary>
    public class VRInputModule : MonoBehaviour
    {
        public static Vector3 cursorPosition;

        public static void PointerSubmit(GameObject obj) { }

        public static void PointerEnter(GameObject obj) { }

        public static void PointerExit(GameObject obj) { }
    }
}

public class UIParticleSystem : MaskableGraphic { }
