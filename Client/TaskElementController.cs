/*
 * Holds one task row's UI references. Start shows exactly one of the finished or unfinished panels
 * according to IsFinished, which defaults to true.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Models.Task;
using Assets.Code.Settings;

public class TaskElementController : MonoBehaviour {
    public Text Content;
    public Text Coin;
    public Image Icon;
    public Image TitleIcon;
    public GameObject NotFinishPanel;
    public GameObject FinishPanel;
    public bool IsFinished = true;

    void Start() {
        NotFinishPanel.SetActive(!IsFinished);
        FinishPanel.SetActive(IsFinished);
    }
}
