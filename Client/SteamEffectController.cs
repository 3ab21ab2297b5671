/*
 * Adjusts a steam particle effect from buff events, counting active buffs per BuffType. Only the
 * first add of a type changes the effect, and only removing its last one reverts it. Fever or
 * Skill sources tint the start colour; a Shield type or a Skill source sets the emission rate to
 * 10. Reverting restores white and a rate of 0. OnDead and OnBorn stop and restart the particles.
 */
using UnityEngine;
using System.Collections.Generic;

public class SteamEffectController : MonoBehaviour
{
    public ParticleSystem SteamParticle;
    public Color SpeedDownColor = new Color(1f, 0.93333334f, 0.7058824f);
    /// <summary>
    /// Number of active buffs for each type; an entry exists only while its count is above zero.
    /// </summary>
    private Dictionary<BuffType, int> buffTypeCounterList = new Dictionary<BuffType, int>();

    void Awake()
    {
        if (SteamParticle == null)
        {
            SteamParticle = GetComponent<ParticleSystem>();
        }
    }
    public void OnAddBuff(BaseBuffObject obj)
    {
        if (buffTypeCounterList.ContainsKey(obj.BuffType))
        {
            // Repeated buffs of a type already active only raise the count and leave the effect as
            // it is.
            buffTypeCounterList[obj.BuffType]++;
        }
        else
        {
            if (obj.SourceId == (int)BuffSource.Fever || obj.SourceId == (int)BuffSource.Skill)
            {
                SteamParticle.startColor = SpeedDownColor;
            }
            if (obj.BuffType == BuffType.Shield || obj.SourceId == (int)BuffSource.Skill)
            {
                // The rate is a MinMaxCurve value, so it is edited as a copy and assigned back for
                // the change to take effect.
                var emission = SteamParticle.emission;
                var burst = emission.rate;
                burst.constantMin = 10;
                burst.constantMax = 10;
                emission.rate = burst;
            }
            buffTypeCounterList.Add(obj.BuffType, 1);
        }
    }

    public void OnRemoveBuff(BaseBuffObject obj)
    {
        if (buffTypeCounterList.ContainsKey(obj.BuffType))
        {
            buffTypeCounterList[obj.BuffType]--;
            // For example, two Shield adds then one remove leave a count of 1 and no change, and
            // the second remove reaches 0, reverts the effect and drops the entry.
            if (buffTypeCounterList[obj.BuffType] <= 0)
            {
                if (obj.SourceId == (int)BuffSource.Fever || obj.SourceId == (int)BuffSource.Skill)
                {
                    SteamParticle.startColor = Color.white;
                }
                if (obj.BuffType == BuffType.Shield || obj.SourceId == (int)BuffSource.Skill)
                {
                    var emission = SteamParticle.emission;
                    var burst = emission.rate;
                    burst.constantMin = 0;
                    burst.constantMax = 0;
                    emission.rate = burst;
                }
                buffTypeCounterList.Remove(obj.BuffType);
            }
        }
        else
        {
            // A removal with no matching add only logs a warning.
            Logger.LogWarning("Remove Unknown buff: " + obj.BuffType);
        }
    }

    public void OnFasterSkill(bool isEnd)
    {

    }

    public void OnDead()
    {
        SteamParticle.Stop();
    }

    public void OnBorn()
    {
        SteamParticle.Play();
    }
}
