/*
 * Flies one collected item of the given CollectionType along a cubic curve from StartPos to
 * EndPos. When destroyed, it reports its AddCount through OnItemAdded. Update waits DelayTime,
 * then shows the skeleton and plays a gain sound. After a further 0.5 s it moves the item for
 * PlayTime seconds. The object destroys itself 0.5 s after the motion ends, and that destruction
 * fires the event.
 */
using System;
using Assets.Code.Core;
using Spine.Unity;
using UnityEngine;

// CollectionItem is for collection Gem and Coin and Exp.
public class CollectionItem : MonoBehaviour {
	public CollectionType   Type;
	public Vector3          StartPos;
	public Vector3          EndPos;
	public SkeletonGraphic  CollectItem;
	public float            PlayTime;
	public float            DelayTime;
	public int              AddCount;
	private bool            _soundPlayed;
	
	public event Action<CollectionType, int> OnItemAdded;
	private float   _currentTime;
	private Vector3 _CP1;
	private Vector3 _CP2;

	void Start () {
		int index = Assets.Code.Utils.Utils.Random.Next(0, 2);
		// _CP2 is the midpoint, and _CP1 pairs one start coordinate with one midpoint coordinate.
		// For example, start (0,0) and end (100,200) give _CP2 (50,100), with _CP1 either (0,100)
		// or (50,0).
		_CP2 = (StartPos + EndPos) / 2;
		if (index == 0) {
			_CP1 = new Vector3(StartPos.x, _CP2.y);
		}
		else {
			_CP1 = new Vector3(_CP2.x, StartPos.y);
		}

		CollectItem = GetComponent<SkeletonGraphic>();
		CollectItem.Update(DelayTime);
		CollectItem.enabled = false;
		Destroy(gameObject, PlayTime + DelayTime + 0.5f);
	}

	private void OnDestroy() {
		if (OnItemAdded != null) {
			OnItemAdded(Type, AddCount);
		}
	}
	
	void Update () {
		_currentTime += Time.deltaTime;
		if (_currentTime < DelayTime) {
			
		}
		else if (_currentTime > DelayTime) {
			float temp = DelayTime + 0.5f;
			if (!_soundPlayed) {
				CollectItem.enabled = true;
				_soundPlayed = true;
				string gainCurrency = "GainGold" + (Assets.Code.Utils.Utils.Random.Next(6)+1);
				SoundManager.Instance.PlayEffect(gainCurrency);

			}
			// The curve parameter runs from 0 to 1 over PlayTime, starting 0.5 s after the delay
			// ends.
			if (_currentTime > temp && PlayTime > _currentTime - temp) {
				Vector3 pos = CollectionAnimationManager.PointOnCurve(StartPos, _CP1, _CP2, EndPos, (_currentTime - temp) / PlayTime);
				transform.localPosition = pos;
			}
		}
	}
}
