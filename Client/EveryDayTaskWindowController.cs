/*
 * Fills the daily task window. Start loads the coin and exp icons and the row prefab, then calls
 * AddTask for every task in the player's TaskManager dictionary. AddTask instantiates a row and
 * fills in its text, finished flag, reward amount, reward icon and title icon. It then parents the
 * row under TaskPanel. OnClose closes the window by its name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Settings;
using Assets.Code.Models.Task;

/// <summary>
/// 供EveryDayTaskWindow预制体使用
/// 
/// </summary>
public class EveryDayTaskWindowController : MonoBehaviour {
    public GameObject TaskPanel;
    private GameObject _elementPrefab;
    private Image _coinPrefab;
    private Image _expPrefab;

    void Start() {
        _coinPrefab = Resources.Load<Image>("UI/Common/icon_coin");
        _expPrefab = Resources.Load<Image>("UI/Common/icon_exp");
        _elementPrefab = Resources.Load<GameObject>("Prefabs/UI/TaskElement");

        Dictionary<int, Assets.Code.Models.Task.Task> taskDic = PlayerSettings.Instance.TaskManager.TaskDictionary;
        foreach (Assets.Code.Models.Task.Task t in taskDic.Values) {
            AddTask(t);
        }

        
    }

    public void AddTask(Assets.Code.Models.Task.Task task) {
        GameObject go = Instantiate(_elementPrefab);
        TaskElementController controller = go.GetComponent<TaskElementController>();

        //当前进度 总进度
        int scale = 1;
        //特殊处理，与牌局游戏的任务条件有关。看GetConditionValue函数
        //当前进度单位是毫秒，则需要换算
        if (task.TemplateData.ConditionType == 5) {
            // These counters are shown divided by 1000 using integer division, so a Counter of
            // 90500 is displayed as 90.
            scale = 1000;
        }
        controller.Content.text = string.Format("{0}\n{1}/{2}", task.TemplateData.Description, task.Condition.Counter / scale, task.Condition.MaxValue / scale);

        // TaskElementController.Start reads IsFinished to pick its panel, so the flag is set here
        // right after Instantiate, before that Start runs. The reward amount is filled in only for
        // unfinished tasks.
        if (task.Condition.Counter >= task.Condition.MaxValue) {
            controller.IsFinished = true;
        } else {
            controller.Coin.text = task.TemplateData.Prize[0].Num.ToString();
            controller.IsFinished = false;
        }

        // Only the first prize is shown, so Prize needs at least one entry. Item ids 1 and 3
        // select the coin and exp icons, and any other id leaves the prefab's icon in place.
        if (task.TemplateData.Prize[0].ItemId == 1) {
            controller.Icon.sprite = _coinPrefab.sprite;
        } else if (task.TemplateData.Prize[0].ItemId == 3) {
            controller.Icon.sprite = _expPrefab.sprite;
        }

        controller.TitleIcon.sprite = Resources.Load<Image>("UI/Icon/" + task.TemplateData.Icon).sprite;

        // The scale and position are reset after reparenting, so the row sits at the panel's
        // origin at unit scale.
        go.transform.SetParent(TaskPanel.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }

    public void OnClose() {
        WindowManager.Instance.CloseWindow("EveryDayTaskWindow", null);
    }

    public void OnWindowBeginAnimationEnd() {
    }

    public void OnWindowAnimationEnd() {
    }
}
