/*
 * Waiting window with a timeout: after WaitingTimeout seconds it shows a modal notice and sends
 * BattleRoomQuit, and dismissing the notice runs CloseMe. Static flags let other code request an
 * immediate close (CloseWaitingWindow) or skip the login return on the next close
 * (DoNothingOnTimeout). CloseMe then sends WaitingWindowClosed and re-arms the login return.
 */
using SmartLocalization;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class WaitingWindowController : UnityEngine.MonoBehaviour
{
    [System.NonSerialized] 
    public float WaitingTimeout = 15;

	private float _nextTimeout;
	private bool _notifyShown;

	private static bool NeedUnload = false;
    private static bool NeedReturnBack = true;

    private void Start()
    {
        _notifyShown = false;
        _nextTimeout = UnityEngine.Time.time + WaitingTimeout;
        // Clears any close request made before this window started, so an earlier
        // CloseWaitingWindow call does not close it at once.
        NeedUnload = false;
    }

    private void Update()
    {
        if (!_notifyShown && UnityEngine.Time.time > _nextTimeout)
        {
            _notifyShown = true;
            NeedUnload = false;
            ModalPanel.Instance().Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle6"), CloseMe, "OK", string.Empty, null, true);
            Assets.Code.Core.GlobalEvent.Instance.SendEvent("BattleRoomQuit", this, null);
        }

        if (NeedUnload)
        {
            // Also marks the notice as shown, so the timeout cannot fire after a requested close.
            _notifyShown = true;
            NeedUnload = false;
            CloseMe();
        }
    }



    void CloseMe()
    {
        if (NeedReturnBack && BattleStatsManager.Instance != null)
        {
			WindowManager.Instance.OpenWindow("LoginWindow", null, null, null, LoadSceneMode.Single);
            WindowManager.Instance.OpenWindow("TopBarWindow", null, null, null, LoadSceneMode.Additive);
        }
        else{
            WindowManager.Instance.CloseWindow("WaitingWindow", null);
            WindowManager.Instance.OpenWindow("TopBarWindow", null, null, null, LoadSceneMode.Additive);
        }

        Assets.Code.Core.GlobalEvent.Instance.SendEvent("WaitingWindowClosed", this, null);
        NeedReturnBack = true;
    }

    public static void CloseWaitingWindow()
    {
        NeedUnload = true;
    }

    public static void DoNothingOnTimeout()
    {
        NeedReturnBack = false;
    }
}
