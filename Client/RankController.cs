/*
 * Shows the global leaderboard in a scrolling list, fetching entries from the network manager in
 * pages of at most ten. Start subscribes to rank responses and requests the first ten. Pulling the
 * list past its end then asks for the next page, starting at the current row count, until 100 rows
 * exist. Each response shows the player's own rank row if present, then creates or refreshes one
 * list row per rank and tints the row whose rank matches the player's.
 */
using System.Collections.Generic;
using Assets.Code.Control;
using Assets.Code.Settings;
using Assets.Code.Views.FloatingWindow;
using MeltaLin.Protocol;
using MeltaLin.Protocol.RankServer;
using UnityEngine;
using UnityEngine.UI;
using Code.Views.Common;

public class RankItemInfo
{
    public string PlayerName;
    public int Score;
    public int Rank;
    public bool IsPlayer;
}
public class RankWindowController : MonoBehaviour, IWindowAnimationHandler
{
    public static bool LockFlag = false;
    public static bool NeedUpdateFlag = false;
    public static Dictionary<int, RankItemInfo> RankList = new Dictionary<int, RankItemInfo>();

    public Transform Content;
    public DailyRankItemController MyRankController;
    public int MaxRankCount = 100;
    public ScrollRect ScrollController;
    public Text PromptTotalRank;
    public Text PromptMyRank;

    public Color Other;
    public Color Self;

    public void OnWindowAnimationEnd()
    {
    }

    public void OnWindowBeginAnimationEnd()
    {
    }

    private bool _needNext;
    private bool _isRequesting;
    private Dictionary<int, DailyRankItemController> _viewRankList = new Dictionary<int, DailyRankItemController>();

    /// <summary>
    /// The prefab is shared by all instances, loaded on first Start and cleared again in OnDestroy.
    /// </summary>
    static GameObject _prefab;
    void Start()
    {
        if (_prefab == null)
        {
            _prefab = Resources.Load<GameObject>("Prefabs/UI/RankWindow/DailyRankItem");
        }
        Assets.Code.Control.NetworkManager.Instance.OnGlobalRankListUpdate += OnRankUpdate;
        Assets.Code.Control.NetworkManager.Instance.SendGetPlayerRank(0, 10);
        MyRankController.gameObject.SetActive(false);
        ScrollController.onValueChanged.AddListener((arg0) =>
         {
             // A vertical normalized position below 0 only occurs when the list is dragged past
             // its bottom edge.
             if (arg0.y < -0f)
             {
                 // _isRequesting blocks further requests until OnRankUpdate receives the reply.
                 if (!_isRequesting && _viewRankList.Count < 100)
                 {
                     _isRequesting = true;
                     // The request starts at the current row count and asks for what remains up to
                     // 100, limited to 1–10: with 95 rows it asks for 5 from offset 95, and with
                     // 30 rows it asks for 10.
                     NetworkManager.Instance.SendGetPlayerRank(_viewRankList.Count, Mathf.Clamp(100 - _viewRankList.Count, 1, 10));
                 }
             }
         });
    }
    void OnRankUpdate(RankListRsp rsp)
    {
        // Cleared first so the next scroll can request again even if handling this reply fails.
        _isRequesting = false;
        if (rsp.ScoreInfoList.Count > 0)
        {
            // The "no ranking" prompt is hidden once any entry arrives and is not shown again
            // here.
            PromptTotalRank.enabled = false;
        }
        // The own row is updated before the list rows, because AddOrUpdateItem compares against
        // its rank text.
        if (rsp.MyScoreInfo != null)
        {
            MyRankController.gameObject.SetActive(true);
            MyRankController.UpdateItem(rsp.MyScoreInfo.Rank, rsp.MyScoreInfo.PlayerName, rsp.MyScoreInfo.Score);
            PromptMyRank.enabled = false;
        }
        else
        {
            PromptMyRank.enabled = true;
        }
        foreach (var info in rsp.ScoreInfoList)
        {
            AddOrUpdateItem(info.Rank, info.PlayerName, info.Score);
        }
    }

    void AddOrUpdateItem(int rank, string name, int score)
    {
        DailyRankItemController item = null;
        // Rows are keyed by rank, so a reply covering ranks already shown overwrites those rows
        // instead of adding duplicates.
        if (!_viewRankList.TryGetValue(rank, out item))
        {
            GameObject go = Instantiate(_prefab) as GameObject;
            item = go.GetComponent<DailyRankItemController>();
            go.transform.SetParent(Content);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _viewRankList.Add(rank, item);
        }
        item.UpdateItem(rank, name, score);
        
        // A row gets the Self colour only when the own row is visible and shows the same rank
        // text; every other row gets Other.
        if (MyRankController.gameObject.activeSelf && MyRankController.RankNum.text.CompareTo(item.RankNum.text) == 0)
        {
            item.GetComponent<Image>().color = Self;
        }
        else
        {
            item.GetComponent<Image>().color = Other;
        }
    }

    void OnDestroy()
    {
        // Clearing the static prefab and unsubscribing stops the network manager from calling into
        // this destroyed window.
        _prefab = null;
        Assets.Code.Control.NetworkManager.Instance.OnGlobalRankListUpdate -= OnRankUpdate;
    }

    public void Close()
    {
        WindowManager.Instance.CloseWindow("RankWindow", null);
    }
}
