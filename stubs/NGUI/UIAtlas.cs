// Stand-in for NGUI (Tasharen Entertainment): an atlas asset; only named as a field type.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
