/*
 * Holds one task widget's icon, counter text and pending hide coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	public class TaskTargetController : MonoBehaviour
	{
	#region Public Variable

	public Image Icon;

	public Text Counter;

	public IEnumerator HideTask;


	#endregion

}
