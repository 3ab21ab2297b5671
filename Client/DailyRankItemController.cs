/*
 * Fills one leaderboard row's three text fields with a rank, a player name and a star count,
 * turning both numbers into strings.
 */
using Assets.Code.Control;
using MeltaLin.Protocol.RankServer;
using UnityEngine;
using UnityEngine.UI;

public class DailyRankItemController : MonoBehaviour {
    public Text RankNum;
    public Text Name;
    public Text StarNum;

    public void UpdateItem(int rank, string name, int starNum){
        RankNum.text = rank.ToString();
        Name.text = name;
        StarNum.text = starNum.ToString();
    }
}
