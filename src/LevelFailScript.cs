/*
 * Runs the level-failed screen. When the object is enabled, it silences the in-game music, hides
 * the in-game UI, plays the fail sound and pops in the panel and its two buttons one after
 * another. It also schedules an ad one second later unless ads were bought off. On Start it adds
 * the run's score, less the bonus, to the saved coin total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelFailScript : MonoBehaviour
{
    public GameObject levelfailedPopUp;
    public GameObject retryBtn;
    public GameObject homeBtn;
    public Text levelFailedText;

    void Start()
    {
        Debug.Log("Ingame score: " + IngameUiManager.instance.ingameScore);
        Debug.Log("bonus: " + IngameUiManager.instance.Bonus);
        // Adds ingameScore minus Bonus to the stored total; with a score of 50 and a bonus of 10,
        // the total grows by 40.
        PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + IngameUiManager.instance.ingameScore- IngameUiManager.instance.Bonus);
    }

    void OnEnable()
    {
        SoundManager.instance.muteSound(SoundManager.Sounds.INGAMEBG);
        IngameUiManager.instance.disableIngameUI();
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.LFSOUND);
        // Delays of 0.5, 1.2 and 1.5 seconds stagger the popup, then the retry button, then the
        // home button.
        iTween.ScaleTo(levelfailedPopUp, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .5, "speed", 3, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(retryBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.2f, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(homeBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.5f, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        if (PlayerPrefs.GetInt(GameEnums.NoAdsDone) != 1)
            Invoke("ShowAds", 1f);
    }

    void ShowAds()
    {
        if (GoogleMobileAdsDemoScript.instance != null && GoogleMobileAdsDemoScript.instance.interstitial.IsLoaded())
        {
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void showLevelfailedText(string text) {
        levelFailedText.text = text;
    }
   
}
