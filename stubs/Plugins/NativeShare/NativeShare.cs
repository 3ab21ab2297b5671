// Stand-in for the native share sheet (NativeShare): shares nothing, logs the request.
using System.Collections;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    private static NativeShare _instance;

    /// <summary>The share object of the scene, or a new one kept across scenes.</summary>
    public static NativeShare Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("NativeShare").AddComponent<NativeShare>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public IEnumerator ShareScreenshotWithImage(string subject, string text, string url)
    {
        Debug.Log(string.Format("Share requested: subject={0}, text={1}, url={2}", subject, text, url));
        yield break;
    }
}
