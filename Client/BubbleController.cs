/*
 * Replaces the bubble label's text with the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleController : MonoBehaviour
{
	public Text BubbleContent;
	public void UpdateContent(string content) {
		BubbleContent.text = content;
	}
}
