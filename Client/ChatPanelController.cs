/*
 * Shows a chat panel with a message and hides it three seconds later, checking the deadline each
 * frame in Update. It replays the show animation when the animator is resting. It also resizes the
 * bubble to fit its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatPanelController : MonoBehaviour
{
	public GameObject Parent;
	public Text       Content;
	public Animator ChatAnimator;
	public GameObject    ChatPanel;
	public int          DefaultWidth = 200;
	public int			DefaultHeight = 50;
	private float     _chatVanishTime;
	private int         _chatBoxShowSate           = 0;
	private int       _chatShowTrigger = Animator.StringToHash("Show");

	private void Start() {

	}

	private void Update() {
		if (ChatPanel == null) {
			return;
		}
		if (ChatPanel.activeSelf) {
			if (_chatVanishTime < Time.time) {
				ChatPanel.SetActive(false);
			}
		}
	}

	public void Chat(string message) {
		if (!ChatPanel.activeSelf) {
			ChatPanel.SetActive(true);
		}
		// Each call moves the deadline to three seconds from now, so messages sent in quick
		// succession keep the panel open longer.
		_chatVanishTime = Time.time + 3f;
		Content.text = message;
		// The Show trigger is set only while layer 0 is in the ChatBoxStay state.
		if(ChatAnimator.GetCurrentAnimatorStateInfo(0).IsName("ChatBoxStay")) {
			ChatAnimator.SetTrigger(_chatShowTrigger);
		}
	}

	/// <summary>
	/// Fits the bubble (Parent) to the text set in Content, never smaller than the default size.
	/// </summary>
	public void RecalculateParent() {
		var rect = Parent.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(Mathf.Max(DefaultWidth, Content.preferredWidth), Mathf.Max(DefaultHeight, Content.preferredHeight));
	}
}
