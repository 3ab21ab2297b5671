/*
 * Declares an outline effect built on Shadow, with a serialized divide amount from 2 to 16 that
 * defaults to 8.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UGUICustom {
	[AddComponentMenu("UI/Effects/BetterOutline")]
	public class BetterOutline : Shadow {

		[Range(2, 16 )]
		[SerializeField] private int _divideAmoumt = 8;
		
		protected BetterOutline() {
		}
	}
}
