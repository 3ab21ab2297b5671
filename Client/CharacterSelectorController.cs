/*
 * Runs the character customization screen. Five category toggles each rebuild the shared selector
 * list through CSScrollViewController and scroll so the returned highlighted cell is in view. The
 * Up and Down buttons step the content by one 126-unit row. Start fills any unassigned widget
 * references from fixed child paths, records the content's starting position as the scroll origin,
 * shows the shape list, and subscribes to selection so that shape picks refresh PropertyView.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Code.Core;
using Assets.Code.Settings;
using ProjectMeltaLin.Code.Core;

public class CharacterSelectorController : MonoBehaviour {
	public Toggle ChangeShapeButton;
	public Toggle ChangeFaceButton;
	public Toggle ChangeHatButton;
	public Toggle ChangeGlassButton;
	public Toggle ChangeChatButton;

	public Button BackButton;

	public CSScrollViewController ScrollViewController;

	public Button Up;
	public Button Down;

	public PropertyViewController PropertyView;

	private string _panelName = "LeftPanel/Panel/";

	private RectTransform _scrollViewRect;

	private float _originBeginOffset;
	private float _originEndOffset;

	System.Collections.Generic.List<Button> _buttons = new System.Collections.Generic.List<Button>();

	private void Awake () {
		// Preloads the attachment images with suffixes 0 through 11 before the list builds any
		// icons.
		for (int i = 0; i < 12; i ++) {
			IconAvatarController.PreloadImage ("UI/CharactorSelect/BodyAttach" + i);
		}
	}

	// Use this for initialization
	private void Start () {
		if (ChangeShapeButton == null) {
			ChangeShapeButton = transform.Find (_panelName + "Shape").gameObject.GetComponent<Toggle> ();
		}
		// The listener ignores the toggle value, so it records the guided system and reloads the
		// list on every change, whether on or off.
		this.ChangeShapeButton.onValueChanged.AddListener ((arg0) => {
			SystemStateChecker.Instance.SetSystemGuided(SystemType.ShapeSystem);
			this.OnChangeShape ();
		});

		if (ChangeFaceButton == null) {
			ChangeFaceButton = transform.Find (_panelName + "Face").gameObject.GetComponent<Toggle> ();
		}
		this.ChangeFaceButton.onValueChanged.AddListener ((arg0) => {
			SystemStateChecker.Instance.SetSystemGuided(SystemType.FaceSystem);
			this.OnChangeFace ();
		});

		if (ChangeHatButton == null) {
			ChangeHatButton = transform.Find (_panelName + "Hat").gameObject.GetComponent<Toggle> ();
		}
		this.ChangeHatButton.onValueChanged.AddListener ((arg0) => {
			SystemStateChecker.Instance.SetSystemGuided(SystemType.HatSystem);
			this.OnChangeHat ();
		});

		if (ChangeGlassButton == null) {
			ChangeGlassButton = transform.Find (_panelName + "Glasses").gameObject.GetComponent<Toggle> ();
		}
		this.ChangeGlassButton.onValueChanged.AddListener ((arg0) => {
			SystemStateChecker.Instance.SetSystemGuided(SystemType.GlassesSystem);
			this.OnChangeGlass ();
		});

		if (ChangeChatButton == null) {
			ChangeChatButton = transform.Find (_panelName + "Chat").gameObject.GetComponent<Toggle> ();
		}
		this.ChangeChatButton.onValueChanged.AddListener ((arg0) => {
			SystemStateChecker.Instance.SetSystemGuided(SystemType.ChatSystem);
			this.OnChangeChat ();
		});
		if (BackButton == null) {
			BackButton = transform.Find ("Back").gameObject.GetComponent<Button> ();
		}
		this.BackButton.onClick.AddListener (() => {
			this.OnBack ();
		});

		if (Up == null) {
			Up = transform.Find ("LeftPanel/Up").gameObject.GetComponent<Button> ();
		}
		this.Up.onClick.AddListener (() => {
			this.OnUp ();
		});
		if (Down == null) {
			Down = transform.Find ("LeftPanel/Down").gameObject.GetComponent<Button> ();
		}
		this.Down.onClick.AddListener (() => {
			this.OnDown ();
		});

		_scrollViewRect = ScrollViewController.Content.GetComponent<RectTransform> ();

		// Captured before any reload moves the content; ResetViewPortTo and CheckUpDownButton
		// measure from this origin.
		_originBeginOffset = _scrollViewRect.anchoredPosition.y;
		UpdateEndOffset ();
		// OnChangeShape is also called directly, because setting isOn raises the listener only if
		// the toggle was not already on.
		this.ChangeShapeButton.isOn = true;
		OnChangeShape ();

		// Subscribing before the first OnSelected call lets the stored shape fill PropertyView at
		// startup.
		ScrollViewController.OnSelectedEvent += OnSelectedEvent;
		ScrollViewController.OnSelected (PartType.ShapeType, PlayerSettings.Instance.ShapeId);

		ScrollRect sr = ScrollViewController.GetComponent<ScrollRect> ();
		sr.onValueChanged.AddListener ((arg0) => {
			this.CheckUpDownButton ();
		});
	}

	private void OnDestroy () {
	}

	/// <summary>
	/// Up hides within 63 units of the origin, and Down shows while at least 567 units remain
	/// before the end offset. For example, with the end offset at 1260, a position of 756 leaves
	/// 504, so Down hides.
	/// </summary>
	private void CheckUpDownButton () {
		float currentY = _scrollViewRect.anchoredPosition.y;
		if (currentY <= (_originBeginOffset + 63)) {
			Up.gameObject.SetActive (false);
		} else {
			Up.gameObject.SetActive (true);
		}
		if ((_originEndOffset - currentY) >= 567f) {
			Down.gameObject.SetActive (true);
		} else {
			Down.gameObject.SetActive (false);
		}
	}

		private void UpdateEndOffset () {
		// Adds 126 units per content child to the current position, so it must run after the list
		// is rebuilt and after any reset of the position.
		_originEndOffset = _scrollViewRect.anchoredPosition.y + ScrollViewController.Content.transform.childCount * 126;
		CheckUpDownButton ();
	}

	private void OnUp () {
		Vector2 position = _scrollViewRect.anchoredPosition;
		position.y -= 126;
		_scrollViewRect.anchoredPosition = position;
	}

	private void OnDown () {
		Vector2 position = _scrollViewRect.anchoredPosition;
		position.y += 126;
		_scrollViewRect.anchoredPosition = position;
	}

	private void ResetViewPortTo (int idx) {
		Vector2 position = _scrollViewRect.anchoredPosition;
		// idx is the 1-based cell position: idx 1 returns to the origin, and idx 3 places the
		// content 252 units past it.
		position.y = _originBeginOffset + 126 * (idx - 1);
		_scrollViewRect.anchoredPosition = position;
		UpdateEndOffset ();
	}

	private void OnChangeShape () {
		ResetViewPortTo (ScrollViewController.ReloadCSImageButtons (PartType.ShapeType));
	}

	private void OnChangeFace () {
		ResetViewPortTo (ScrollViewController.ReloadCSImageButtons (PartType.FaceType));
	}

	private void OnChangeHat () {
		ResetViewPortTo (ScrollViewController.ReloadCSImageButtons (PartType.HatType));
	}

	private void OnChangeGlass () {
		ResetViewPortTo (ScrollViewController.ReloadCSImageButtons (PartType.GlassType));
	}

	private void OnChangeChat () {
		ScrollViewController.ReloadCSImageButtons (PartType.ChatType);
		ResetViewPortTo (0);
	}

	private void OnStartGame () {
		WindowManager.Instance.CloseWindow ("CharactorSelectWindow");
		WindowManager.Instance.OpenWindow ("BattleNet");
	}

	private void OnBack () {
		WindowManager.Instance.CloseWindow ("CharactorSelectWindow");
	}

	/// <summary>
	/// Only shape selections update PropertyView; other categories are ignored.
	/// </summary>
	private void OnSelectedEvent (PartType partType, int partId) {
		if (partType == PartType.ShapeType) {
			ProductItem product = ProductSetting.Instance.GetProduct ((int)partType, partId);
			PropertyView.ChangeContent (product);
		}
	}

	public void MoveToNextWindow () {
		WindowManager.Instance.CloseWindow ("CharactorSelectWindow");
		WindowManager.Instance.OpenWindow ("LoginWindow", null, null, null, LoadSceneMode.Additive);
	}
}
