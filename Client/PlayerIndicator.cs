/*
 * A hero indicator widget with an arrow, name label and star count. RadiaController positions it
 * and subscribes OnNameChanged and OnStarChanged to the hero's events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour
{
    #region Public Fields

    public Transform Arrow;

    public Text Star;

    public Text Name;

    public GameObject StarPanel;

    /// <summary>
    /// Set at runtime by RadiaController and not saved with the prefab.
    /// </summary>
    [NonSerialized]
    public uint NetId;

    public float NumberPunchScale = 1.5f;
    public float PunchTime = 1f;
    private Vector3 _punchScale = Vector3.one;

    #endregion

    #region UnityMethods

    void Start()
    {
        // Punches only x and y, with z kept at 1; until Start runs the punch scale is one.
        _punchScale = new Vector3(NumberPunchScale, NumberPunchScale, 1f);
    }
    #endregion

    #region Public Methods and Operators

    public void OnNameChanged(string name)
    {
        Name.text = name;
    }

    /// <summary>
    /// The text is always updated; a positive count shows the panel and punches the label, while
    /// zero or below hides the panel.
    /// </summary>
    public void OnStarChanged(int star)
    {
        Star.text = star.ToString();

        if (star > 0)
        {
            StarPanel.SetActive(true);
            iTween.PunchScale(Star.gameObject, _punchScale, PunchTime);
        }
        else
        {
            StarPanel.SetActive(false);
        }
    }

    #endregion
}
