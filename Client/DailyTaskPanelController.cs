/*
 * Shows one daily task whose prize is ready to collect, with its description, first prize amount
 * and icon. After the prize is sent, it looks for the next such task. CheckFinishTask raises
 * OnCompleteTask when it shows one and OnNoTask when none remain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Settings;
using Assets.Code.Models.Task;
using Assets.Code.Settings.TemplateData;
using Assets.Core;

public class DailyTaskPanelController : MonoBehaviour
{
	#region Editor Variable

	public GameObject TaskPanel;

	public Text Content;

	public Text Coin;

    public Image Icon;

	private Assets.Code.Models.Task.Task _currentTask;

	#endregion

	public event Action OnNoTask;

	public event Action OnCompleteTask;

	void Start ()
	{
        TaskPanel.SetActive(false);
	}

	public void ShowTask (Assets.Code.Models.Task.Task task)
	{
		_currentTask = task;
		TaskPanel.SetActive (true);
		Content.text = task.TemplateData.Description;
		Coin.text = task.TemplateData.Prize [0].Num.ToString ();
		Icon.sprite = Resources.Load<Image>("UI/Icon/" + task.TemplateData.Icon).sprite;
	}

	public void GainReward ()
	{
		_currentTask.SendPrize ();

        // The next task is checked through AnimationEventManager's callback rather than at once.
        AnimationEventManager.Instance.CheckAndExecuteAnimateEvent((arg)=> {
            CheckFinishTask();
        });

		TaskPanel.SetActive (false);
	}

	public bool CheckFinishTask ()
	{
		var taskDictionary = PlayerSettings.Instance.TaskManager.TaskDictionary;
		bool finish = false;
		// Shows the first prize-ready task in dictionary order and stops.
		foreach (var task in taskDictionary.Values) {
			if (task.State == Assets.Code.Models.Task.TaskState.TaskGetPrize) {
				ShowTask (task);
				finish = true;
				break;
			}
		}
		if (!finish) {
			TaskPanel.SetActive (false);
			if (OnNoTask != null) {
				OnNoTask ();
			}
		} else {
			if (OnCompleteTask != null) {
				OnCompleteTask();
			}
		}
		return finish;
	}
}
