/// <summary>
/// Pairs a string key with a Unity object in a serializable struct.
/// </summary>
[System.Serializable]
public struct KeyToUIObject
{
    public string Key;
    public UnityEngine.Object Object;
}
