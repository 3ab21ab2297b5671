/*
 * Plays a bomb's Spine animation and sends sound and shake events when it is placed, and fades it
 * out and hands it back to its pool when it is removed. Start saves the skeleton's starting color
 * and animation name, which every later Reset restores. SelfDestroy starts the fade, whose
 * per-step alpha is written by OnDisappearUpdate, then passes the object to the container and item
 * managers to be reset after a delay.
 */
using UnityEngine;
using Spine.Unity;

public class BombController : MonoBehaviour
{
    public Color OriginColor;
    public SkeletonAnimation Animation;
    public string AnimationName;

    void Start()
    {
        Logger.Log("Bomb start");
        if (Animation != null)
        {
            OriginColor = Animation.Skeleton.GetColor();
            AnimationName = Animation.AnimationName;
        }

        Reset(transform.position);
    }

	public void Return()
    {
        iTween.Stop(gameObject);
        OnDisappearUpdate(0);

        if (Animation != null)
        {
            Animation.enabled = false;
        }
    }

    /// <summary>
    /// The argument must be a boxed Vector3, or the cast throws; restoring OriginColor undoes the
    /// alpha left by a fade, and clearing the tracks before queueing the saved animation once (no
    /// loop) replays it from the start.
    /// </summary>
    public void Reset(object obj)
    {
        Vector3 pos = (Vector3)obj;
        this.transform.position = pos;

        if (Animation != null)
        {
            Animation.Skeleton.SetColor(OriginColor);
            Animation.enabled = true;
            Animation.Skeleton.SetToSetupPose();
            Animation.AnimationState.ClearTracks();
            Animation.AnimationState.AddAnimation(0, AnimationName, false, 0);
        }

        if (Code.Control.RangeEventController.Instance != null)
        {
            if (!Code.Control.RangeEventController.Instance.SendSoundEvent("BombSound", this.transform.position))
            {
                Logger.Log("Bomb sound fail2");
            }

            Code.Control.RangeEventController.Instance.SendShakeEvent(1, this.transform.position);
        }
        else
        {
            Logger.Log("Bomb sound fail1");
        }
    }

    public static bool SelfDestroy(uint prefabId, GameObject obj)
    {
        float destroyTime = 0;
        // 编辑器炸弹不销毁
        if (prefabId != 1001)
        {
            if (Code.Control.RangeEventController.Instance.DistanceCheck(obj.transform.position))
            {
                // iTween calls "onupdate" by method name on obj, so renaming OnDisappearUpdate
                // stops the fade.
                iTween.ValueTo(obj,
                                              iTween.Hash("from", 1f,
                                                          "to", 0f,
                                                          "onupdate", "OnDisappearUpdate",
                                                          "time", 1.5f
                                                  )
                                     );
                destroyTime = 1.5f;
            }
        }
        var container = (BombObjectContainer)ObjectContainerManager.Instance.ResetContainer(prefabId, obj);
        ItemObjectManager.Instance.ResetItemObject(prefabId, container, destroyTime + 0.3f);
        return true;
    }

    void OnDisappearUpdate(float v)
    {
        if (Animation != null)
        {
            Animation.Skeleton.A = v;
        }
    }
}
