/*
 * Unless IsDebug is set, Start destroys every child and then this object.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour
{

    public bool IsDebug;

    private void Start()
    {
        if (!IsDebug)
        {
            int childCount = transform.childCount;

            // Children are destroyed from the last index down.
            while (childCount > 0)
            {
                childCount--;
                Transform child = transform.GetChild(childCount);
                Destroy(child.gameObject);
            }

            Destroy(gameObject);
        }
    }
}
