/*
 * Keeps the sound setting persistent through PlayerPrefs "sound" (1 means on, 0 means off). Awake
 * applies the stored value to AudioListener.pause and the on/off icons, and Sound flips the value
 * and stores it again.
 */
using UnityEngine;

public class MainMenuCanvasScript : MonoBehaviour
{

    public GameObject soundOn;
    public GameObject soundOff;

    // Use this for initialization
    void Awake()
    {
        // A missing key counts as on, so a first launch writes 1. Any stored value other than 1 is
        // treated as off and rewritten as 0.
        if (PlayerPrefs.GetInt("sound") == 1 || !PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            AudioListener.pause = false;
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            AudioListener.pause = true;
            PlayerPrefs.Save();
        }

    }

    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

    //sound
    public void Sound()
    {
        // Decides from the stored value, not from which icon is showing.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = true;
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
        }
        else
        {
            AudioListener.pause = false;
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
        }
    }
}
