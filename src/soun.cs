using UnityEngine;

public class soun : MonoBehaviour {

	public GameObject dum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	 /// <summary>
	 /// Only activates dum; repeat calls change nothing once it is active.
	 /// </summary>
	 public void snd(){
	
		dum.SetActive (true);
	
	}
	
}
