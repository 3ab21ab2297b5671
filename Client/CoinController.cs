/*
 * Shows the player's gold in a label and opens the gold purchase window from a button. The label
 * follows a local count. The collection animation sets that count to a start value and then adds
 * each coin amount as it lands. Spending that lowers the stored gold is shown at once.
 */
using Assets.Code.Core;
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Core.Window;

public class CoinController : MonoBehaviour
{
    public Text OwnedCoinText;
    public Button NeedCoinButton;
    private int _currentGold;
    void Start () {
        OwnedCoinText.text = PlayerSettings.Instance.Gold.ToString();
        _currentGold = PlayerSettings.Instance.Gold;
        PlayerSettings.Instance.OnGoldChanged += CheckGold;
        CollectionAnimationManager.Instance.OnCoinChangeStart += OnCoinStartChange;
        CollectionAnimationManager.Instance.OnCoinAdded += OnGoldChanged;

        NeedCoinButton.onClick.AddListener(() => {
            WindowManager.Instance.OpenWindow("PurchaseGoldWindow");
        });
    }

    private void OnDestroy() {
        CollectionAnimationManager.Instance.OnCoinChangeStart -= OnCoinStartChange;
        CollectionAnimationManager.Instance.OnCoinAdded -= OnGoldChanged;
        PlayerSettings.Instance.OnGoldChanged -= CheckGold;
    }

    /// <summary>
    /// Resets the count to the value the animation starts from. For example, a start of 100
    /// followed by OnCoinAdded(5) twice shows 100, then 105, then 110.
    /// </summary>
    private void OnCoinStartChange(int originGold) {
        _currentGold = originGold;
        OnGoldChanged(0);
    }

    private void OnGoldChanged(int gold) {
        _currentGold += gold;
        OwnedCoinText.text = _currentGold.ToString();
    }
    
    /// <summary>
    /// Only a decrease is applied here. Increases come through OnCoinAdded, so the label counts up
    /// in step with the flying coins.
    /// </summary>
    private void CheckGold(int gold) {
        if (_currentGold > gold) {
            _currentGold = gold;
            OnGoldChanged(0);
        }
    }
}
