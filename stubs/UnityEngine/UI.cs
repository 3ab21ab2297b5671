// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): UI components that hold their values and invoke their listeners; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void RemoveListener(UnityAction call) { _calls.Remove(call); }
        public void RemoveAllListeners() { _calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in _calls.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
        public void RemoveAllListeners() { _calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in _calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
    }

    public class PointerEventData
    {
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; } = new Font();

        /// <summary>Estimated: each character half the font size wide, each line the font size high.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (text ?? "").Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize / 2f;
            }
        }

        public float preferredHeight { get { return (text ?? "").Split('\n').Length * fontSize; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        /// <summary>
        /// This does nothing here; Unity resizes the rect to the sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        private Image _image;

        public bool interactable { get; set; } = true;

        /// <summary>The Image on the same object, added if there is none (as the default controls carry one).</summary>
        public Image image
        {
            get { return _image != null ? _image : (_image = GetComponent<Image>() ?? gameObject.AddComponent<Image>()); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool _isOn;
        private ToggleGroup _group;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group?.toggles.Remove(this);
                _group = value;
                _group?.toggles.Add(this);
                if (_isOn) _group?.TurnOthersOff(this);
            }
        }

        /// <summary>Setting it invokes onValueChanged on a change; turning on switches the group's others off.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Turning off the last toggle that is on in a group is allowed here; Unity's
                // ToggleGroup, whose allowSwitchOff is false by default, keeps an active toggle in
                // it on.
                if (_isOn == value) return;
                _isOn = value;
                if (value) _group?.TurnOthersOff(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void TurnOthersOff(Toggle on)
        {
            foreach (var t in toggles.ToArray())
            {
                if (t != on) t.isOn = false;
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string _text = "";

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (_text == value) return;
                _text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private int _value;
        private Text _captionText;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>The caption's Text; a child "Label" holding one is made on first use when none was set.</summary>
        public Text captionText
        {
            get
            {
                if (_captionText == null)
                {
                    var label = new GameObject("Label");
                    label.transform.SetParent(transform, false);
                    _captionText = label.AddComponent<Text>();
                }
                return _captionText;
            }
        }

        /// <summary>Clamped to the options; a change shows the option's text and invokes onValueChanged.</summary>
        public int value
        {
            get { return _value; }
            set
            {
                value = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (_value == value) return;
                _value = value;
                if (value < options.Count) captionText.text = options[value].text;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
    }

    public class LayoutElement : UIBehaviour
    {
        public virtual float minWidth { get; set; } = -1;
        public virtual float preferredWidth { get; set; } = -1;
        public virtual float preferredHeight { get; set; } = -1;
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    /// <summary>Holds the layout inputs; no layout pass runs here, so only explicit calls move children.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        [NonSerialized]
        private readonly List<RectTransform> _rectChildren = new List<RectTransform>();
        protected DrivenRectTransformTracker m_Tracker;

        protected LayoutGroup() { }

        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; } = TextAnchor.UpperLeft;
        protected RectTransform rectTransform { get { return (RectTransform)transform; } }
        protected List<RectTransform> rectChildren { get { return _rectChildren; } }

        /// <summary>Collects the active children, as Unity's does before laying out.</summary>
        public virtual void CalculateLayoutInputHorizontal()
        {
            _rectChildren.Clear();
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy) _rectChildren.Add((RectTransform)child);
            }
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        /// <summary>
        /// Unity stores these totals as the group's layout sizes; this stub discards them.
        /// </summary>
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis) { }

        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = axis == 0 ? rectTransform.rect.size.x : rectTransform.rect.size.y;
            float alignment = axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + (available - required) * alignment;
        }

        /// <summary>Places the child from the top-left corner along one axis, with the given size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            Vector2 sizeDelta = rect.sizeDelta;
            sizeDelta[axis] = size;
            rect.sizeDelta = sizeDelta;
            Vector2 anchored = rect.anchoredPosition;
            // The x offset runs right from the left edge and the y offset runs down from the top,
            // each shifted by the pivot's share of the size. Unity also sets the child's anchors
            // to the parent's top-left corner; this stub leaves the anchors as they are, and
            // anchoredPosition here is just the local position.
            anchored[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
            rect.anchoredPosition = anchored;
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            // Unity assigns only on a change and then marks the layout dirty; this stub always
            // assigns.
            currentValue = newValue;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; }
        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal() { }
        public override void SetLayoutVertical() { }
    }

    public class Shadow : UIBehaviour
    {
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    [Flags]
    public enum DrivenTransformProperties
    {
        None = 0,
        AnchoredPosition = 1,
        Anchors = 2,
        SizeDelta = 4
    }

    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
    }
}
