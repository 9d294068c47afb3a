using UnityEngine;

public class SOund2 : MonoBehaviour {

    public AudioSource source;

    void Awake()
    {
     
    }


    // Use this for initialization
    void Start () {
        // The source is fetched in Start, so a call made before Start uses the value set in the
        // inspector.
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void soundon()
    {
            source.Play();
    }
    public void soundoff()
    {
            source.Stop();

    }
}
