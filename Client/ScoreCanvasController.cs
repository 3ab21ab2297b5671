/*
 * Spawns floating score popups under this canvas. The network-message overload places a popup
 * between the canvas and the scoring hero, sizes it by the score, hides it and queues it. Update
 * then releases at most one queued popup every 0.3 seconds with a scale punch and a fade, and
 * destroys it after 1.5 seconds. The ScoreType overload shows its popup immediately at the canvas
 * origin instead. The prefab sits in a static field shared by all instances until CleanUp clears
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using MeltaLin.Protocol;

public class ScoreCanvasController : MonoBehaviour
{
    private Queue<GameObject> ScoreList = new Queue<GameObject>();
    public static GameObject ScorePrefab;
    /// <summary>
    /// Minimum gap between two queued popups being shown.
    /// </summary>
    private float _waitTimeout = 0.3f;
    private float _nextTime;
    private Vector3 _orignalScaleSize;

    public float PunchMaxSize = 2;
    public float PunchTime = 0.3f;
    [Range(0, 1)]
    public float PositionBlendAlpha = 0.3f;

    public static void CleanUp()
    {
        ScorePrefab = null;
    }

    void Awake()
    {
        if (ScorePrefab == null)
        {
            ScorePrefab = Resources.Load("Prefabs/ScoreCanvas") as GameObject;
        }
    }

    void Start()
    {
        _nextTime = Time.time + _waitTimeout;
        // Relies on Awake having loaded the static prefab; the prefab's scale is the base for
        // sizing popups.
        _orignalScaleSize = ScorePrefab.transform.localScale;
    }

    void Update()
    {
        // Throttles display: three popups queued together appear about 0.3 seconds apart.
        if (Time.time > _nextTime && ScoreList.Count > 0)
        {
            _nextTime = Time.time + _waitTimeout;
            var go = ScoreList.Dequeue();
            go.SetActive(true);
            // The punch is relative to the popup's current scale, which UpdateScore already
            // enlarged for big scores.
            iTween.PunchScale(go, go.transform.localScale * PunchMaxSize,PunchTime);
            GameObject goChild = go.transform.GetChild(0).gameObject;
            // The child fades to zero alpha over 0.5 seconds after a 1-second delay, ending at the
            // same 1.5 seconds at which the object is destroyed.
            iTween.FadeTo(goChild, iTween.Hash("alpha", 0f, "time", 0.5f,"delay",1f));
            Destroy(go, 1.5f);
        }
    }

    public void UpdateScore(ScoreType type, int score)
    {
        var go = Instantiate(ScorePrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // This overload reads the Text on the root object, while the other overload searches the
        // children.
        var text = go.GetComponent<Text>();
        // Assist keeps the prefab's colour, and any unlisted type keeps the prefab's text as well.
        switch (type)
        {
            case ScoreType.KillDirect:
                {
                    text.text = string.Format("+{0}", score);
                    text.color = Color.white;
                    break;
                }
            case ScoreType.Assist:
                {
                    text.text = string.Format("Assit +{0}", score);
                    break;
                }
            case ScoreType.Die:
                {
                    text.text = string.Format("{0}", score);
                    text.color = Color.red;
                    break;
                }
        }

        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // Never queued or hidden, so this popup shows at once and lives 1.5 seconds.
        Destroy(go, 1.5f);
    }

    public void UpdateScore(UpdateScoreRsp msg)
    {
        var reason = msg.Reason;
        var score = msg.Score;
        var go = Instantiate(ScorePrefab, Vector3.zero, Quaternion.identity) as GameObject;
        var text = go.GetComponentInChildren<Text>();
        // Unlisted reasons keep the prefab's text and colour.
        switch (reason)
        {
            case UpdateScoreRsp.ScoreReason.KillDirect:
                {
                    text.text = string.Format("+{0}", score);
                    text.color = Color.green;
                    break;
                }
            case UpdateScoreRsp.ScoreReason.Kill:
                {
                    text.text = string.Format("+{0}", score);
                    break;
                }
            case UpdateScoreRsp.ScoreReason.AssistKill:
                {
                    text.text = string.Format("{0}", score);
                    text.color = Color.grey;
                    break;
                }
            case UpdateScoreRsp.ScoreReason.SelfDead:
                {
                    text.text = string.Format("{0}", score);
                    text.color = Color.red;
                    break;
                }
        }

        // A score whose hero cannot be found is never queued; the object is destroyed at once.
        var playerId = msg.PlayerNetId;
        var hero = HeroManager.Instance.GetHero(playerId);
        if (hero != null)
        {
            var distance = hero.transform.position - transform.position;
            // With PositionBlendAlpha 0.3 the popup sits 30% of the way from the canvas to the
            // hero.
            go.transform.position = transform.position + PositionBlendAlpha * distance;
            float scaleModify = 1f;
            int num = Mathf.Abs(score);
            // Scale factor from the absolute score: up to 15 gives 1; 20 gives 0.5, clamped up to
            // 1; 30 gives 1.5; 50 gives 3.5, clamped down to 2.5. So only scores above 25 grow.
            if (num > 15)
            {
                scaleModify =Mathf.Clamp((num - 15) / 10f, 1, 2.5f) ;
               
            }
            go.transform.localScale = _orignalScaleSize * scaleModify;

            // Kept hidden until Update dequeues it, so its destroy timer only starts then.
            go.SetActive(false);
            ScoreList.Enqueue(go);
        }
        else
        {
            Destroy(go);
        }

    }
}
