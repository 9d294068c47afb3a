using UnityEngine;

public class scrollbar : MonoBehaviour {

	// Use this for initialization
	public UnityEngine.UI.Scrollbar bar;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
