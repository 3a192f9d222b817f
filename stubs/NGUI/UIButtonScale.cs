// Stands in for NGUI (replacement): UIButtonScale. The game only looks it up; it holds no state here.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
