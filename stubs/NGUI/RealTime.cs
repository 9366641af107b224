// Stand-in for NGUI (Tasharen Entertainment): the engine's frame time (no time scale here).
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}
