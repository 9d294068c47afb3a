/*
 * Runs one gameplay level. Start reads PlayerPrefs "level", treating a missing value as 1, and
 * picks a branch that sets the time limit, the target count, the truck pose, the active level
 * object, the environment, the skybox, the weather particles and the animal. Each frame, Update
 * counts TotalTime down and draws the clock and the "Chances" count from the static coinAchive,
 * which Wood_Collosion raises. It ends play on a timeout or a reached target by cutting
 * Time.timeScale and pausing audio. onPause and onResume flip a shared pause flag. The button
 * handlers reload scenes; nextbutton first saves progress through UnlockNextlevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_gui : MonoBehaviour {
    public GameObject Snow_Particle;
    /// <summary>
    /// Static, and set per level in Start. A static value outlives scene loads, so if no branch in
    /// Start matches, the value left from the previous load stays.
    /// </summary>
    public static int targetcoin =10;

    public static bool GoLevelpanel;

    /// <summary>
    /// In seconds. The inspector value applies only when no branch in Start overwrites it.
    /// </summary>
    [SerializeField]
    float TotalTime = 600;

	/// <summary>
	/// Indexed by level minus one, so level 3 gives "Level 3". A stored level below 0 or above 20
	/// would fall outside the array at the Level_No assignment.
	/// </summary>
	string[] levelname = new string[] { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", 
        "Level 6", "Level 7", "Level 8", "Level 9","Level 10","Level 11", "Level 12","Level 13", "Level 14", "Level 15","Level 16","Level 17", "Level 18","Level 19", "Level 20" };
    public GameObject Particle,belt_sound;
    public static int woodfall = 10;
    public Text WoodText;
    /// <summary>
    /// gameWin and gameOver stop the clock display. The two Once flags make sure the end-of-level
    /// dialog logic runs once per load.
    /// </summary>
    bool pause, gameWin, gameOver, LevelOverOnce, LevelCompleteOnce;
    public GameObject WinDialogbox;
    public GameObject OverDialogbox;
    public GameObject PausePanel;
    public Transform PlayerCar;
    public GameObject[] Levels;
  
    float displaySeconds, displayMinutes;
    public Text TimeText;
    bool quit;
    /// <summary>
    /// Raised by Wood_Collosion on each qualifying hit. Because it is static it would carry over
    /// between scene loads, so Start resets it.
    /// </summary>
    public static int coinAchive;
    public static bool levelcomplete;
    public Text Message_box_text;
    public Text Level_No;
    public GameObject Message_box;
    
   public Material SnowSky;
    public Material DesertSky;
    public Material GreenSky;
    public Material night;
    public GameObject Env, GreenEnv, DesertEnv, SnowEnv,GreenObj,diffobj,DesertObj,D_light,newgreenobj,sd;
    public GameObject goat,cow,sheep;
   
    void Start () {
        // All three animals are hidden first, and each level branch then turns on one.
        goat.SetActive(false);
        cow.SetActive(false);
        sheep.SetActive(false);
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.ShowBannerAtTop();
        coinAchive = 0;
            // Hides every level object so that only the one picked by the branch below stays
            // active.
            for (int i = 0; i < Levels.Length; i++)
            {
                Levels[i].SetActive(false);
            }
        
        // GetInt returns 0 for a missing key, so a first run plays level 1.
        if (PlayerPrefs.GetInt("level") == 0) {
			PlayerPrefs.SetInt ("level", 1);
			PlayerPrefs.Save ();
		}
        Level_No.text = levelname[PlayerPrefs.GetInt("level")-1];
		
            // Only values 1 to 10 match a branch. Any other value leaves the serialized TotalTime,
            // the previous targetcoin and all environment objects as the scene holds them.
            if (PlayerPrefs.GetInt("level") == 1)
            {
                TotalTime = 500;
                targetcoin = 3;
                PlayerCar.position = new Vector3(665f, 4.36f, 54.8f);
                // Rotate adds to the truck's current rotation rather than setting it, so the final
                // heading depends on the rotation the truck has in the scene.
                PlayerCar.Rotate(0f, -86.721f, 0f);
                Levels[0].SetActive(true);
                Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);
            diffobj.SetActive(true);
            RenderSettings.skybox = GreenSky;

            // A lookup by tag finds only active objects, so it must happen before
            // SetActive(false). If no active object has the tag, the lookup returns null and
            // SetActive throws.
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
            Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                goat.SetActive(false);
                cow.SetActive(true);
                sheep.SetActive(false);
            // level 2
            }    else if (PlayerPrefs.GetInt("level") == 2)
            {
				
                TotalTime = 500;
                targetcoin = 3;
                PlayerCar.position= new Vector3(433.9f, 15.27f, 125.2f);
                PlayerCar.Rotate(0f, -85.513f, 0f);
                Levels[1].SetActive(true);
                Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);
            DesertObj.SetActive(true);
            D_light.SetActive(false);
            RenderSettings.skybox = DesertSky;

         
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
            Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                goat.SetActive(false);
                cow.SetActive(true);
                sheep.SetActive(false);

            // level 3  
            }   else if (PlayerPrefs.GetInt("level") == 3)
            {
                TotalTime = 500;
                targetcoin = 3;
                PlayerCar.position = new Vector3(370.98f, 15.36f, 120.56f);
                // 362.085 degrees is a full turn plus 2.085 degrees.
                PlayerCar.Rotate(0, 362.085f, 0);
                Levels[2].SetActive(true);
                Env.SetActive(false);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(true);
                SnowEnv.SetActive(false);
            GreenObj.SetActive(true);
            D_light.SetActive(false);

            RenderSettings.skybox = DesertSky;

            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
            Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);

            goat.SetActive(false);
            cow.SetActive(false);
            sheep.SetActive(true);

            // level 4
        } else if (PlayerPrefs.GetInt("level") == 4)
            {
					
                // Level 4 is the one timed branch with a shorter limit (170 s) and a higher target
                // (8).
                TotalTime = 170;
                targetcoin = 8;
                
             
                PlayerCar.position = new Vector3(370.98f, 15.36f, 120.56f);
                PlayerCar.Rotate(0, 362.085f, 0);
                Levels[3].SetActive(true);
                Env.SetActive(false);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(true);
            GreenObj.SetActive(true);
            D_light.SetActive(false);

            RenderSettings.skybox = SnowSky;
                // Level 4 does no particle lookup here. Snow runs 0.5 s later in scaled time and
                // finds both particle objects itself while they are still active.
                Invoke("Snow", 0.5f);

                goat.SetActive(true);
                cow.SetActive(false);
                sheep.SetActive(false);

            } else if (PlayerPrefs.GetInt("level") == 5)
            {
				TotalTime = 500;
                targetcoin = 3;
               
                PlayerCar.position = new Vector3(370.98f, 15.36f, 120.56f);
                PlayerCar.Rotate(0f, 362.085f, 0f);
                Levels[4].SetActive(true);
                Env.SetActive(false);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(true);
                SnowEnv.SetActive(false);
               GreenObj.SetActive(true);
                RenderSettings.skybox = DesertSky;
                D_light.SetActive(false);
                
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                
                //Cow
                goat.SetActive(false);
                cow.SetActive(true);
                sheep.SetActive(false);
            // level 6
            }   else if (PlayerPrefs.GetInt("level") == 6)
            {
				TotalTime = 500;
				targetcoin = 3;
                PlayerCar.position = new Vector3(666.21f, 4.39f, 537.8f);
                PlayerCar.Rotate ( 0f, -85.513f, 0f);
                Levels[5].SetActive(true);
                Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);

            GreenObj.SetActive(false);
            newgreenobj.SetActive(true);
            RenderSettings.skybox = GreenSky;
      
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                
                goat.SetActive(false);
                cow.SetActive(false);
                sheep.SetActive(true);
            // level 7
            }   else if (PlayerPrefs.GetInt("level") == 7)
            {
				TotalTime = 500;
				targetcoin = 3;
                PlayerCar.position = new Vector3(665f, 4.48f, 66.37f);
                PlayerCar.Rotate( 0f, -86.721f, 0f);
                Levels[6].SetActive(true);
                Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);
            diffobj.SetActive(true);
            RenderSettings.skybox = GreenSky;
    
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                goat.SetActive(false);
                cow.SetActive(false);
                sheep.SetActive(true);
            // level 8
            } else if (PlayerPrefs.GetInt("level") == 8)
            {
				
				TotalTime = 500;
				targetcoin = 3;
                PlayerCar.position = new Vector3(666.21f, 4.43f, 537.8f);
                PlayerCar.Rotate(0f, -85.513f, 0f);
				Levels[5].SetActive(true);
				Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(true);
                SnowEnv.SetActive(false);

            GreenObj.SetActive(false);
            RenderSettings.skybox = night;
            D_light.SetActive(false);
    
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                // On this level and level 10, rain is turned on half a second after the scene
                // starts.
                Invoke("P_delay", 0.5f);

                //Goat
                goat.SetActive(true);
                cow.SetActive(false);
                sheep.SetActive(false);

            // level 9
            }   else if (PlayerPrefs.GetInt("level") == 9)
            {
				TotalTime = 500;
				targetcoin = 3;
                PlayerCar.position = new Vector3(375.9f, 4.6f, 528.41f);
                PlayerCar.Rotate(0f, -81.956f, 0f);
                Levels[8].SetActive(true);
                Env.SetActive(true);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);
            newgreenobj.SetActive(true);
          
            RenderSettings.skybox = GreenSky;
    
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
                goat.SetActive(false);
                cow.SetActive(true);
                sheep.SetActive(false);
            // level 10
            }   else if (PlayerPrefs.GetInt("level") == 10)
            {
				TotalTime = 400;
				targetcoin = 3;
                PlayerCar.position = new Vector3(665f, 4.4f, 66.37f);
                PlayerCar.Rotate(0f, -86.721f, 0f);
                Levels[9].SetActive(true);
                Env.SetActive(true);
                RenderSettings.skybox = night;
                D_light.SetActive(false);
                GreenEnv.SetActive(false);
                DesertEnv.SetActive(false);
                SnowEnv.SetActive(false);
            diffobj.SetActive(true);
           
            Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
                Snow_Particle.SetActive(false);
                Particle = GameObject.FindGameObjectWithTag("Rain");
                Particle.SetActive(false);
            Invoke("P_delay", 0.5f);
            goat.SetActive(false);
                cow.SetActive(false);
                sheep.SetActive(true);
            }
    }
    
    void Update () {
        // The texts are written before this frame's countdown, so they show the values from the
        // previous frame.
        WoodText.text = "Chances :" + coinAchive + "/" + targetcoin;
        TimeText.text = displayMinutes + ":" + displaySeconds.ToString("00") ;
		// Only a win stops the countdown. It uses scaled time, so while paused at timeScale 0.01
		// it runs at one hundredth of normal speed, and it keeps falling after a timeout.
		if (!gameWin) {
			   TotalTime = TotalTime - Time.deltaTime;
		}
     
        if(TotalTime >= 0 && !pause && !gameOver && !gameWin)
        {
            // For example, TotalTime 125.4 gives minutes 2 and seconds 5.4, which prints as
            // "2:05".
            displaySeconds = TotalTime % 60;
            displayMinutes = (int)(TotalTime / 60);
        }
        else if(TotalTime <=0 && !pause && !gameOver && !gameWin)
        {
            gameOver = true;
            displaySeconds = 0;
            displayMinutes = 0;
            // Slows everything scaled by time to a thousandth rather than stopping it completely.
            Time.timeScale = 0.001F;
            AudioListener.pause = true;
            if (!LevelOverOnce)
            {
                LevelOverOnce = true;
                print("fail");
                OnFail();
            }
        }
        // Checked after the failure branch, so a frame that has just set gameOver cannot also win.
        // For example, with targetcoin 3, the third hit wins if time remains.
        if (TotalTime >= 0 && coinAchive >= targetcoin && !pause && !gameOver && !gameWin)
        {
            gameWin = true;
            Time.timeScale = 0.001F;
            AudioListener.pause = true;

            if (!LevelCompleteOnce)
            {
                LevelCompleteOnce = true;
                // A win shows the same OverDialogbox as a failure. WinDialogbox appears only
                // through UnlockNextlevel.
                OverDialogbox.SetActive(true);
               

            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            quit = true;
            
                // After onPause flips the flag, the paused case overrides onPause's 0.01 timeScale
                // with 0.0001.
                onPause();
                if (pause)
                    Time.timeScale = 0.0001F;
        }
    }
    /// <summary>
    /// Uses the particle objects that Start has just looked up and hidden, since a lookup by tag
    /// returns only active objects and would no longer find them.
    /// </summary>
    public void P_delay()
    {
        Particle.SetActive(true);

        Snow_Particle.SetActive(false);
    }
    /// <summary>
    /// Looks up both particle objects while they are still active, then shows snow and hides rain.
    /// </summary>
    public void Snow()
    {

        Snow_Particle = GameObject.FindGameObjectWithTag("SnowFalling");
        Snow_Particle.SetActive(true);

        Particle = GameObject.FindGameObjectWithTag("Rain");
        Particle.SetActive(false);
    }
    public void bSound()
    {
        belt_sound.SetActive(false);
    }
	/// <summary>
	/// Each call flips pause. Unpausing restores normal time and audio, and pausing slows time to
	/// 0.01, mutes audio and shows ads.
	/// </summary>
	public void onPause()
	{
		pause = !pause;
		if (!pause) {
			PausePanel.SetActive (false);
            AdsManager.Instance.Nativealargedestroy();
            Time.timeScale = 1F;
			AudioListener.pause = false;
		} else if (pause)
        {
            Time.timeScale = 0.01F;
			PausePanel.SetActive (true);
			AudioListener.pause = true;
            AdsManager.Instance.ShowUnityAdd();
            AdsManager.Instance.nativeaddLarge();
        }
	}
    void TimeScale()
    {
        Time.timeScale = 0.01F;
    }
    /// <summary>
    /// Flips the same pause flag as onPause, so the two can be used in any mix. Resuming also
    /// restores the top banner, and pausing here uses timeScale 0.001.
    /// </summary>
    public void onResume()
    {
        pause = !pause;
        if (!pause)
        {
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.ShowBannerAtTop();
            PausePanel.SetActive(false);
            Time.timeScale = 1F;
            AudioListener.pause = false;
        }
        else if (pause)
        {
            AudioListener.pause = true;
            Time.timeScale = 0.001F;
            PausePanel.SetActive(true);
            AdsManager.Instance.nativeaddLarge();
        }
    }

    /// <summary>
    /// Loads build index 1 and leaves timeScale at 0.001. MainMenu.Start is one place that sets it
    /// back to 1.
    /// </summary>
    public void Pausebutton()
    {
        Time.timeScale = 0.001F;
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Leaves timeScale as it is. MainMenu.Start resets it, and MainMenuCanvasScript.Awake resets
    /// AudioListener.pause from the saved sound setting.
    /// </summary>
    public void menubutton()
	{
          Application.LoadLevel("MainMenu");
	}
	/// <summary>
	/// UnlockNextlevel must run first so that the reloaded scene's Start reads the new "level". The
	/// lines after the load call still run in this frame.
	/// </summary>
	public void nextbutton()
	{
        UnlockNextlevel();
        Application.LoadLevel(1);
        Time.timeScale = 1F;
        AudioListener.pause = false;

    }
	/// <summary>
	/// Leaves "level" unchanged, so build index 1 replays the same level.
	/// </summary>
	public void Restartbutton()
	{
        Time.timeScale = 1F;
        Application.LoadLevel (1);
    }
    /// <summary>
    /// Called at most once per load, from Update's timeout branch.
    /// </summary>
    public void OnFail()
    {

        OverDialogbox.SetActive(true);
        AdsManager.Instance.nativeaddLarge();
        AdsManager.Instance.ShowInterstitial();

    }
    /// <summary>
    /// This sets "level" to the next level, or back to 1 after level 10, and raises UnlockLevel
    /// without ever lowering it. For example, replaying level 3 with UnlockLevel at 7 sets level
    /// to 4 and leaves UnlockLevel at 7.
    /// </summary>
    public void UnlockNextlevel()
    {
        // A stored level outside 1 to 10 matches no branch, so only the dialog and audio pause at
        // the end take effect.
        if (PlayerPrefs.GetInt("level") == 1)
        {
            PlayerPrefs.SetInt("level", 2);
            PlayerPrefs.Save();

            if (PlayerPrefs.GetInt("UnlockLevel") < 2)
            {
                PlayerPrefs.SetInt("UnlockLevel", 2);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 2)
        {
            // The audio pause is set again at the end of the method, so the net result is muted
            // audio until nextbutton unmutes it.
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 3);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 3)
            {
                PlayerPrefs.SetInt("UnlockLevel", 3);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 3)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 4);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 4)
            {
                PlayerPrefs.SetInt("UnlockLevel", 4);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 4)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 5);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 5)
            {
                PlayerPrefs.SetInt("UnlockLevel", 5);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 5)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 6);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 6)
            {
                PlayerPrefs.SetInt("UnlockLevel", 6);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 6)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 7);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 7)
            {
                PlayerPrefs.SetInt("UnlockLevel", 7);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 7)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 8);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 8)
            {
                PlayerPrefs.SetInt("UnlockLevel", 8);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 8)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 9);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 9)
            {
                PlayerPrefs.SetInt("UnlockLevel", 9);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 9)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 10);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("UnlockLevel") < 10)
            {
                PlayerPrefs.SetInt("UnlockLevel", 10);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("level") == 10)
            {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("level", 1);
            PlayerPrefs.Save();
            // Raising UnlockLevel to 11 makes MainMenu.CheckLock hide every lock overlay.
            if (PlayerPrefs.GetInt("UnlockLevel") < 11)
            {
                PlayerPrefs.SetInt("UnlockLevel", 11);
                PlayerPrefs.Save();
            }
        }
        // Shown only after progress has been saved.
        WinDialogbox.SetActive(true);
        AudioListener.pause = true;
    }
    /// <summary>
    /// Restartbutton sets timeScale to 1 again before it reloads the scene.
    /// </summary>
    public void Nobutton()
    {
        Time.timeScale = 1F;
       
           
          Restartbutton();
       

    }
    /// <summary>
    /// Only hides the dialog. timeScale and the audio pause stay as the end of the level left them.
    /// </summary>
    public void Quitbutton()
    {

        OverDialogbox.SetActive(false);

    }
}
