/*
 * Shows the game version and build number in a Text label at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionController : MonoBehaviour
{
    public Text Version;

    // Use this for initialization
    private void Start()
    {
        Version.text = string.Format("{0}build{1}", GameController.Version, GameController.Build);
    }
}
