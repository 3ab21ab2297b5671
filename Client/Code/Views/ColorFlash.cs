/*
 * Fades Target's alpha to 0.1 over 0.2 seconds with iTween, ping-ponging in a loop.
 */
using UnityEngine;

namespace Code.Views {
	public class ColorFlash : MonoBehaviour {
		public GameObject Target;
		void Start () {
			iTween.FadeTo(Target, iTween.Hash("alpha", 0.1f, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "loopcount", -2));
		}
	}
}
