using Logos.Expand;
using UnityEngine;

public class InfoSerializer : MonoBehaviour
{  
}
