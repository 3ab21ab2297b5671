// Stand-in for the Cartoon FX asset's demo mover (CFX_Demo_Translate): a component the effects
// may carry and switch off; it moves nothing here.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
