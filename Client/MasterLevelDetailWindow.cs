/*
 * While this window exists, the animation manager's effect canvas and master-experience transform
 * are pointed at this window's panels. OnDestroy puts back the earlier values. The close button
 * closes the window by name.
 */
using Assets.Code.Control;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Core;
using UnityEngine;
using UnityEngine.UI;

public class MasterLevelDetailWindow : MonoBehaviour {

    public MasterLevel MasterLevelPanel;
    public Button CloseButton;
    public GameObject ScrowViewPanel;
    public Transform Panel;
    public Transform ExpPanel;
    private Transform _parentPanel;
    private Transform _parentExp;

    void Start() {
        CloseButton.onClick.AddListener(() => {
            WindowManager.Instance.CloseWindow("MasterLevelWindow");
        });
        // The current targets are saved before they are replaced, so OnDestroy can restore them.
        _parentPanel = AnimationEventManager.Instance.PlayAnimationCanvas;
        _parentExp = AnimationEventManager.Instance.MasterExpTransform;

        //攻击动画特效重设父节点
        AnimationEventManager.Instance.PlayAnimationCanvas = Panel;
        AnimationEventManager.Instance.MasterExpTransform = ExpPanel;
    }

    void OnDestroy() {
        AnimationEventManager.Instance.PlayAnimationCanvas = _parentPanel;
        AnimationEventManager.Instance.MasterExpTransform = _parentExp;
    }

    void Update() {
    }

    void OnWindowAnimationEnd() {

    }

    void OnWindowBeginAnimationEnd() {

    }
}
