/*
 * Runs the main menu screen. On start it fades out a black loader overlay over 3 seconds, slides
 * four menuUI panels in at staggered times, shows the tap prompt after 2.4 seconds and writes
 * first-run defaults. Music, control and quality choices live only in PlayerPrefs as ints. Each
 * public setter writes a value and then calls a Check method that reads it back and swaps the
 * button sprites. Tapping to continue passes control to GameManager, which loads the Upgrade
 * scene.
 */
using UnityEngine;

using UnityEngine.UI;

public class MenuUi : MonoBehaviour {

    enum menuStates { menuPage, settingsPage, creditsPage };

    menuStates btnClick;

    public GameObject[] menuUI;
    public Sprite music_ON;
    public Sprite music_OFF;
    public Sprite arrow_ON;
    public Sprite arrow_OFF;
    public Sprite steer_ON;
    public Sprite steer_Off;
    public Sprite tilt_ON;
    public Sprite tilt_OFF;
    public Sprite low_ON;
    public Sprite low_OFF;
    public Sprite medium_ON;
    public Sprite medium_OFF;
    public Sprite high_ON;
    public Sprite high_OFF;
	public GameObject MusicBtn, ArrowBtn, SteerBtn, TiltBtn, LowBtn, MediumBtn, HighBtn, Exit;
    public Text menu_score;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        // The intro animations and the default settings are set up before the ad requests and the
        // background sound.
        init();

        // The ad singleton is null-checked, so ads are requested only when that object exists.
        // SoundManager.instance below has no such check and must already exist.
        if (GoogleMobileAdsDemoScript.instance)
        {
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
        }

        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BG);
    }


    void init()
    {		
        // Tweens a value from 1 to 0 over 3 seconds with easeOutQuad. Each frame it calls
        // loaderFilling with the current value, which becomes the overlay's alpha.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 3, "onupdatetarget", gameObject, "onupdate", "loaderFilling", "easetype", iTween.EaseType.easeOutQuad));

        // Every panel moves to local x -590 in 0.4 s. The delays are 1.5 s for [13], 1.7 s for
        // [9], 1.9 s for [8] and 2.1 s for [7], so they arrive one after another, and the last one
        // settles at 2.5 s.
        iTween.MoveTo(menuUI[8], iTween.Hash("x", -590, "islocal", true, "delay", 1.9, "time", 0.4, "easetype", iTween.EaseType.spring));
        iTween.MoveTo(menuUI[9], iTween.Hash("x", -590, "islocal", true, "delay", 1.7, "time", 0.4, "easetype", iTween.EaseType.spring));
        iTween.MoveTo(menuUI[7], iTween.Hash("x", -590, "islocal", true, "delay", 2.1, "time", 0.4, "easetype", iTween.EaseType.spring));
        iTween.MoveTo(menuUI[13], iTween.Hash("x", -590, "islocal", true, "delay", 1.5, "time", 0.4, "easetype", iTween.EaseType.spring));


        // Invoke looks the method up by its string name, so renaming displayTapBtn stops the
        // prompt from showing without any error.
        Invoke("displayTapBtn", 2.4f);
        InitDefaultSettings();
    }

    /// <summary>
    /// ScaleFrom starts at zero scale and grows to the panel's current scale, so the settings panel
    /// pops open.
    /// </summary>
    public void SettingPageAnimation()
    {
        iTween.ScaleFrom(menuUI[15], iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.6f, "easetype", iTween.EaseType.spring));
    }
    /// <summary>
    /// Same pop-open effect, used for the credits panel menuUI[14].
    /// </summary>
    public void CreditPageAnimation()
    {
        iTween.ScaleFrom(menuUI[14], iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.6f, "easetype", iTween.EaseType.spring));
    }

    /// <summary>
    /// Shows the exit confirmation object. Exitno hides it again, and ExitYes closes the
    /// application.
    /// </summary>
    public void Exitbtn()
    {
        Exit.SetActive(true);
    }

    public void Exitno()
    {
        Exit.SetActive(false);
    }

    public void ExitYes()
    {

        Application.Quit();
    }


    /// <summary>
    /// The FirstRun key marks that defaults were already written, so they are set only once: medium
    /// quality (1), arrow control (0), level 1 unlocked and selected, and music on. Later runs keep
    /// whatever the player chose.
    /// </summary>
    void InitDefaultSettings()
    {
        if (!PlayerPrefs.HasKey(GameEnums.FirstRun))
        {
            PlayerPrefs.SetInt(GameEnums.Quality, 1);
            PlayerPrefs.SetInt(GameEnums.Control, 0);
            PlayerPrefs.SetInt(GameEnums.TotalLevelUnlocked, 1);
            PlayerPrefs.SetInt(GameEnums.LevelSelected, 1);
            PlayerPrefs.SetInt(GameEnums.Music, 1);
            PlayerPrefs.SetInt(GameEnums.FirstRun, 1);

        }
        // These calls sync the button sprites and sound with the stored prefs on every menu load,
        // not just the first one.
        CheckMusic();
        CheckForQualitySettings();
        CheckForControlSettings();
        // The coin count is stored under the key string held in GameManager.instance.TotalCoins.
        // GetInt returns 0 when the key is missing.
        menu_score.text = PlayerPrefs.GetInt(GameManager.instance.TotalCoins).ToString();


    }
    // Update is called once per frame
    void Update()
    {
        
    
    }




    /// <summary>
    /// Reveals the tap prompt. The TapToContinue case in buttoClick hides it again.
    /// </summary>
    void displayTapBtn()
    {
        menuUI[6].SetActive(true);

    }

    /// <summary>
    /// The color stays black and only the alpha follows the tween. The overlay is deactivated only
    /// when the tween passes exactly 0.
    /// </summary>
    void loaderFilling(float newValue)
    {
        menuUI[10].GetComponent<Image>().color = new Color(0f, 0f, 0f, newValue);
        if (newValue == 0)
        {
            menuUI[10].SetActive(false);
        }

    }

    /// <summary>
    /// Any stored value other than 1 counts as off and is switched to 1.
    /// </summary>
    public void SwitchMusicControl()
    {
        if (PlayerPrefs.GetInt(GameEnums.Music) == 1)
        {
            PlayerPrefs.SetInt(GameEnums.Music, 0);
        }
        else
        {
            PlayerPrefs.SetInt(GameEnums.Music, 1);
        }

        CheckMusic();
    }

    /// <summary>
    /// Values other than 0 or 1 leave the sprite as it is. CheckMusicStatus is still called, so the
    /// sound manager re-reads the preference either way.
    /// </summary>
    void CheckMusic()
    {
        if (PlayerPrefs.GetInt(GameEnums.Music) == 1)
        {
            MusicBtn.GetComponent<Image>().sprite = music_ON;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Music) == 0)
        {
            MusicBtn.GetComponent<Image>().sprite = music_OFF;
        }
        else
        {
        }

        SoundManager.instance.CheckMusicStatus();
    }

    /// <summary>
    /// Control codes are 0 for arrow, 1 for tilt and 2 for steer. These three setters write their
    /// code and then refresh the button sprites.
    /// </summary>
    public void CheckArrow()
    {
        PlayerPrefs.SetInt(GameEnums.Control, 0);
        CheckForControlSettings();
    }

    public void CheckTilt()
    {
        PlayerPrefs.SetInt(GameEnums.Control, 1);
        CheckForControlSettings();
    }

    public void CheckSteer()
    {
        PlayerPrefs.SetInt(GameEnums.Control, 2);
        CheckForControlSettings();
    }



    /// <summary>
    /// Exactly one of the three buttons gets its ON sprite. Any unknown code falls back to the
    /// arrow look, matching the first-run default 0, but the stored value is not changed.
    /// </summary>
    void CheckForControlSettings()
    {

        Debug.Log("Controls: " + PlayerPrefs.GetInt(GameEnums.Control));
        if (PlayerPrefs.GetInt(GameEnums.Control) == 0)
        {
            ArrowBtn.GetComponent<Image>().sprite = arrow_ON;
            TiltBtn.GetComponent<Image>().sprite = tilt_OFF;
            SteerBtn.GetComponent<Image>().sprite = steer_Off;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Control) == 1)
        {
            ArrowBtn.GetComponent<Image>().sprite = arrow_OFF;
            TiltBtn.GetComponent<Image>().sprite = tilt_ON;
            SteerBtn.GetComponent<Image>().sprite = steer_Off;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Control) == 2)
        {
            ArrowBtn.GetComponent<Image>().sprite = arrow_OFF;
            TiltBtn.GetComponent<Image>().sprite = tilt_OFF;
            SteerBtn.GetComponent<Image>().sprite = steer_ON;
        }
        else
        {
            ArrowBtn.GetComponent<Image>().sprite = arrow_ON;
            TiltBtn.GetComponent<Image>().sprite = tilt_OFF;
            SteerBtn.GetComponent<Image>().sprite = steer_Off;
        }


    }


    /// <summary>
    /// Quality codes are 0 for low, 1 for medium and 2 for high, and unknown codes display as
    /// medium. This method only changes the button sprites.
    /// </summary>
    void CheckForQualitySettings()
    {
        if (PlayerPrefs.GetInt(GameEnums.Quality) == 0)
        {
            LowBtn.GetComponent<Image>().sprite = low_ON;
            HighBtn.GetComponent<Image>().sprite = high_OFF;
            MediumBtn.GetComponent<Image>().sprite = medium_OFF;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Quality) == 1)
        {
            LowBtn.GetComponent<Image>().sprite = low_OFF;
            HighBtn.GetComponent<Image>().sprite = high_OFF;
            MediumBtn.GetComponent<Image>().sprite = medium_ON;
        }
        else if (PlayerPrefs.GetInt(GameEnums.Quality) == 2)
        {
            LowBtn.GetComponent<Image>().sprite = low_OFF;
            HighBtn.GetComponent<Image>().sprite = high_ON;
            MediumBtn.GetComponent<Image>().sprite = medium_OFF;
        }
        else
        {
            LowBtn.GetComponent<Image>().sprite = low_OFF;
            HighBtn.GetComponent<Image>().sprite = high_OFF;
            MediumBtn.GetComponent<Image>().sprite = medium_ON;
        }
    }

    public void CheckLowQuality()
    {
        PlayerPrefs.SetInt(GameEnums.Quality, 0);
        CheckForQualitySettings();
    }

    public void CheckMediumQuality()
    {
        PlayerPrefs.SetInt(GameEnums.Quality, 1);
        CheckForQualitySettings();
    }

    public void CheckHighQuality()
    {
        PlayerPrefs.SetInt(GameEnums.Quality, 2);
        CheckForQualitySettings();
    }
	

	//play sound
	public void PlaySound(string sound_name) {
		
		// Only "BTN" plays a sound, and any other name does nothing.
		switch (sound_name)
		{
		    case "BTN":
                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
				break;
		}
		
	} // end of Play Sound method
	
	
	
	//button method
	 public void buttoClick(string btnName) {
		
		// The string from the caller must match a case exactly, and unmatched names fall through
		// with no effect.
		switch (btnName) {
		
		    case "TapToContinue":
                    // Hides the tap prompt and turns on menuUI[12] and [11]. It then sets the
                    // static game state before starting the Upgrade scene change.
                    menuUI[6].SetActive(false);
                    menuUI[12].SetActive(true);
                    menuUI[11].SetActive(true);

                    GameManager.buttonClick = GameManager.gameSates.upgrade;
                    // The scene-change coroutine runs on GameManager's instance, not on this
                    // component.
                    GameManager.instance.StartCoroutine(GameManager.instance.changeScene("Upgrade"));
                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.POPUP);
                    break;

			// Opens the store listing outside the game.
			case "RateMeBtn":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.underwatergame");
				break;

            case "SettingsBtn":
				break;

            case "CreditsBtn":
				break;

            case "SettingsBackBtn":
				break;
			
			case "CreditsBackBtn":
				break;
			
		} // end of switch case
		
	} // end of button method
	

} // end of class
