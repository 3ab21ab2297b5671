/*
 * Exposes a title text and an avatar image; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallInfoButtonController : MonoBehaviour {
    public Text Title;
    public Image Avatar;

}
