/*
 * Pooled wrapper around one particle effect object: Return stops the particle system, hides the
 * object and detaches it to the scene root, and Reset shows it again.
 */
using UnityEngine;

public class ParticleEffectObject : EffectObject,IResetable
{
    public string EffectName;
    public ParticleSystem Particle;

    public void Init(GameObject obj, float time)
    {
    }

    public void Return()
    {
       Particle.Stop();
       Effect.SetActive(false);
       Effect.transform.SetParent(null);
       
    } 
    
    public void Reset(object obj)
    {
        Effect.SetActive(true);
    }
    
    public GameObject GetGameObject()
    {
        return Effect;
    }
}
