/*
 * Coordinates a group of HiddenObject pieces taken from this object's direct children. It hides
 * other heroes inside the pieces and reveals the group to the local player. The local player is
 * tracked by a count of the pieces it overlaps, and other heroes by a per-hero piece count. While
 * the local player is inside any piece, the pieces turn half transparent and listed heroes are
 * shown. When it leaves the last piece, the pieces become opaque and those heroes are hidden
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HiddenGroup : MonoBehaviour
{
    private bool _isLocalPlayerHidden;
    private int _needHideCount;

    /// <summary>
    /// Going from 0 to a positive count makes the pieces translucent, and returning to 0 makes them
    /// opaque. The stored value is clamped to 0..HiddenList.Count, so with two pieces it stays
    /// within 0 to 2, and a decrement from 0 leaves 0.
    /// </summary>
    public int NeedHideCount
    {
        get { return _needHideCount; }
        set
        {
            if (_needHideCount != value)
            {
                if (_needHideCount == 0 && value > 0)
                {
                    Show(true);
                }
                if (_needHideCount > 0 && value == 0)
                {
                    Show(false);
                }
                _needHideCount = Mathf.Clamp(value, 0, HiddenList.Count);
            }
        }
    }

    public HashSet<HeroNetController> HiddenHeroList = new HashSet<HeroNetController>();
    private Dictionary<HeroNetController, int> _heroPieceCount = new Dictionary<HeroNetController, int>();
    public List<HiddenObject> HiddenList = new List<HiddenObject>();

    void Awake()
    {
        // Every direct child must carry a HiddenObject, since the events are subscribed without a
        // null check.
        for (var i = 0; i < transform.childCount; i++)
        {
            var hidden = transform.GetChild(i).GetComponent<HiddenObject>();
            HiddenList.Add(hidden);
            hidden.OnHiddenBegin += OnHiddenBegin;
            hidden.OnHiddenEnd += OnHiddenEnd;
        }
        _needHideCount = 0;
    }

    void OnDestroy()
    {
        foreach (var hidden in HiddenList)
        {
            hidden.OnHiddenBegin -= OnHiddenBegin;
            hidden.OnHiddenEnd -= OnHiddenEnd;
        }
        HiddenList.Clear();
        HiddenHeroList.Clear();
        _heroPieceCount.Clear();
    }

    void Update()
    {
    }

    private void OnHiddenBegin(HeroNetController controller)
    {
        if (controller.IsPlayer)
        {
            NeedHideCount++;
            _isLocalPlayerHidden = true;
            ShowHiddenPlayer(true);
        }
        else
        {
            // Counting pieces per hero keeps a hero that spans two adjacent pieces listed until it
            // leaves the last one.
            HiddenHeroList.Add(controller);
            int pieces;
            _heroPieceCount.TryGetValue(controller, out pieces);
            _heroPieceCount[controller] = pieces + 1;
        }

        // While the local player is inside, newly entering heroes stay visible; a player entry
        // always sets the flag first, so it never reaches this assignment.
        if (!_isLocalPlayerHidden)
        {
            controller.IsHide = true;
        }
    }

    private void OnHiddenEnd(HeroNetController controller)
    {
        if (controller.IsPlayer)
        {
            NeedHideCount--;
            if (NeedHideCount <= 0)
            {
                _isLocalPlayerHidden = false;
                ShowHiddenPlayer(false);
            }
        }
        else
        {
            int pieces;
            _heroPieceCount.TryGetValue(controller, out pieces);
            // The hero is still inside another piece of the group, so it stays listed and hidden.
            if (pieces > 1)
            {
                _heroPieceCount[controller] = pieces - 1;
                return;
            }
            _heroPieceCount.Remove(controller);
            HiddenHeroList.Remove(controller);
        }

        // Reached for the local player as well; heroes flagged Invisible keep IsHide.
        if (!controller.HeroObject.Invisible)
        {
            controller.IsHide = false;
        }
    }

    private void ShowHiddenPlayer(bool needShow)
    {
        for (int count = HiddenHeroList.Count, i = 0; i < count; i++)
        {
            // Heroes without PlayerALive are removed from the set, and count and i are adjusted so
            // the loop stays inside the smaller set.
            var hero = HiddenHeroList.ElementAt(i);
            if (needShow)
                if (hero.HeroObject.Invisible)
                {
                    continue;
                }
            if (hero.HasState(PlayerState.PlayerALive))
            {
                hero.IsHide = !needShow;
            }
            else
            {
                HiddenHeroList.Remove(hero);
                count = HiddenHeroList.Count;
                i--;
            }
        }
    }

    private void Show(bool needShow)
    {
        foreach (var hidden in HiddenList)
        {
            hidden.Show(needShow);
        }
    }
}
