// Stands in for NGUI (replacement): UICamera. fallThrough receives the taps that no widget catches; eventReceiverMask
// is the layers whose widgets get events.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;
	public LayerMask eventReceiverMask = -1;
}
