/*
 * Drives the main menu scene. Start makes sure PlayerPrefs holds an UnlockLevel of at least 1,
 * caches it, shows or hides each level's lock overlay and shows the menu panel. The start button
 * swaps to the level panel after a delay. Each level button stores its number under "level" and
 * loads the Cargo_Truck scene; for levels above 1 this happens only when the cached UnlockLevel
 * reaches that level. Escape opens and closes a quit dialog, and the shared quit flag tracks
 * whether it is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
	public GameObject MainMenuPanel;
	public GameObject LevelPanel;
	public GameObject QuitDb;
    public GameObject MainMenuButton;
    public GameObject RateButton;
    float loadTimer, loadTimerInt;
    /// <summary>
    /// Tracks whether the quit dialog is open. Update flips it on Escape and No clears it, which
    /// keeps the next Escape press in step with what is on screen.
    /// </summary>
    bool quit;
    /// <summary>
    /// The highest playable level. It is read once in Start, so the level buttons compare against
    /// the value from when the scene loaded.
    /// </summary>
    int UnlockedLevel;

    /// <summary>
    /// Lock overlays indexed by level minus one. CheckLock touches indices 1 to 9, so the array
    /// needs at least ten elements; index 0 is never changed because level 1 is always open.
    /// </summary>
    public GameObject[] LockedArr;
    bool isLoading = true;

    public bool Adds = true;

    void Start()
	{
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();

        // GetInt returns 0 for a missing key, so a first launch stores UnlockLevel 1. A stored 0
        // is treated the same way.
        if (PlayerPrefs.GetInt("UnlockLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockLevel", 1);
            PlayerPrefs.Save();
            print(PlayerPrefs.GetInt("UnlockLevel"));
        }
        UnlockedLevel = PlayerPrefs.GetInt("UnlockLevel");
        // Must run after UnlockedLevel is read, since it decides every overlay from it.
        CheckLock();
        print(UnlockedLevel);
        // The gameplay scene can leave timeScale near zero when it loads this menu. Invoke delays
        // use scaled time, so without this reset the 1.5 s delay in startbutton would take far
        // longer.
        Time.timeScale = 1;
		MainMenuPanel.SetActive (true);
        MainMenuButton.SetActive(true);
        LevelPanel.SetActive(false);
		// Goes through Invoke rather than a direct call, so MainMenuShow runs after Start returns.
		Invoke ("MainMenuShow", 0);
	}

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The first Escape opens the dialog and its ads, and the second closes them again.
            quit = !quit;

            if (quit)
            {
                
                QuitDb.SetActive(true);
                AdsManager.Instance.ShowUnityHeyzappApplovin();
                AdsManager.Instance.nativeaddLarge();
            }
            else
            {
                QuitDb.SetActive(false);
                MainMenuButton.SetActive(true);
                AdsManager.Instance.Nativealargedestroy();
            }
        }
    }


    void MainMenuShow()
	{
        isLoading = false;
        MainMenuButton.SetActive(true);
	}

	public void backMainMenu(){
        isLoading = false;
        MainMenuPanel.SetActive (true);
		LevelPanel.SetActive (false);
	}
    public void backEnvSelection()
    {
        isLoading = false;
        MainMenuPanel.SetActive(true);
        LevelPanel.SetActive(false);

    }
   
    public void startbutton()
	{
        // Waits 1.5 s of scaled time before menu_delay swaps the panels.
        Invoke("menu_delay", 1.5f);

	}
    public void menu_delay()
    {
        MainMenuPanel.SetActive(false);
        LevelPanel.SetActive(true);
        AdsManager.Instance.ShowHeyzappadd();
        AdsManager.Instance.Nativealargedestroy();

    }
    /// <summary>
    /// Clearing quit here means the next Escape opens the dialog again instead of trying to close a
    /// dialog that is already hidden.
    /// </summary>
    public void No(){
		QuitDb.SetActive (false);
        quit = false;
        AdsManager.Instance.Nativealargedestroy();
    }
    public void Yesbutton(){
		// Writes any pending PlayerPrefs changes before the application exits.
		PlayerPrefs.Save ();
		Application.Quit ();
	}
	public void More(){
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en");
    }
	public void Share(){
		SocialNetworks.ShareURL (" Eid Animal Transport Truck 3D:New Free 2017", "https://play.google.com/store/apps/details?id=com.example.eid.animal.transport.truck");
	}
	public void rate(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.eid.animal.transport.truck");
	}
	/// <summary>
	/// Tears down the large native ad before leaving the scene. Every level button ends here with
	/// "level" already saved.
	/// </summary>
	void loadlevel()
	{
        AdsManager.Instance.Nativealargedestroy();
		Application.LoadLevel ("Cargo_Truck");
	}

	/// <summary>
	/// Has no unlock check, so level 1 can always be played.
	/// </summary>
	public void level1(){
		PlayerPrefs.SetInt ("level", 1);
        PlayerPrefs.Save ();

        loadlevel ();
	}
	/// <summary>
	/// Level buttons 2 to 10 follow this pattern: level n loads only if UnlockedLevel &gt;= n, and
	/// otherwise the press does nothing. For example, with UnlockedLevel 3, level3 loads and level4
	/// is ignored.
	/// </summary>
	public void level2(){
		if (UnlockedLevel >= 2) {
			PlayerPrefs.SetInt ("level", 2);
			PlayerPrefs.Save ();

			loadlevel ();
		}
	}
	public void level3(){
		if (UnlockedLevel >= 3) {
			PlayerPrefs.SetInt ("level", 3);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level4(){
		if (UnlockedLevel >= 4) {
			PlayerPrefs.SetInt ("level", 4);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level5(){
		if (UnlockedLevel >= 5) {
			PlayerPrefs.SetInt ("level", 5);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level6(){
		if (UnlockedLevel >= 6) {
			PlayerPrefs.SetInt ("level", 6);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level7(){
		if (UnlockedLevel >= 7) {
			PlayerPrefs.SetInt ("level", 7);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level8(){
		if (UnlockedLevel >= 8) {
			PlayerPrefs.SetInt ("level", 8);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
	public void level9(){
		if (UnlockedLevel >= 9) {
			PlayerPrefs.SetInt ("level", 9);
			PlayerPrefs.Save ();

			loadlevel ();
		}
	}
	public void level10(){
		if (UnlockedLevel >= 10) {
			PlayerPrefs.SetInt ("level", 10);
			PlayerPrefs.Save ();
			loadlevel ();
		}
	}
    /// <summary>
    /// Overlay k belongs to level k+1 and is shown while UnlockedLevel &lt; k+1. With UnlockedLevel
    /// 4, overlays 1 to 3 are hidden and 4 to 9 are shown. UnlockLevel 11, which is saved after
    /// level 10, hides them all.
    /// </summary>
    private void CheckLock()
    {
        if (UnlockedLevel < 2)
        {
            LockedArr[1].SetActive(true);
        }
        else
        {
            LockedArr[1].SetActive(false);
        }
        if (UnlockedLevel < 3)
        {
            LockedArr[2].SetActive(true);
        }
        else
        {
            LockedArr[2].SetActive(false);
        }
        if (UnlockedLevel < 4)
        {
            LockedArr[3].SetActive(true);
        }
        else
        {
            LockedArr[3].SetActive(false);
        }
        if (UnlockedLevel < 5)
        {
            LockedArr[4].SetActive(true);
        }
        else
        {
            LockedArr[4].SetActive(false);
        }
        if (UnlockedLevel < 6)
        {
            LockedArr[5].SetActive(true);
        }
        else
        {
            LockedArr[5].SetActive(false);
        }
        if (UnlockedLevel < 7)
        {
            LockedArr[6].SetActive(true);
        }
        else
        {
            LockedArr[6].SetActive(false);
        }
        if (UnlockedLevel < 8)
        {
            LockedArr[7].SetActive(true);
        }
        else
        {
            LockedArr[7].SetActive(false);
        }
        if (UnlockedLevel < 9)
        {
            LockedArr[8].SetActive(true);
        }
        else
        {
            LockedArr[8].SetActive(false);
        }
        if (UnlockedLevel < 10)
        {
            LockedArr[9].SetActive(true);
        }
        else
        {
            LockedArr[9].SetActive(false);
        }
       
    }

}
