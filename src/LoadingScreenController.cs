/*
 * On each enable, parents this object to a camera found in the scene, 50 units up in the camera's
 * local space, at unit local scale.
 */
using UnityEngine;

public class LoadingScreenController : MonoBehaviour
{
    void OnEnable()
    {
        this.transform.parent = Object.FindObjectOfType<Camera>().transform;
        this.transform.localPosition = Vector3.zero + Vector3.up * 50;
        this.transform.localScale = Vector3.one;
    }
}
