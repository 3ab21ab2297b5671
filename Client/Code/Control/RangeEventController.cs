/*
 * Plays sounds, particle effects and camera shakes only when their source is near, and once a
 * second switches registered RangeObject instances on or off by the same kind of test. The hero is
 * set through RegisterHero, and other objects come and go through RegisterRangeObject and
 * UnregisterRangeObject. The periodic pass does nothing until a hero is registered. The
 * one-argument DistanceCheck used by every Send method measures from the main camera in the XY
 * plane against Range. The overload taking a range measures from the hero instead. A static
 * Instance exposes the first instance to wake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Control
{
    public class RangeEventController : MonoBehaviour
    {
        private GameObject _hero;
        private HeroNetController _heroController;
        /// <summary>
        /// Radius in world units for the camera-based DistanceCheck; a source exactly at this
        /// distance still counts as in range.
        /// </summary>
        public float Range = 40;
        public static RangeEventController Instance { get; private set; }
        private List<RangeObject> _otherPlayerList = new List<RangeObject>();
        void Awake()
        {
            // Only the first instance to wake becomes Instance, but every instance still schedules
            // its own range pass below.
            if (Instance == null)
                Instance = this;
            // Runs CheckOtherPlayerRange by name, first after one second and then every second;
            // OnDestroy cancels it with the same string.
            InvokeRepeating("CheckOtherPlayerRange", 1f, 1f);
        }

        void OnDestroy()
        {
            CancelInvoke("CheckOtherPlayerRange");   
        }

        void CheckOtherPlayerRange()
        {
            if (_hero != null)
            {
                var playerCount = _otherPlayerList.Count;
                for (var i = 0; i < playerCount; ++i)
                {
                    var inRange = false;
                    // Null entries are skipped. The distance test uses the parent's position, so
                    // each RangeObject must sit under a parent transform.
                    if (_otherPlayerList[i] == null)
                        continue;

                    if (DistanceCheck(_otherPlayerList[i].transform.parent.position))
                    {
                        inRange = true;
                    }
                    _otherPlayerList[i].Active = inRange;
                }
            }
        }

        /// <summary>
        /// Marks obj active only if its parent game object is in the hero controller's CheckerList.
        /// RegisterHero must have run first, because _heroController is set only there.
        /// </summary>
        public void CheckSelfActive(RangeObject obj)
        {
            Logger.Log("Before Self Check Active is " + obj.Active);
            if (_heroController.CheckerList.Contains(obj.transform.parent.gameObject))
            {
                obj.Active = true;
            }
            else
            {
                obj.Active = false;
            }
            Logger.Log("After Self Check Active is " + obj.Active);
        }
        
        public void RegisterHero(GameObject heroObject)
        {
            _hero = heroObject;
            _heroController = _hero.GetComponent<HeroNetController>();
        }
        
        public void RegisterRangeObject(RangeObject obj)
        {
            _otherPlayerList.Add(obj);
        }

        public void UnregisterRangeObject(RangeObject obj)
        {
            _otherPlayerList.Remove(obj);
        }

        /// <summary>
        /// Returns whether the sound was played, so callers such as a missile can log when the
        /// source was out of range.
        /// </summary>
        public bool SendSoundEvent(string clipName, Vector3 soundPos)
        {
            var inRange = false;
            if (DistanceCheck(soundPos))
            {

                SoundManager.Instance.PlayEffect(clipName);
                inRange = true;
            }
            return inRange;
        }

        public void SendLocalEffectEvent(string effectName, GameObject parent, string animationName, Vector3 effectPos, bool canRotate = true)
        {
            if (DistanceCheck(effectPos))
            {
                SpecialEffectManager.Instance.PlayEffectOn(effectName, parent, animationName, 2f, canRotate);
            }
        }
        
        public void SendGlobalEffectEvent(string effectName, Vector2 globalPos, string animationName, Vector3 effectPos)
        {
            if (DistanceCheck(effectPos))
            {
                SpecialEffectManager.Instance.PlayEffect(effectName, globalPos, animationName);
            }
        }

        public void SendShakeEvent(int index, Vector3 sourcePos)
        {
            if (DistanceCheck(sourcePos))
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakeUsingPreset(index);
            }
        }

        /// <summary>
        /// Measures full 3D distance from the registered hero rather than from the camera, and
        /// returns false while no hero is registered.
        /// </summary>
        public bool DistanceCheck(Vector3 sourcePos, float range)
        {
            if (_hero == null)
                return false;
            var heroPos = _hero.transform.position;
            if (Vector3.Distance(heroPos, sourcePos) <= range)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Vector2.Distance drops z. A camera at (0,0,-10) and a source at (30,20,0) are therefore
        /// about 36.06 apart, which is within the default Range of 40.
        /// </summary>
        public bool DistanceCheck(Vector3 sourcePos, GameObject target = null)
        {
            var camPos = Camera.main.transform.position;
            if (Vector2.Distance(camPos, sourcePos) <= Range)
            {
                return true;
            }
            return false;
        }
    }
}
