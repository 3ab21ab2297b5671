/*
 * Keeps the battle camera's trigger volume in step with the heroes inside it: when a hero's circle
 * collider child enters, that hero's RangeChecker is switched on and its object is added to
 * Controller.CheckerList, and both are undone on exit. It also registers as the static Instance
 * and subscribes to the audio manager's listener event.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleCameraController : MonoBehaviour
{
    public static BattleCameraController Instance;

    public HeroNetController Controller;

    public BoxCollider2D Collider;

    public AudioListener BattleAudioListener;

    void Start()
    {
        // Only the first camera claims Instance, but OnDestroy clears it for any camera that is
        // destroyed.
        if (Instance == null)
        {
            Instance = this;
        }


        MyAudioManager.Instance.BattleAudioListenerChanged += OnListenerStart;


    }

    void OnListenerStart()
    {
    }

    public void OnListenerStop()
    {
        // Unsubscribing only while the listener is enabled stops a second call, such as the one
        // from OnDestroy, from repeating the work.
        if (BattleAudioListener.enabled)
        {
            BattleAudioListener.enabled = false;
            MyAudioManager.Instance.BattleAudioListenerChanged -= OnListenerStart;
        }
    }

    private void OnDestroy()
    {
        OnListenerStop();
        Instance = null;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider is CircleCollider2D)
        {
            // Heroes are recognized through the parent of the entering circle collider, which must
            // be tagged "Hero" and carry a HeroNetController.
            var hero = collider.transform.parent;
            Logger.Log("trigger enter1", null);
            if (hero != null && hero.CompareTag("Hero"))
            {
                Logger.Log("trigger enter2", null);
                var heroController = hero.GetComponent<HeroNetController>();
                heroController.RangeChecker.Active = true;
                Controller.CheckerList.Add(heroController.gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider is CircleCollider2D)
        {
            var hero = collider.transform.parent;
            // Mirrors the enter path, so the list stays equal to the heroes whose circle colliders
            // are currently inside.
            if (hero != null && hero.CompareTag("Hero"))
            {
                Logger.Log("trigger exit2", null);
                var heroController = hero.GetComponent<HeroNetController>();
                heroController.RangeChecker.Active = false;
                Controller.CheckerList.Remove(heroController.gameObject);
            }
        }


    }



}
