/*
 * Gives each tablecloth renderer its own copy of a randomly numbered top or underside material,
 * with one number shared by all cloths.
 */
using UnityEngine;
using Assets.Code.Control;

public class TableClothController : MonoBehaviour
{
	public MeshRenderer Renderer;
	public static int Counter = -1;
	public bool IsUpSide = true;

	void Start ()
	{
		if (Counter == -1) {
			Counter = GameController.GameRandom.Next(1, 5);
		}

		string skin = "Materials/TableCloth" + Counter;
		if (!IsUpSide) {
			skin = "Materials/TableCloth" + Counter + "DownSide";
		}

		Renderer.material = Instantiate(Resources.Load<Material> (skin));
	}

	void OnDestroy ()
	{
		// Resets so the next cloth to start picks a new number.
		Counter = -1;
	}

}
