/*
 * Defines a pair of game objects and the options for defining collision groups.
 */
using UnityEngine;

public struct CollidePair
{
    public GameObject object1;
    public GameObject object2;
}

public enum CollisionGroupDef
{
    None = 0,
    PresetFile = 1,
    Manually = 2
}
