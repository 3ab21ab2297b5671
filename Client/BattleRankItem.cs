/*
 * One leaderboard row whose Background highlight is shown only when the row belongs to the local
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleRankItem : MonoBehaviour
{
	#region Editor Variable

	private bool _isPlayer;

	public Image Background;

	public Image Crown;

	public Text Number;

	public Text Name;

	public Text Score;

	public bool IsPlayer {
		get { 
			return _isPlayer;
		}
		set {
            // Only a real change touches Background.
            if (_isPlayer != value)
            {
                if (value)
                {
                    Background.enabled = true;

                }else
                {
                    Background.enabled = false;
                }
                _isPlayer = value;
            }
		}
	}

	#endregion

	void Start ()
	{
		// Applies the initial state, which the setter skips while the value still equals the
		// default false.
		if (IsPlayer) {
            Background.enabled = true;
		} else {
            Background.enabled = false;
		}
	}
}
