// Stand-in for NGUI (Tasharen Entertainment): only looked up and disabled by the drag components.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
