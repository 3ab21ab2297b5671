/*
 * An upgrade button whose icon follows UpgradeId and whose click reports that id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UpgradeButton : MonoBehaviour
{
	#region Editor Variable

	public Button Upgrade;
	public Image IconImage;

	#endregion

	#region Public Properties

	private int _upgradeId;

	public int UpgradeId
	{
		get {
			return _upgradeId;
		}
		set {
			_upgradeId = value;
			var image = Resources.Load<Image>("UI/Common/cmn_upgrade_" + _upgradeId);
			IconImage.sprite = image.sprite;
		}
	}

	#endregion

	#region Public Methods

	public void RegisterEvent (Action<int> callback)
	{
		// The id is read at click time, and each call adds another listener.
		Upgrade.onClick.AddListener (() => { callback.Invoke (UpgradeId); });
	}


	#endregion

}
