/*
 * Lists running tasks as small widgets in Panel, updates each counter when TaskManager reports a
 * change, and hides a widget five seconds after its last change. ActivePanel must run first: it
 * subscribes to the counter event, loads the shared prefab and adds a widget per running task.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Models.Task;
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;

public class TaskPanelController : MonoBehaviour
{
	#region Editor Variable

	public Transform Panel;

	#endregion
	#region Private Variable

	private Dictionary<Assets.Code.Models.Task.Task, TaskTargetController> _taskDict = new Dictionary<Assets.Code.Models.Task.Task, TaskTargetController> ();


	#endregion

	public static GameObject Prefab;


	#region Public Methods


    public void ActivePanel()
	{
		PlayerSettings.Instance.TaskManager.OnTaskCounterChangedEvent += OnTaskChanged;
		if (Prefab == null) {
			Prefab = Resources.Load<GameObject> ("UI/Battle/TaskTarget");
		}
		var taskDictionary = PlayerSettings.Instance.TaskManager.TaskDictionary;
		foreach (var task in taskDictionary.Values) {
			if (task.State == Assets.Code.Models.Task.TaskState.TaskRunning) {
				AddTask (task);
			}
		}

	}




	void OnDestroy ()
	{
		PlayerSettings.Instance.TaskManager.OnTaskCounterChangedEvent -= OnTaskChanged;
		Prefab = null;
	}

	void OnTaskChanged (Assets.Code.Models.Task.Task task)
	{
		TaskTargetController controller = null;
		// Tasks without a widget, such as those not running when the panel was activated, are
		// ignored.
		_taskDict.TryGetValue (task, out controller);
		if (controller != null) {
			UpdateCounter (task, controller);
		}
	}

	#endregion

	#region Private Methods

	void AddTask (Assets.Code.Models.Task.Task task)
	{
		var prefab = Instantiate<GameObject>(Prefab);
		prefab.transform.SetParent (Panel);
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = Vector3.zero;
		prefab.transform.localRotation = Quaternion.identity;
		var controller = prefab.GetComponent<TaskTargetController> ();
		_taskDict.Add (task, controller);
		controller.Icon.sprite = Resources.Load<Image> ("UI/Icon/" + task.TemplateData.Icon).sprite;
		// Created but not started, so UpdateCounter always has an enumerator to stop.
		controller.HideTask = HideTask (5f, controller.gameObject);
		UpdateCounter (task, controller);
	}

	void UpdateCounter (Assets.Code.Models.Task.Task task, TaskTargetController controller)
	{
		controller.gameObject.SetActive (true);
		int factor = 1;
		// Condition type 5 counts in thousandths and is shown divided by 1000, so 5000/10000 reads
		// 5/10.
		if (task.TemplateData.ConditionType == 5) {
			factor = 1000;
		}
		controller.Counter.text = string.Format ("{0}/{1}", task.Condition.Counter / factor, task.Condition.MaxValue / factor);
		// Coroutines cannot start on an inactive object, so an inactive panel hides the widget at
		// once instead.
		if (gameObject.activeInHierarchy) {
			StopCoroutine (controller.HideTask);
			controller.HideTask = HideTask (5f, controller.gameObject);
			StartCoroutine (controller.HideTask);
		} else {
			controller.gameObject.SetActive (false);
		}
	}

	IEnumerator HideTask (float time, GameObject obj)
	{
		yield return new WaitForSeconds (time);
		obj.SetActive (false);
	}


	#endregion 
}
