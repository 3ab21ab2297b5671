/*
 * Flips the missile's Spine skeleton vertically at start. On destruction it plays an explosion
 * particle effect, a bomb sound and camera shake preset 1, each only when the range controller
 * finds the missile near the camera. A missing controller or an out-of-range sound is logged.
 */
using UnityEngine;
using Code.Control;
using SpSkeleton = Spine.Unity.SkeletonAnimation;

public class MissileController : MonoBehaviour
{
    public string DestoryEffectName = "MissileExplosion2";
    public SpSkeleton Amination; 
    
    void Start()
    {
        if (Amination != null)
        {
    
            Amination.Skeleton.FlipY = true;
        }
    }

    void OnDestroy()
    {
        var inRange = RangeEventController.Instance != null && RangeEventController.Instance.DistanceCheck(transform.position);
        // An empty DestoryEffectName skips only the particle effect; the sound and shake still
        // run.
        if (inRange && !string.IsNullOrEmpty(DestoryEffectName))
        {
            SpecialEffectManager.Instance.PlayParticalEffect(DestoryEffectName, transform.position, 2f);
        }
        if (RangeEventController.Instance != null)
        {
            if (!RangeEventController.Instance.SendSoundEvent("BombSound", transform.position))
                Logger.Log("Bomb sound fail2");

            RangeEventController.Instance.SendShakeEvent(1, transform.position);
        }
        else
        {
            Logger.Log("Bomb sound fail1");
        }
    }
}
