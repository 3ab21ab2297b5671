/*
 * Writes the hero's name into a text label; when not assigned, the hero and the label are found
 * from the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameController : MonoBehaviour {

	public HeroObject HeroObject;
	public Text NameLabel;
	private void Awake(){
		// Done in Awake, so the hero reference is set before Start reads its Name.
		if (HeroObject == null)
			HeroObject = transform.parent.parent.gameObject.GetComponent<HeroObject>();
	}
	void Start () {
		if (NameLabel == null) {
			NameLabel = GetComponent<Text> ();
		}
		NameLabel.text = HeroObject.Name;
        
    }
}
