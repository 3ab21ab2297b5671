using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets scripts of spawned objects find the scene's UI by key; it sits on the object named
/// "UIBinder".
/// </summary>
public class UIBinder : MonoBehaviour
{
    public List<KeyToUIObject> BindedUIs = new List<KeyToUIObject>();

    /// <summary>
    /// Null when no entry has the key.
    /// </summary>
    public Object GetBindedUI(string key)
    {
        foreach (var binded in BindedUIs)
        {
            if (binded.Key == key)
            {
                return binded.Object;
            }
        }
        return null;
    }
}
