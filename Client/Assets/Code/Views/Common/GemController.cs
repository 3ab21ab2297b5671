/*
 * Shows the player's gem total in a label and opens the gem purchase window from a button. The
 * label follows a local count rather than the stored total. A collection animation resets that
 * count to a start value and then adds each amount as items arrive. Drops in the stored total are
 * applied at once.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Views.Common {
	public class GemController : MonoBehaviour
	{
		public Text OwnedGemText;
		public Button NeedGemButton;
		private int _currentGem;
		private void Start () {
			OwnedGemText.text = PlayerSettings.Instance.Gem.ToString();
			_currentGem = PlayerSettings.Instance.Gem;
			PlayerSettings.Instance.OnGemChanged += CheckGem;

			CollectionAnimationManager.Instance.OnGemChangeStart += OnGemStartChange;
			CollectionAnimationManager.Instance.OnGemAdded += OnGemChanged;
			NeedGemButton.onClick.AddListener(() => {
				WindowManager.Instance.OpenWindow("PurchaseGemWindow");
			});
		}

		/// <summary>
		/// The singletons outlive this view, so each handler is removed here.
		/// </summary>
		private void OnDestroy() {
			CollectionAnimationManager.Instance.OnGemChangeStart -= OnGemStartChange;
			CollectionAnimationManager.Instance.OnGemAdded -= OnGemChanged;
			PlayerSettings.Instance.OnGemChanged -= CheckGem;
		}

		/// <summary>
		/// Only a drop below the shown count is applied. Rises are left to OnGemAdded, so the label
		/// counts up with the animation instead of jumping.
		/// </summary>
		private void CheckGem(int gem) {
			if (_currentGem > gem) {
				_currentGem = gem;
				OnGemChanged(0);
			}
		}
	
		private void OnGemStartChange(int originGem) {
			_currentGem = originGem;
			OnGemChanged(0);
		}

		private void OnGemChanged(int gem) {
			_currentGem += gem;
			OwnedGemText.text = _currentGem.ToString();
		}
	}
}
