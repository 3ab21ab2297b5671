/*
 * Keeps a top-ten leaderboard of rows under this object in step with rank updates from a
 * RankListMessageHandler, and shows the local player's own rank in SelfText. RegisterHandler
 * subscribes OnRankUpdate and OnDestroy unsubscribes. Each update reuses existing rows, destroys
 * surplus ones and instantiates missing ones.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Control;
using Assets.Code.Settings;
using MeltaLin.Protocol;
using UnityEngine;
using UnityEngine.UI;
using Logos.Utility;

public class BattleRankController : MonoBehaviour
{
	public GameObject ItemPrefab;

	public GameObject Content;

	public RankListMessageHandler Handler;

	public Text SelfText;

	private bool isFound;

	private const int _maxNameLength = 12;


    public void RegisterHandler(RankListMessageHandler handler)
    {
        Handler = handler;
        Handler.OnRankUpdate += OnRankUpdate;
    }

	void Awake ()
	{
		ItemPrefab = Resources.Load ("Prefabs/BattleRankItem") as GameObject;

		Content = this.gameObject;
	}

	void OnDestroy ()
	{
		if (Handler != null) {
			Handler.OnRankUpdate -= OnRankUpdate;
		}
		ItemPrefab = null;
	}

	void OnRankUpdate (List<RankInfo> items)
    {
		// Example: 4 ranks with 10 rows present removes 6 rows; with more ranks than rows nothing
		// is removed.
		var surplus = Content.transform.childCount - items.Count;
		for (int i=0; i<surplus; i++) {
			var obj = Content.transform.GetChild (0);
			var script = obj.gameObject.GetComponent<BattleRankItem> ();
			script.Crown.sprite = null;
			// DestroyImmediate detaches the child at once, so GetChild(0) returns a different row
			// on the next pass.
			DestroyImmediate (obj.gameObject);
		}

		var index = 0;
		// The local player is matched by the persistent hash of its id against each entry's
		// PlayerIdHash.
		var selfId = Logos.Utility.HashCodeUtility.GetPersistentHashCode(NetworkManager.Instance.Client.PlayerId);
		foreach (var rank in items) {
			index++;
			// This runs before the top-ten cutoff, so SelfText shows the player's rank even when
			// it is below 10.
			if (selfId == rank.PlayerIdHash) {
				var hero = HeroManager.Instance.GetHero (rank.PlayerIdHash);
				string name = hero.HeroObject.Name;
				SelfText.text = index + ". " + name.Substring (0, Mathf.Min (name.Length, _maxNameLength)) + " (" + rank.Score + ")";
			}
			if (index > 10) {
				continue;
			}
			if (index > Content.transform.childCount) {
				var obj = GameObject.Instantiate (ItemPrefab);
				obj.transform.SetParent (Content.transform);
				obj.transform.localScale = Vector3.one;
			}

			var behavior = Content.transform.GetChild (index - 1).gameObject.GetComponent<BattleRankItem> ();
			var icon = behavior.Crown;
			var number =behavior.Number;
			var name1 = behavior.Name;
			var score = behavior.Score;

			var herobase = HeroManager.Instance.GetHero (rank.PlayerIdHash);
			if (herobase == null) {
				continue;
			}
			var hero1 = herobase.HeroObject;
			// Ranks 1 to 3 show sprites crown1..crown3 in place of the number.
			if (index <= 3)
			{
				number.gameObject.SetActive (false);
				icon.gameObject.SetActive (true);
				icon.sprite = Resources.Load<Image> ("UI/Battle/crown" + index).sprite;
			}
			else
			{
				number.gameObject.SetActive (true);
				icon.gameObject.SetActive (false);
				number.text = index.ToString();
			}
			
			// Names are cut to at most 12 characters, the same limit as SelfText.
			int maxLength = Mathf.Min(hero1.Name.Length, _maxNameLength);
			name1.text = hero1.Name.Substring(0, maxLength);
			score.text = "(" + rank.Score + ")";
			behavior.IsPlayer = herobase.IsPlayer;
		}
	}
}
