using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Reports horizontal swipes in native-resolution units so thresholds hold across screen heights.
/// </summary>
public class SlideViewController : MonoBehaviour , IPointerDownHandler, IDragHandler, IEndDragHandler
{
    protected int pointId;
    protected Vector2 beginPos;
    protected Vector2 dragBeginPos;
    protected Vector2 dir;
    private float _dragBeginTime = 0;
    public event Action<float, float> OnLeftEvent;
    public event Action<float, float> OnRightEvent;
    public event Action<float> OnMoveEvent;

    public float guiScaleFactor = 1;
    Vector2 nativeSize = new Vector2(1136, 640);
    // Use this for initialization
    void Start ()
    {
        // Scales against a 640 px native height; a 1280 px tall screen gives 2.
        guiScaleFactor    = Screen.height / nativeSize.y;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        pointId = eventData.pointerId;
        beginPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Since OnDrag resets the start on every move, time covers only the final movement
        // segment, not the whole drag; dir covers the whole drag from pointer down.
        float time = Time.time - _dragBeginTime;
        dir = eventData.position - beginPos;
        // Zero or negative movement counts as a right swipe.
        if (dir.x <= 0)
        {
            if (OnRightEvent != null)
            {
                OnRightEvent(dir.x / guiScaleFactor, time);
            }
        }
        else if(dir.x > 0)
        {
            if (OnLeftEvent != null)
            {
                OnLeftEvent(dir.x / guiScaleFactor, time);
            }
        }   
    }

    public void OnDrag(PointerEventData eventData)
    {
        dir = eventData.position - beginPos;
        dragBeginPos = eventData.position;
        _dragBeginTime = Time.time;
        if (OnMoveEvent != null)
        {
            OnMoveEvent(eventData.delta.x / guiScaleFactor);
        }
    }
}
