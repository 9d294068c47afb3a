using UnityEngine;

public class collide : MonoBehaviour {

	// Use this for initialization
	public GameObject GameLose;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Levellose()
	{
		GameLose.SetActive(true);
		// Near-zero rather than zero, so scaled-time code keeps crawling forward instead of
		// freezing outright.
		Time.timeScale = 0.001f;
	
	}
	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.tag == "T1") {
			Invoke ("Levellose", 0.1f);
		}
	}
}
