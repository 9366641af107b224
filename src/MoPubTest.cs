using UnityEngine;
using EscapeEngine;

/// <summary>
/// Declares no behaviour; its Start method is empty.
/// </summary>
public class MoPubTest : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}

}
