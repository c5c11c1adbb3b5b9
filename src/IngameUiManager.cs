/*
 * Runs the in-game HUD and the player's survival loop for a level. It shows the chosen character
 * and fades screens through iTween value callbacks. It drains a health bar on a timer and during
 * fish attacks, and when the bar reaches zero it swaps the player model and offers an upgrade
 * popup. A rewarded video from either ad source revives the player with full health, a short
 * backward push and a blink sequence. Static fields (instance, startGame, Back, btnclick) share
 * state with other scripts, and Update does nothing until enableIngameUI or VideoSuccess sets
 * startGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class IngameUiManager : MonoBehaviour 
{
	public GameObject[] playerss;
	public GameObject blackBg;
	public GameObject GameCont;
	public GameObject Help;
	public GameObject BgAudio1;
	public GameObject BgAudio2;
	private float tempTime;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened manager.
	/// </summary>
	public static IngameUiManager instance;

	public GameObject targetBg;
	public GameObject storybg;
	public GameObject IntroDuctionOfLuna;
	public Text levelFailedText;


	[HideInInspector]
	public int levelScore;
	[HideInInspector]
	public int once;
	/// <summary>
	/// Blink counter for the revive sequence. It starts at 0 after VideoSuccess and ends at 1 once
	/// the sequence finishes.
	/// </summary>
	[HideInInspector]
	public int count;
	public static bool startGame;
	/// <summary>
	/// While true, Update pushes the player backward every frame. BackStop clears it.
	/// </summary>
	public static bool Back;
	// ingame ui
	public int ingameScore = 500;
	/// <summary>
	/// Shown and hidden together by enableIngameUI, enableIngameUI2 and disableIngameUI.
	/// </summary>
	public GameObject[] ingameUI = new GameObject[5];
	public GameObject levelFailPopUP;
	public GameObject UpgreadPopUp;
	public Text notificationText;
	public GameObject player;
	public Text ingameScoreText;
	public GameObject JoyStick;
	public GameObject Joy;
	public static bool disableTargetBg;

	public GameObject PauseMenu;
	public GameObject gameScene;

	public Image healthFillBar;
	private bool on;
	private bool off;

	// player related
	public GameObject[] players = new GameObject[5];
	/// <summary>
	/// Indexed by playerNo and used as the repeat interval in seconds of the oxygen drain. With an
	/// interval of 5, the first tick comes at 1 s and each later tick 5 s after it, and each tick
	/// removes a tenth of a full bar.
	/// </summary>
	public int[] playerOxygenTankTimmer = new int[5];
	/// <summary>
	/// Seconds since the last dash. It grows in Update only while startGame is set and is reset to
	/// 0 by enableIngameUI, enableIngameUI2 and increaseSwimSpeed.
	/// </summary>
	private float loadingTime = 3;
	/// <summary>
	/// Cooldown per character: a dash is allowed once loadingTime exceeds it. It is also the
	/// duration of the SwimBtn fill tween.
	/// </summary>
	public int[] playerReloadTime = new int[5];
	/// <summary>
	/// Forward dash speed in units per second, driven down from 20 to 0 by descreaseSwimSpeed.
	/// </summary>
	private int swimSpeedValue =20;
	private int BackSpeeed = 12;
	/// <summary>
	/// Read from the "TruckID" preference and used to index players and both timer arrays.
	/// </summary>
	public int playerNo;


	public GameObject SwimBtn;

	public GameObject FlashLightOn;
	public GameObject FlashLightOff;
	public GameObject LightBtn;

	// UiPopups
	public GameObject HelpUi;
	public GameObject TiltPop;
	public GameObject JoyStickPop;
	public GameObject SpotLight;
	public GameObject DirectionalLight;
	public GameObject OxyPopUp;
	public GameObject Tray;
	public GameObject TrayArrowBtn;

	public GameObject FoodActiveButton;
	public GameObject Food;
	public GameObject StarFishForAttack, BulletAttack;

	//Enemy Attack Effect
	public GameObject bloodEffect;
	public int Bonus;
	public static int levelTime = 3;
	
	public enum IngameState 
	{ 
		ingameState, levelCompleteState, levelFailState, pauseState
	}
	
	/// <summary>
	/// In levelCompleteState, Update stops. levelFailState keeps showlevelCompletePopUp from
	/// unlocking anything.
	/// </summary>
	public static IngameState btnclick;

	bool onlyOnce4;
	/// <summary>
	/// Makes the low-oxygen warning appear at most once per scene.
	/// </summary>
	bool onlyOnce;
	bool speedSwim;

	public GameObject FinishMenu;

	/// <summary>
	/// The print reads playerReloadTime[playerNo] before the character is activated, so an
	/// out-of-range id throws there.
	/// </summary>
	void Awake()
	{

		instance = this;
		ingameScoreText.text = ingameScore.ToString ();
		levelScore = ingameScore; 

		btnclick = IngameState.ingameState;
		playerNo = PlayerPrefs.GetInt ("TruckID");

		print (playerNo + "----------" + playerReloadTime [playerNo]);
		players [playerNo].SetActive (true);
	}

	/// <summary>
	/// Popups are looked up by tag before being hidden, because FindWithTag only returns active
	/// objects. After 0.2 s, blackBg fades from opaque to clear over 4 s through initBgFadeOut. The
	/// reward handler added here is removed in OnDestroy.
	/// </summary>
	IEnumerator Start()
	{
		Bonus = ingameScore;
		if (GoogleMobileAdsDemoScript.instance) {			
			GoogleMobileAdsDemoScript.instance.bannerView.Destroy ();
			GoogleMobileAdsDemoScript.instance.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		}
		HelpUi = GameObject.FindWithTag ("HelpUi");
		TiltPop = GameObject.FindWithTag ("Tilt");
		JoyStickPop = GameObject.FindWithTag ("JoyStick");
		OxyPopUp = GameObject.FindWithTag ("OxyPopUp");
		TiltPop.SetActive (false);
		FlashLightOn.SetActive (false);
		JoyStickPop.SetActive (false);
		OxyPopUp.SetActive (false);
		print ("Current Level" + GameEnums.currentLevel);	

		disableTargetBg = false;
		yield return new WaitForSeconds (0.2f);
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time",4 , "onupdatetarget", gameObject, "onupdate", "initBgFadeOut", "easetype", iTween.EaseType.easeOutQuad));
		if(!onlyOnce4){
			onlyOnce4 = true;
		}
	}

	/// <summary>
	/// Starts play: shows the HUD, sets startGame, begins the repeating oxygen drain and restarts
	/// the dash cooldown and SwimBtn fill.
	/// </summary>
	public void enableIngameUI()
	{
		print ("Drag Ingame UI Here");
		DirectionalLight = GameObject.FindWithTag ("Directional");
		JoyStick.GetComponent< Image > ().enabled = true;
		Joy.GetComponent< Image > ().enabled = true;

		for (int i=0; i<ingameUI.Length; i++) 
		{
			ingameUI [i].SetActive (true);
		}

		startGame = true;

		showNotification ("gameStartText");
		InvokeRepeating ("healthReduceDueToOxygen", 1, playerOxygenTankTimmer[playerNo]);
		loadingTime = 0;
		Hashtable hash = iTween.Hash ("from", 0, "to", 1, "delay", 0.1, "time", playerReloadTime[playerNo], "onupdate", "swimSpeedReload");
		iTween.ValueTo (gameObject, hash);
	}


	/// <summary>
	/// Revive variant: it restores the HUD and the dash cooldown but does not start another oxygen
	/// drain or touch startGame, so the drain begun by enableIngameUI keeps running.
	/// </summary>
	public void enableIngameUI2()
	{
		print ("Drag Ingame UI Here");
		JoyStick.GetComponent< Image > ().enabled = true;
		Joy.GetComponent< Image > ().enabled = true;
		
		for (int i=0; i<ingameUI.Length; i++) 
		{
			ingameUI [i].SetActive (true);
		}
		
		showNotification ("gameStartText");
		loadingTime = 0;
		Hashtable hash = iTween.Hash ("from", 0, "to", 1, "delay", 0.1, "time", playerReloadTime[playerNo], "onupdate", "swimSpeedReload");
		iTween.ValueTo (gameObject, hash);
	}
	
	void healthReduceDueToOxygen()
	{
		healthFillBar.fillAmount = healthFillBar.fillAmount - 0.1f;
		// The check sits after the subtraction, so with a full bar the warning fires on the ninth
		// tick, once the fill drops below 0.2.
		if (healthFillBar.fillAmount < 0.20f && !onlyOnce) 
		{
			showNotification ("your oxygen is low, Hurry Up!!");
			onlyOnce = true;
		}

	}


	public void pausePopUp()
	{
		PauseMenu.SetActive (true);
	}

	/// <summary>
	/// The pause comes last because WaitForSeconds uses scaled time and would never finish once
	/// timeScale is 0.
	/// </summary>
	IEnumerator UpgreadPop()
	{
		disableIngameUI ();
		yield return new WaitForSeconds(0.6f);
		UpgreadPopUp.SetActive(true);
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0f;

	}

	/// <summary>
	/// Arms the zero-health check in Update. It is cleared when the popup sequence starts and
	/// re-armed by UpgredClick, VideoSuccess and GameOverFunc.
	/// </summary>
	bool mainfail =true;
	public void UpgredClick()
	{
		// timeScale carries across scene loads, so it is restored before leaving the frozen popup.
		Time.timeScale = 1f;
		disableIngameUI ();
		SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
		mainfail = true;

		UpgreadPopUp.SetActive(false);
		Application.LoadLevel("Upgrade");
	}
	public void Upgreadoff()
	{
		UpgreadPopUp.SetActive(false);
	}

	/// <summary>
	/// Only a finished Unity Ads video grants the revive. Skipped and failed results just log.
	/// </summary>
	void HandleShowResult (ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");

			VideoSuccess();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	/// <summary>
	/// Prefers the Unity Ads "rewardedVideo" placement and falls back to AdMob if a video is loaded
	/// there, requesting the next AdMob video right after showing one. If neither is ready, nothing
	/// happens.
	/// </summary>
	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("rewardedVideo", options);
		} 
		else if (GoogleMobileAdsDemoScript.instance && GoogleMobileAdsDemoScript.instance.rewardBasedVideo.IsLoaded ()) 
		{
			GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo ();
			GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo ();
		}
	}

	void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
		VideoSuccess();
	}

	/// <summary>
	/// Unsubscribes so the ad object no longer calls into this destroyed manager.
	/// </summary>
	void OnDestroy()
	{
		if (GoogleMobileAdsDemoScript.instance) {
			GoogleMobileAdsDemoScript.instance.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		}
	}


	/// <summary>
	/// Revive: full health, time resumed, and Back set for a short backward push. Player control
	/// stays off until the blink sequence ends. Blinking starts at 0.7 s and the upgrade popup
	/// closes at 0.9 s.
	/// </summary>
	public void VideoSuccess()
	{
		Time.timeScale = 1f;
		count = 0;
		Back = true;
		startGame = true;
		on = true;

		SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
		BgAudio1.SetActive (false);
		BgAudio2.SetActive (false);
		healthFillBar.fillAmount = 1f;
		enableIngameUI2();
		player.transform.GetChild(0).GetComponent<Animator>().applyRootMotion = false;
		player.transform.GetChild(0).gameObject.SetActive(true);
		player.transform.GetChild(1).gameObject.SetActive(false);
		mainfail = true;
		print ("Watch Video");
		player.GetComponent<PlayerControl>().enabled = false;
		Invoke ("Upgreadoff", 0.9f);
		Invoke ("PlayerBlinkon", 0.7f);
	}

	public void VideoClick()
	{
		ShowRewardedAd();
	}

	/// <summary>
	/// Each call schedules PlayerBlinkoff 0.1 s later, which schedules this method again, giving a
	/// 0.2 s on/off cycle. The calls with count 0 to 6 blink. On the call with count 7, the pending
	/// off-call is cancelled, the player stays visible and control returns; count is set to 0 and
	/// then incremented to 1.
	/// </summary>
	public void PlayerBlinkon()
	{
		Debug.Log ("in3");
		player.SetActive (true);
		Invoke ("PlayerBlinkoff", 0.1f);
		if (count > 6) 
		{
			player.GetComponent<PlayerControl> ().enabled = true;
			CancelInvoke ("PlayerBlinkoff");
			CancelInvoke ("PlayerBlinkon");
			enableIngameUI2();
			count =0;
		}
		count += 1;
	}
	
	public void PlayerBlinkoff()
	{
		player.SetActive (false);
		Invoke ("PlayerBlinkon", 0.1f);
	}

	/// <summary>
	/// Shows the fail popup with the out-of-oxygen message and sets levelFailState, which blocks
	/// level completion.
	/// </summary>
	public void GameOverFunc()
	{
		Time.timeScale = 1f;
		BgAudio1.SetActive (false);
		BgAudio2.SetActive (false);
		SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
		mainfail =true;
		levelFailPopUP.GetComponent<LevelFailScript>().showLevelfailedText("You are out of Oxygen!!");
		levelFailPopUP.SetActive(true);
		UpgreadPopUp.SetActive(false);
		btnclick = IngameState.levelFailState;
	}




	void Update()
	{
		if (!startGame || btnclick == IngameState.levelCompleteState)
			return;
		
		loadingTime += Time.deltaTime;

		// Exact zero works because an Image's fillAmount is clamped to 0..1. Child 0 is swapped
		// for child 1 at the same position and rotation, and mainfail keeps this from repeating
		// every frame.
		if (healthFillBar.fillAmount == 0f && !levelFailPopUP.activeInHierarchy && mainfail )
		{
			player.transform.GetChild(0).gameObject.SetActive(false);
			player.transform.GetChild(1).position = player.transform.GetChild(0).position;
			player.transform.GetChild(1).rotation = player.transform.GetChild(0).rotation;
			player.transform.GetChild(1).gameObject.SetActive(true);
			StartCoroutine ("UpgreadPop");
			mainfail =false;
			print ("GameOver");
		}

		if (speedSwim) 
		{
			player.GetComponent<PlayerControl>().controller.Move( player.transform.forward*swimSpeedValue * Time.deltaTime);
		}
		if (Back) 
		{
			player.GetComponent<PlayerControl>().controller.Move( -player.transform.forward*BackSpeeed * Time.deltaTime);
			// An Invoke is queued on each frame Back is set. The earliest one, about a second
			// after the push began, clears Back.
			Invoke("BackStop",1);
		}

	}

	void BackStop()
	{
		Back = false;
	}

	/// <summary>
	/// "attack" starts a drain 1 s later, repeating every 0.5 s at 0.02 per tick, so a full bar
	/// lasts about 50 ticks, roughly 25 s. Any other string stops it.
	/// </summary>
	public void fishAttack(string attackStatus)
	{
		if ("attack" == attackStatus) 
		{
			InvokeRepeating ("heathReduceDueToFishAttack", 1, 0.5f);
		} 
		else 
		{
			CancelInvoke("heathReduceDueToFishAttack");
		}
	}

	void heathReduceDueToFishAttack()
	{
		bloodEffect.GetComponent<Animator> ().SetTrigger ("showBloodEffect");
		healthFillBar.fillAmount = healthFillBar.fillAmount - 0.02f;
	}



	/// <summary>
	/// Ignored until the cooldown has passed. Otherwise speed eases from 20 to 0 over 4 s, and both
	/// the cooldown and the SwimBtn refill restart.
	/// </summary>
	public void increaseSwimSpeed()
	{
		if (loadingTime > playerReloadTime [playerNo]) 
		{
			Hashtable hash = iTween.Hash ("from", 20, "to", 0, "time",4 , "onupdatetarget", gameObject, "onupdate", "descreaseSwimSpeed", "easetype", iTween.EaseType.easeOutQuad);
			iTween.ValueTo (gameObject, hash);

			player.transform.GetChild(0).GetComponent< Animator >().SetTrigger("SpeedSwim");
			loadingTime = 0;
			Hashtable hash2 = iTween.Hash ("from", 0, "to", 1, "delay", 0.1, "time", playerReloadTime [playerNo], "onupdate", "swimSpeedReload");
			iTween.ValueTo (gameObject, hash2);
			speedSwim = true;
			Time.timeScale =1f;
			Help.SetActive (false);
		}
	}

	public void descreaseLight()
	{
	}

	void descreaseSwimSpeed(float newValue)
	{
		// The int cast makes the speed fall in whole steps. speedSwim ends when the tween delivers
		// exactly 0 at its finish.
		swimSpeedValue = (int)newValue;
		if (newValue == 0) {
			speedSwim = false;
		}


	}



	void swimSpeedReload(float newValue)
	{
		SwimBtn.GetComponent< Image > ().fillAmount = newValue;
	}

	/// <summary>
	/// Only raises the stored unlock count. With currentLevel 3 and a stored 2 it becomes 4; a
	/// stored 6 stays 6.
	/// </summary>
	public void showlevelCompletePopUp()
	{
		
		disableIngameUI ();
		BgAudio1.SetActive (false);
		BgAudio2.SetActive (false);
		if (btnclick != IngameState.levelFailState) {	
			if (PlayerPrefs.GetInt (GameEnums.TotalLevelUnlocked) < GameEnums.currentLevel + 1)
				PlayerPrefs.SetInt (GameEnums.TotalLevelUnlocked, (GameEnums.currentLevel + 1));	

			Debug.Log ("Total Level Open: " + PlayerPrefs.GetInt (GameEnums.TotalLevelUnlocked));
			Debug.Log ("activate finish menu true>>>");

			FinishMenu.SetActive (true);
			btnclick = IngameState.levelCompleteState;
		}
	}


	public void disableIngameUI()
	{
		JoyStick.GetComponent< Image > ().enabled = false;
		Joy.GetComponent< Image > ().enabled = false;
		for (int i=0; i<ingameUI.Length; i++) 
		{
			ingameUI [i].SetActive (false);
		}
	}

	public void playerDive()
	{
		if (PlayerPrefs.GetInt ("DiveOnce") != 1) 
		{
			players[playerNo].GetComponent<Animator>().Play ("Dive_High");
		}
	}

	public void PauseGame() 
	{
		Time.timeScale = 0f;
	}


	public IEnumerator showBlackBg()
	{
		// With DiveOnce set to 1, the story screen appears at once instead of after the fade.
		if (PlayerPrefs.GetInt ("DiveOnce") == 1) {
			storybg.SetActive (true);		
		}
		yield return new WaitForSeconds(0f);
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 2, "onupdatetarget", gameObject, "onupdate", "blackBgFadeIn", "easetype", iTween.EaseType.easeOutQuad));


	}

	void blackBgFadeIn(float newValue)
	{
		blackBg.GetComponent<Image> ().color = new Color (0f, 0f, 0f, newValue);
		// The tween's final callback delivers exactly 1, which starts the fade-out and shows the
		// story screen.
		if (newValue == 1f) {
		showCam2 ();
		storybg.SetActive (true);
		}

	}


	void showCam2()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 2, "onupdatetarget", gameObject, "onupdate", "blackBgFadeOut", "easetype", iTween.EaseType.easeOutQuad));

	}

	void blackBgFadeOut(float newValue)
	{
		blackBg.GetComponent<Image> ().color = new Color (0f, 0f, 0f, newValue);
		// Below 0.1 alpha the overlay is deactivated.
		if (newValue < 0.1f) {
			blackBg.SetActive (false);
		}
	}

	public void introluna() 
	{
		IntroDuctionOfLuna.SetActive (false);
		storybg.SetActive (true);
	}

	public void story()
	{
		gameScene.SetActive (true);
		storybg.SetActive (false);
		targetBg.SetActive(true);
	}
		
	/// <summary>
	/// Tutorial chain: the tilt hint shows for 8 s, then the joystick hint for 3 s.
	/// </summary>
	public void TiltPopUp()
	{
		TiltPop.SetActive (true);
		Invoke ("StopTiltPopUp", 8);
	}

	public void StopTiltPopUp()
	{
		TiltPop.SetActive (false);
		JoyStickPopUp ();
	}

	public void JoyStickPopUp()
	{
		JoyStickPop.SetActive (true);
		Invoke ("StopJoyStickPopUp", 3);
	}

	public void StopJoyStickPopUp()
	{
		JoyStickPop.SetActive (false);
	}

	public void OxeygenPopUp()
	{
		// Invoke uses scaled time, so at 0.1 speed the 0.4 s delay lasts about 4 real seconds.
		Time.timeScale = 0.1f;
		DirectionalLight.SetActive (false);
		SpotLight.SetActive (true);
		OxyPopUp.SetActive (true);
		Invoke ("StopOxeygenPopUp", 0.4f);
	}


	public void StopOxeygenPopUp()
	{
		Time.timeScale = 1f;
		DirectionalLight.SetActive (true);
		SpotLight.SetActive (false);
		OxyPopUp.SetActive (false);
	}

	void initBgFadeOut(float newValue)
	{
		blackBg.GetComponent<Image> ().color = new Color (0f, 0f, 0f, newValue);
	}
		
	/// <summary>
	/// Pause only opens the menu and sets pauseState; it does not change timeScale.
	/// </summary>
	public void OnButtonClick( string btnName ) 
	{
		switch (btnName) 
		{
		case "RetryBtn":
			BgAudio1.SetActive (true);
			BgAudio2.SetActive (true);
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
			btnclick = IngameState.ingameState;
				Application.LoadLevel ("level" + LevelSelectionScript.levelIndexNo);
			break;
		case "HomeBtn":
			BgAudio1.SetActive (true);
			BgAudio2.SetActive (true);
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
				
				Application.LoadLevel("Menu");

				
			break;
		case "PauseBtn":
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
			btnclick = IngameState.pauseState;
			PauseMenu.SetActive(true);
			break;
		case "NextBtn":
			BgAudio1.SetActive (true);
			BgAudio2.SetActive (true);
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
			btnclick = IngameState.ingameState;
				Application.LoadLevel ("Upgrade");
			break;
		case "FoodBtnPressed":
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
			// Food is only shown when the button image is exactly opaque white.
			if (FoodActiveButton.GetComponent<Image> ().color == new Color (1, 1, 1, 1)) 
			{
				Food.SetActive(true);
			}
			break;

		case "StarFishBtnPressed":
			Instantiate (StarFishForAttack, player.transform.position, player.transform.rotation);
			break;
		case "GunBtnPressed":
			Instantiate (BulletAttack, player.transform.position, player.transform.rotation);
			break;
		case "trayArrowBtnPressed":
			SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);

			// An x scale of -1 marks the tray as open; showTray and hideTray set it.
			if (TrayArrowBtn.transform.localScale.x != -1) 
			{
				showTray();
			} 
			else 
			{
				hideTray ();
			}
			break;

		}
	}
	
	/// <summary>
	/// "gameStartText" keeps the current text. The tray opens, a sound plays after 1 s, and the
	/// tray closes after 5 s, clearing the text.
	/// </summary>
	public void showNotification (string message)
	{
		print ("notification");
		if (message != "gameStartText") {
			notificationText.text = message;
		}

		showTray ();
		Invoke ("notificationSound", 1f);
		Invoke ("hideTray", 5f);
	}

	void notificationSound()
	{
		SoundManager.instance.PlayOneShot (SoundManager.Sounds.Notification);
	}

	public void showTray()
	{
		Tray.GetComponent <Animator> ().Play ("Tray");
		TrayArrowBtn.transform.localScale = new Vector3 (-1, 1, 1);
	}

	public void hideTray()
	{
		Tray.GetComponent <Animator> ().Play ("TrayUpAnim");
		TrayArrowBtn.transform.localScale = new Vector3 (1, 1, 1);
		notificationText.text = string.Empty;
	}

	public void FlashLightOnFunc()
	{
		FlashLightOff.SetActive (true);
		FlashLightOn.SetActive (false);
		PlayerControl.instance.FlashLight.SetActive (false);
	}


	/// <summary>
	/// Turns the player's flashlight on and drains the LightBtn fill from 1 to 0 over 30 s.
	/// showLight switches the light off at 0.
	/// </summary>
	public void FlashLightOffFunc()
	{
		Hashtable hash = iTween.Hash ("from", 1, "to", 0, "delay", 0.1, "time", 30f, "onupdate", "showLight");
		iTween.ValueTo (gameObject, hash);
		FlashLightOn.SetActive (true);
		PlayerControl.instance.FlashLight.SetActive (true);
		FlashLightOff.SetActive (false);
	
	}

	/// <summary>
	/// When set, the next showLight tick restarts the 30 s drain with a full button.
	/// iTween.Stop(gameObject) there stops every tween on this object, including the swim tweens.
	/// </summary>
	public bool IncreasedValue;

	void showLight(float newValue)
	{
		if (IncreasedValue )
		{
			iTween.Stop (gameObject);
			LightBtn.GetComponent< Image > ().fillAmount = 1f;
			FlashLightOffFunc ();
			IncreasedValue = false;
		}
		
		LightBtn.GetComponent< Image > ().fillAmount = newValue;
		if (newValue == 0.0f) 
		{
			
			PlayerControl.instance.FlashLight.SetActive (false);
		}


	}
}
