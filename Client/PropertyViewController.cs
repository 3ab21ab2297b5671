/*
 * Fills a panel with one text row per line of a shape product's stats, using the prefab loaded in
 * Start. ChangeContent clears the old rows, adds a level row, and then adds one row per level
 * property.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;

public class PropertyViewController : MonoBehaviour {
	public Transform Content;

	private GameObject _prefab;
	// Use this for initialization
	void Start () {
		_prefab = Resources.Load<GameObject> ("UI/CharactorSelect/PropertyElement");
	}

	public void ChangeContent (ProductItem product) {
		int shapeId = product.Id;
		int shapeType = product.Type;
		int shapeLevel = product.Level;
		ShapeInfoConfig shapeInfoConfig = TemplateDataManager.ShapeInfoTemplateManager.GetShapeInfoConfigBy (shapeId, shapeType);
		int count = Content.childCount;
		for (int i = 0; i < count; i++) {
			// DestroyImmediate detaches the child at once, so index 0 is the next remaining child
			// on each pass.
			Transform child = Content.GetChild (0);
			GameObject.DestroyImmediate (child.gameObject);
		}
		ShapeLevelInfo info = shapeInfoConfig.GetSumLevelInfo (shapeLevel);
		Assets.Code.Settings.TemplateData.ShapeUpgradeInfoTemplate template = Assets.Code.Settings.TemplateData.TemplateDataManager.ShapeUpgradeTemplateManager.Get (product.ShapeInfo.Quality, product.Level);
		// A positive UpgradeNeedNum shows progress, for example "Lv.3, 5/10"; zero or below shows
		// "Lv.3, Max".
		if (template.UpgradeNeedNum > 0) {
			AddElement (string.Format ("Lv.{0}, {1}/{2}", shapeLevel, product.Count, template.UpgradeNeedNum));
		} else {
			AddElement (string.Format ("Lv.{0}, Max", shapeLevel));
		}
		foreach (KeyValuePair<ShapeAttributeType, int> pair in info.LevelProperties) {
			AddElement (string.Format ("{0}:{1}", pair.Key, pair.Value)); 
		}
	}

	private void AddElement (string text) {
		GameObject obj = GameObject.Instantiate (_prefab);
		obj.transform.SetParent (Content);
		// Position and scale are reset after parenting, so each row sits at the content's origin
		// with unit scale.
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		Text txt = obj.GetComponent<Text> ();
		txt.text = text;
	}
}
