/*
 * One hiding piece: a sprite whose 2D trigger reports heroes entering and leaving it, and whose
 * alpha can be switched between half and full.
 */
using System;
using UnityEngine;

public class HiddenObject : MonoBehaviour
{
    public SpriteRenderer Renderer;

    public event Action<HeroNetController> OnHiddenBegin;
    public event Action<HeroNetController> OnHiddenEnd;

    void Awake()
    {
        // Falls back to this object's own SpriteRenderer when none is assigned.
        if (Renderer == null)
        {
            Renderer = GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Only circle colliders count, and the hero is the collider's parent tagged Hero; the
    /// controller is fetched only when the event has a listener.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider is CircleCollider2D)
        {
            var heroPart = collider.transform.parent;
            if (heroPart != null && heroPart.CompareTag("Hero"))
            {
                if (OnHiddenBegin != null)
                {
                    var controller = heroPart.GetComponent<HeroNetController>();
                    if (controller != null)
                    {
                        OnHiddenBegin(controller);
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider is CircleCollider2D)
        {
            var heroPart = collider.transform.parent;
            if (heroPart != null && heroPart.CompareTag("Hero"))
            {
                if (OnHiddenEnd != null)
                {
                    var controller = heroPart.GetComponent<HeroNetController>();
                    if (controller != null)
                    {
                        OnHiddenEnd(controller);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shown sets alpha to 0.5; anything else restores alpha to 1, keeping the sprite's other
    /// colour channels.
    /// </summary>
    public void Show(bool needShow)
    {
        var color = Renderer.color;
        if (needShow)
        {
            color.a = .5f;
        }
        else
        {
            color.a = 1;
        }
        Renderer.color = color;
    }
}
