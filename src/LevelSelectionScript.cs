/*
 * Drives the level selection screen. Start counts visits, shows the store popup on every other
 * visit, fades out an overlay and marks levels unlocked from the saved count. A level button opens
 * an info popup whose lines, once the popup finishes scaling, come from the Levels entry chosen by
 * levelIndexNo. The next button then loads the Loading scene, which reads that same static index
 * to pick the level scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Levels {

    public string[] levelInfoText = new string[10];    
                    
}

public class LevelSelectionScript : MonoBehaviour {

    public Levels[] levelNo;
    public GameObject[] levelTab;
    public GameObject[] activeLevel;
    public Text coin_text;
    public GameObject StorePopUp;
    /// <summary>
    /// Static so it outlives this scene; the loading screen builds the level scene name from it.
    /// </summary>
    public static int levelIndexNo = 0;
    public static LevelSelectionScript instance;

    public GameObject[] levelSelectionUI = new GameObject[10];
    public GameObject[] levelInfoText = new GameObject[3];

	// Use this for initialization
	void Start () {

        instance = this;
        // PageCount is 0 on the first visit and grows by one on each later visit, so the store
        // popup opens on visits 1, 3, 5 and so on.
        if (!PlayerPrefs.HasKey("PageCount"))
            PlayerPrefs.SetInt("PageCount", 0);
        else
            PlayerPrefs.SetInt("PageCount", PlayerPrefs.GetInt("PageCount") + 1);
        if (PlayerPrefs.GetInt("PageCount") % 2 == 0)
        {
            StorePopUp.SetActive(true);
        }

        if (SoundManager.instance.BgSound.GetComponent<AudioSource>().mute){
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.BG);
        }

        // Tweens the overlay alpha from 1 to 0 over three seconds through loaderFilling.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 3,
                                              "onupdatetarget", gameObject, "onupdate", "loaderFilling", "easetype", iTween.EaseType.easeOutQuad));

        CheckForLevelUnlock();
        if (SoundManager.instance != null)
        {
            SoundManager.instance.CheckMusicStatus();
        }
        if (GameManager.instance != null)
        {
            coin_text.text = PlayerPrefs.GetInt(GameManager.instance.TotalCoins).ToString();
        }
        SoundManager.instance.muteSound(SoundManager.Sounds.BG);
    }

    public void ProcessLevel(int level)
    {
        GameEnums.currentLevel = level;
        // The index is one less than the level number: ProcessLevel(3) stores 2, which later
        // selects levelNo[2] and the scene name level2.
        levelIndexNo = level-1;
    }

    public void CheckForLevelUnlock()
    {
        
            Debug.Log("Total Level unlocked: " + PlayerPrefs.GetInt(GameEnums.TotalLevelUnlocked));
            // A level whose index is below the saved unlock count shows its active object; with a
            // count of 3, indices 0 to 2 are playable and 3 to 9 show their locked tab. Both
            // arrays need at least ten elements.
            for (int i = 0; i < 10; i++)
            {
                if (PlayerPrefs.GetInt(GameEnums.TotalLevelUnlocked) > i)
                {
                    levelTab[i].SetActive(false);
                    activeLevel[i].SetActive(true);
                }
                else
                {
                    levelTab[i].SetActive(true);
                    activeLevel[i].SetActive(false);
                }
            }
        
    }
    void loaderFilling(float newValue) {
        levelSelectionUI[3].GetComponent<Image>().color = new Color(0,0,0, newValue);
        // The overlay is deactivated once the tween reaches full transparency.
        if (newValue == 0)
            levelSelectionUI[3].SetActive(false);
    }
    public void buttoClick(string btnName) {
       
        switch (btnName) {
            // All ten level names fall through to one handler, so the level shown is decided by
            // levelIndexNo, not by the button name.
            case "level1":
            case "level2":
            case "level3":
            case "level4":
            case "level5":

            case "level6":
            case "level7":
            case "level8":
            case "level9":
            case "level10":
                levelSelectionUI[2].SetActive(true);
                // showInfoText runs only after this scale tween completes, so levelIndexNo must be
                // set by then.
                iTween.ScaleTo(levelSelectionUI[1], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .5, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "showInfoText", "oncompletetarget", gameObject));
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);

                break;
            case "nextBtn":

                SoundManager.instance.muteSound(SoundManager.Sounds.BG);
                levelSelectionUI[5].SetActive(true);
                levelSelectionUI[4].SetActive(true);
                GameManager.buttonClick = GameManager.gameSates.ingame;
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
                GameManager.instance.StartCoroutine(GameManager.instance.changeScene("Loading"));
                break;
            case "infoTextCloseBtn":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
                iTween.ScaleTo(levelSelectionUI[1], iTween.Hash("scale", new Vector3(0f, 0f, 0f), "delay", .5, "speed", 20, "easetype", iTween.EaseType.linear));
                levelSelectionUI[2].SetActive(false);
                // Hides every info line, so a popup opened next stays empty until showInfoText
                // fills it again.
                for (int i = 0; i < levelInfoText.Length; i++)
                {
                    levelInfoText[i].SetActive(false);
                }
                break;
            case "BackBtn":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
                levelSelectionUI[5].SetActive(true);
                levelSelectionUI[4].SetActive(true);
                GameManager.buttonClick = GameManager.gameSates.menu;
                GameManager.instance.StartCoroutine(GameManager.instance.changeScene("Upgrade"));
                break;

        }
       
    }
    void showInfoText() {
        for (int i = 0; i < levelInfoText.Length ;i++ ) {
            
            levelInfoText[i].SetActive(true);
            levelInfoText[i].GetComponent<Text>().text = levelNo[levelIndexNo].levelInfoText[i];
           
        }
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.INGAMEPOPUP);
    }
}
