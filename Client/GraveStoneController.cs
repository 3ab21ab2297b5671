/*
 * Shows an optional chat bubble: Awake hides the panel, SetChat reveals it only for non-empty
 * text, and destruction stops any iTween running on this object.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Assets.Code.Core;

public class GraveStoneController : MonoBehaviour {
    public GameObject ChatPanel;
    public Text ChatContent;

	public SpriteRenderer Sprite;

	void Awake()
	{
        ChatPanel.SetActive(false);
	}

    void OnDestroy()
    {
        iTween.Stop(gameObject);
    }

    public void SetChat(string chat)
    {
        if (chat != null && chat.Length > 0)
        {
            ChatPanel.SetActive(true);
            ChatContent.text = chat;
        }
    }

	void RemoveGraveStone(GameObject graveStone)
	{
		UnityEngine.Object.Destroy (graveStone);
	}
}
