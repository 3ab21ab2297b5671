/*
 * Selector cell for one purchasable part in the character screen's scrolling list. Awake looks up
 * the child widgets by path, so the list controller can fill them right after instantiating the
 * cell. Start then hooks the toggle, which first raises OnToggleEvent and then reports the
 * selection to the scroll view controller and the right panel. A cell flagged NeedHighlight
 * switches itself on in Start without playing a sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Core;
using Assets.Code.Settings;

public class CSImageButton : MonoBehaviour {
	public CSScrollViewController Controller;
	public IconAvatarController IconController;
	public GameObject MaskPanel;
	public Text CoinLabel;
	public Text Number;
	public Text Name;
	public RightPanelController RightPanelControllerRef;
	public Text OwnedLabel;
	public Text EquipedLabel;
	public Toggle ToggleButton;
	public bool IsOwned = false;
	public bool NeedHighlight = false;
	/// <summary>
	/// Set only for the toggle that Start switches on itself, so that one programmatic selection
	/// skips the sound.
	/// </summary>
	private bool isFirstClickSound = false;

	public event Action<CSImageButton, bool> OnToggleEvent;

	public string ImageResource {
		get { return IconController.ImageResource; }
		set { IconController.ImageResource = value; }
	}

	public PartType PartType {
		get { return IconController.PartType; }
		set { IconController.PartType = value; }
	}

	public int PartId {
		get { return IconController.PartId; }
		set { IconController.PartId = value; }
	}

	private void Awake () {
		IconController = transform.Find ("IconAvatar").gameObject.GetComponent <IconAvatarController> ();
		MaskPanel = transform.Find ("MaskPanel").gameObject;
		CoinLabel = MaskPanel.transform.Find ("LabelBg/CoinLabel").gameObject.GetComponent<Text> ();
		Number = transform.Find ("Number").gameObject.GetComponent<Text> ();
		Name = transform.Find ("Name").gameObject.GetComponent<Text> ();
		OwnedLabel = transform.Find ("OwnedLabel").gameObject.GetComponent<Text> ();
		EquipedLabel = transform.Find ("EquipedLabel").gameObject.GetComponent<Text> ();
		ToggleButton = GetComponent<Toggle> ();
	}

	// Use this for initialization
	private void Start () {
		if (Controller == null) {
			// Falls back to the CSScrollViewController three levels up, which works only once the
			// cell has been parented under the list content.
			Controller = transform.parent.parent.parent.gameObject.GetComponent<CSScrollViewController> ();
		}
		this.ToggleButton.onValueChanged.AddListener ((bool arg0) => {
			if (OnToggleEvent != null) {
				OnToggleEvent (this, arg0);
			}
		});
		this.ToggleButton.onValueChanged.AddListener ((bool arg0) => {
			OnClicked (arg0);
		});
		if (NeedHighlight) {
			isFirstClickSound = true;
			GetComponent<Toggle> ().isOn = true;
		}
	}

	public void OnClicked (bool selected) {
		if (selected) {
			Controller.OnSelected (PartType, PartId);
			RightPanelControllerRef.CurrentPartId = PartId;
			RightPanelControllerRef.CurrentPartType = PartType;
			RightPanelControllerRef.CheckIsOwned (IsOwned, CoinLabel.text, PartType == PartType.ChatType);
			// Owned parts play one effect and unowned parts another; the flag is cleared after its
			// first use.
			if (isFirstClickSound) {
				isFirstClickSound = false;
			} else {
				if (IsOwned) {
					SoundManager.Instance.PlayEffect ("Facelift");
				} else {
					SoundManager.Instance.PlayEffect ("NO");
				}
			}
		}
	}
}
