using UnityEngine;

/// <summary>
/// An empty component with no behaviour.
/// </summary>
public class hidead : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
}
