/*
 * After a Player-tagged collider enters this trigger, wait runs 0.1 seconds later to show the win
 * dialog, pause audio and add 300 to the saved counter.
 */
using UnityEngine;

public class truck_collision : MonoBehaviour {

	public GameObject WinDialogbox;
	void Start() {
	
	}

	
	void Update () {
	
	}
	void OnTriggerEnter(Collider col)
	{
		print (col.gameObject.name);
		if (col.gameObject.tag.Equals ("Player")) {
			Invoke ("wait", 0.1f);
		}
	}
	
	void wait ()
	{
		WinDialogbox.SetActive(true);
		AudioListener.pause = true;
		// An unset counter reads as 0, so the first win saves 300.
		PlayerPrefs.SetInt ("counter", PlayerPrefs.GetInt ("counter") + 300);
		PlayerPrefs.Save ();
		print ("Counter" + PlayerPrefs.GetInt ("counter"));
	}
}
