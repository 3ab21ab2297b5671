/*
 * Holds an effect GameObject with a timer; setting IsUsed toggles the object's active state only
 * when the flag actually changes.
 */
using UnityEngine;

public class EffectObject
{
    public bool _isUsed;

    public bool IsUsed
    {
        get { return _isUsed; }
        set
        {
            if (_isUsed == value)
            {
                return;
            }

            _isUsed = value;
            Effect.SetActive(value);
        }
    }

    public GameObject Effect;

    public float Timer;
}
