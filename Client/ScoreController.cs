/*
 * Keeps one score entry per name, sorted highest first, and rewrites the attached Text every frame
 * as "name(score)" lines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreController : MonoBehaviour {

    public Text RankList;

    private SortedList<int, string> _scoreList = new SortedList<int, string>(new SortedListKeyCompare<int>());

    void Start()
    {
        if (RankList == null)
        {
            RankList = GetComponent<Text>();
        }
    }

    void Update()
    {
        RankList.text = string.Empty;
        for (int i = 0; i < _scoreList.Count; i++)
		{
			RankList.text += _scoreList.Values[i] + "(" + _scoreList.Keys[i] + ")" + "\n" ;
		}
    }


    public void NotifyScoreChange(string name, uint score)
    {
        // Names are found by linear search; removing the old entry first keeps one entry per name.
        var index = _scoreList.IndexOfValue(name);
        if (index >= 0 )
        {
            _scoreList.RemoveAt(index);
        }
        _scoreList.Add((int)score, name);
    }

    public void HandleHeroDead(string name)
    {
        var index = _scoreList.IndexOfValue(name);
        if (index >= 0)
        {
            _scoreList.RemoveAt(index);
        }
    }

    /// <summary>
    /// The comparer never returns 0, so SortedList accepts several names with equal scores.
    /// Negating the result sorts descending, so scores 5 and 9 list 9 first.
    /// </summary>
    private class SortedListKeyCompare<TKey> : IComparer<TKey> where TKey : System.IComparable
    {
        public int Compare(TKey x, TKey y)
        {
            var result = x.CompareTo(y);
            if (result == 0)
            {
                return 1;
            }
            return result * -1;
        }
    }
}
