/*
 * Shows a short-lived floating message window. Awake subscribes to the WindowContextInitializer's
 * init event, which hands over a FloatingWindowContext, and loads three background images once
 * into static fields that every instance shares. Start expects that context to have arrived
 * already. It sets the text, picks a background sprite and a sound from the context's type, and
 * sizes the background and text boxes to the measured text width. It then starts a coroutine that
 * closes the window after the context's timeout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Utils;
using Assets.Code.Core.Window;

namespace Assets.Code.Views.FloatingWindow {
    /// <summary>
    /// 供FloatingWindow预制体使用
    /// </summary>
    public class FloatingWindowController : MonoBehaviour {
        public Text ContentText;
        public Image BackgroundImage;

        private WindowContextInitializer _windowIniter = null;
        private FloatingWindowContext _context = null;

        /// <summary>
        /// These images are static, so the null checks in Awake load each one only once for all
        /// floating windows.
        /// </summary>
        static Image green;
        static Image red;
        static Image gray;

        void Awake() {
            _windowIniter = GetComponent<WindowContextInitializer>();

            // Start reads _context, so the init event has to fire between Awake and Start.
            _windowIniter.OnWindowInit += OnWindowInited;

            if(green == null)
                green = Resources.Load<Image>("UI/Common/cmn_bg_green");
            if (red == null)
                red = Resources.Load<Image>("UI/Common/cmn_bg_red");
            if (gray == null)
                gray = Resources.Load<Image>("UI/Common/cmn_bg_gray");
        }

        void Start() {
            ContentText.text = _context.Content;
            float width = Utils.Utils.GetTextWidth(ContentText);
            //使用不同的图片作为背景
            switch (_context.BackgroundType)
            {
                case FloatingWindowType.Green:
                    BackgroundImage.sprite = green.sprite;
					SoundManager.Instance.PlayEffect("EatRuneSound");
                    break;
                case FloatingWindowType.Red:
                    BackgroundImage.sprite = red.sprite;
					SoundManager.Instance.PlayEffect("No");
                    break;
                case FloatingWindowType.Gray:
                    BackgroundImage.sprite = gray.sprite;
					SoundManager.Instance.PlayEffect("No");
                    break;
            }

            //需要调整框框的大小
            RectTransform rect = BackgroundImage.GetComponent<RectTransform>();
            // Pads the measured text by 20 horizontally and 10 above the font size. For example,
            // width 100 and fontSize 24 give a 120 x 34 box.
            rect.sizeDelta = new Vector2(width + 20, ContentText.fontSize + 10);

            rect = ContentText.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(width + 20, ContentText.fontSize + 10);

            StartCoroutine(DestroyMe());
        }

        private IEnumerator DestroyMe() {
            // WaitTimeOut is in seconds. After it elapses, the sprite reference is cleared and the
            // window is closed by the id held on the initializer.
            yield return new WaitForSeconds(_context.WaitTimeOut);
            BackgroundImage.sprite = null;
            WindowManager.Instance.CloseWindow(_windowIniter.TargetWindowId, null);
        }

        private void OnWindowInited(object context) {
            // The as cast yields null for any other context type, and Start would then fail when
            // it reads _context.
            _context = context as FloatingWindowContext;
        }
    }
}
