/*
 * Closes the equip window through WindowManager in OnClose; the other methods, including the
 * animation callbacks, are empty.
 */
using UnityEngine;
using Code.Views.Common;

public class EquipWindowController : MonoBehaviour, IWindowAnimationHandler {

	void Start () {
	}
	
	void Update () {
	
	}

    public void OnClose()
    {
        WindowManager.Instance.CloseWindow("EquipWindow", null);
    }

    public void OnWindowBeginAnimationEnd()
    {
    }

    public void OnWindowAnimationEnd()
    {
    }

    public void MoveToNextWindow()
    {
    }
}
