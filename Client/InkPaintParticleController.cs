/*
 * At start, sets the lifetime of three particle systems to 95% of LifeTime; a LifeTime of 2 gives
 * 1.9 seconds.
 */
using UnityEngine;

public class InkPaintParticleController : MonoBehaviour 
{
    public ParticleSystem ParticleBig1;
    public ParticleSystem ParticleBig2;
    public ParticleSystem ParticleSmall;
    public float LifeTime;

    void Start()
    {
        var time = LifeTime * 0.95F;
        ParticleBig1.startLifetime = time;
        ParticleBig2.startLifetime = time;
        ParticleSmall.startLifetime = time;
    }

}
