/*
 * Top bar window that registers its panel, master-level, gem and coin transforms and its mask with
 * the AnimationEventManager singleton while it exists, and opens the gem purchase window
 * additively on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Core;

public class TopBarWindowController : MonoBehaviour
{
    public MasterLevel MasterLevelContent;

    public Transform MasterLevelTrans;
    public Transform GemTrans;
    public Transform CoinTrans;
    public Transform CurrentPanel;
    public GameObject MaskPanel;

    void Start()
    {
        AnimationEventManager.Instance.Register(CurrentPanel, MasterLevelTrans, GemTrans, CoinTrans, MaskPanel);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        AnimationEventManager.Instance.Unregister();
    }

    public void OnPurchaseGem()
    {
        WindowManager.Instance.OpenWindow("PurchaseGemWindow", null, null, null, LoadSceneMode.Additive);
    }
}
