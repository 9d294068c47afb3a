using UnityEngine;

public class isaddss : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Clears the flag on every scene start so that an earlier session's value cannot carry
		// over.
		PlayerPrefs.SetInt ("ISAdd", 0);
		PlayerPrefs.Save ();
	}
	
	// Update is called once per frame
	void Update () {
		 
			if(PlayerPrefs.GetInt ("ISAdd")==1){
		 		
			print ("ADS CALL"); 
			PlayerPrefs.Save ();
		}
	}
}
