/*
 * Shows a pulsing notice badge whose visibility follows the SystemStateChecker result for
 * CheckerType. The callback is registered in Awake, before the first check runs in Start, and the
 * check is repeated whenever the player's gold changes. OnDestroy undoes the tween, the gold
 * subscription and the registration.
 */
using UnityEngine;
using ProjectMeltaLin.Code.Core;
using UnityEngine.UI;
using Assets.Code.Settings;

public class NoticeController : MonoBehaviour
{
    public Image NoticeImage;
    public SystemType CheckerType;

    private void Awake()
    {
        // Stays hidden until the checker reports true through OnCheckValueChanged.
        NoticeImage.enabled = false;
        SystemStateChecker.Instance.RegisterSystemState(CheckerType, OnCheckValueChanged);
    }

    private void Start () 
	{
        SystemStateChecker.Instance.CheckSystemState(CheckerType);

        // Scales the badge to 1.1 times over 0.5 seconds and back, in ping-pong.
        iTween.ScaleTo(NoticeImage.gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.5f,
                "looptype", iTween.LoopType.pingPong, "loopcount", -2));


        PlayerSettings.Instance.OnGoldChanged += OnGoldChanged;
    }

    void OnDestroy()
    {
        iTween.Stop(NoticeImage.gameObject);
        PlayerSettings.Instance.OnGoldChanged -= OnGoldChanged;
        SystemStateChecker.Instance.UnregisterSystemState(CheckerType, OnCheckValueChanged);
    }

    private void OnGoldChanged(int gold)
    {
        SystemStateChecker.Instance.CheckSystemState(CheckerType);
    }

    private void OnCheckValueChanged(bool v)
    {
        NoticeImage.enabled = v;
    }

	
}
