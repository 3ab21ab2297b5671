/*
 * Draws one dot per guide page as child Images and marks the current page with the taken sprite.
 * In Awake, each sprite falls back to a Resources asset when none is set in the inspector.
 * OnMaxCountChanged rebuilds the dots and OnCurrentChanged re-marks them, so the count must be set
 * before the current page.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticePanelController : MonoBehaviour
{
    [SerializeField]
    public Sprite emptyPrefab;

    [SerializeField]
    public Sprite takenPrefab;

    private void Awake()
    {
        if (emptyPrefab == null)
        {
            emptyPrefab = Resources.Load<Image>("UI/Guide/guide_empty").sprite;
        }

        if (takenPrefab == null)
        {
            takenPrefab = Resources.Load<Image>("UI/Guide/guide_taken").sprite;
        }
    }

    private void OnDestroy()
    {
        if (emptyPrefab)
        {
            Resources.UnloadAsset(emptyPrefab);
        }

        if (takenPrefab)
        {
            Resources.UnloadAsset(takenPrefab);
        }
    }

    public void OnMaxCountChanged(int maxCount)
    {
        var childCount = this.transform.childCount;
        if (childCount > 0)
        {
            for (var i = 0; i < childCount; i++)
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }
        }

        // Destroy takes effect only at the end of the frame, so the old dots are detached to leave
        // just the new ones as children for an OnCurrentChanged call in the same frame.
        this.transform.DetachChildren();
        for (var i = 0; i < maxCount; i++)
        {
            var result = Instantiate<Image>(Resources.Load<Image>("Prefabs/GuideNoticeElement"));
            result.sprite = this.emptyPrefab;
            // SetParent keeps the world position by default, so local position and scale are reset
            // afterwards.
            result.transform.SetParent(this.transform);
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;
        }
    }

    public void OnCurrentChanged(int currentPage)
    {
        int childCount = this.transform.childCount;
        for (var i = 0; i < childCount; i++)
        {
            var element = this.transform.GetChild(i).GetComponent<Image>();
            // Pages are 1-based and dots 0-based, so page 2 marks child 1.
            if (i == currentPage - 1)
            {
                element.sprite = this.takenPrefab;
            }
            else
            {
                element.sprite = this.emptyPrefab;
            }
        }
    }
}
