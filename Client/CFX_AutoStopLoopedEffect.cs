/*
 * Counts down effectDuration seconds from each enable. It then stops the attached particle system
 * and its children, and disables a sibling CFX_Demo_Translate if one exists, so a looping effect
 * ends by itself.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{

    private float _timeLeft;
    public float effectDuration = 2.5f;

    void OnEnable()
    {
        this._timeLeft = this.effectDuration;
    }

    void Update()
    {
        // A zero or negative duration never triggers the stop.
        if (this._timeLeft > 0)
        {
            this._timeLeft -= Time.deltaTime;
            if (this._timeLeft <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translation = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translation != null)
                {
                    translation.enabled = false;
                }
            }
        }
    }
}
