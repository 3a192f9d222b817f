// Stands in for NGUI (replacement): UILocalize. State only: the key of its label.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;
}
