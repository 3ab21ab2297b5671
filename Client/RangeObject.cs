/*
 * Switches an object's rendering detail on and off through Active. Turning it off lowers the
 * snapshot's render quality, disables the Spine animations and hides a status marker, and turning
 * it on restores them. Awake takes the snapshot from the parent when none is assigned and spawns
 * the marker as a child.
 */
using UnityEngine;
using GameServer.ServerGameEngine.Network.Client;
using Spine.Unity;

public class RangeObject : MonoBehaviour {

    public bool Active
    {
        get
        {
            return _active;
        }
        set
        {
            // Acts only on a real change; since _active starts true, setting true first does
            // nothing.
            if (_active != value)
            {
                _active = value;
                NeedActive(value);
            }
        }
    }
    public Renderer Render;
    public SkeletonAnimation Spine;
    public SkeletonAnimation[] SpineList;
    public LidgrenTransformSnapShot Snapshot;
    public GameObject RangeStatus;
    public Collider2D Collider;
    GameObject _rangeStatus;
    bool _active = true;
    void NeedActive(bool v)
    {
        if (Snapshot != null)
        {
            if (!v)
                Snapshot.Quality = RenderQuality.Low;
            else
                Snapshot.Quality = RenderQuality.High;
        }
        if (Spine != null)
        {
            Spine.enabled = v;
        }
        foreach (var spine in SpineList)
        {
            spine.enabled = v;
        }
        if(_rangeStatus != null)
        {
            _rangeStatus.SetActive(v);
        }
    }

	void Awake () {
	    if (Snapshot == null)
            Snapshot = transform.parent.GetComponent<LidgrenTransformSnapShot>();

        if(RangeStatus != null)
        {
            // Works on a copy of the prefab placed at this object's origin, which OnDestroy
            // removes.
            _rangeStatus = Instantiate(RangeStatus);
            _rangeStatus.transform.SetParent(transform);
            _rangeStatus.transform.localPosition = Vector3.zero;
        }
	}
    void OnDestroy()
    {
        if(_rangeStatus != null)
        {
            Destroy(_rangeStatus);
        }
    }
}
