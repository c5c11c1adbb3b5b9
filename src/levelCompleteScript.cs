/*
 * Runs the level-complete screen. Start adds the run's score to the saved coin total, pops in the
 * panel and starts init, which scales in the bugal objects, plays their sound and lights stars by
 * score. init then counts the score label up. When that count reaches the score,
 * ingameScoreDisplay starts a count-up of the coin total, and when that reaches the saved total,
 * showBtns pops in the three buttons. An ad is tried one second after Start unless ads were bought
 * off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class levelCompleteScript : MonoBehaviour
{

    public Text scoreText;
    public Text totalScoreText;
    public GameObject levelUpPopUp;
    public GameObject[] bugal = new GameObject[2];
    public GameObject[] stars = new GameObject[3];
    public GameObject[] levelCompleteBtn = new GameObject[3];
  
    void Start()
    {
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.LCSOUND);
        PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + IngameUiManager.instance.ingameScore);
        iTween.ScaleTo(levelUpPopUp, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .5, "speed", 7, "easetype", iTween.EaseType.easeOutElastic));
        // This is called directly with the final score, so the label shows it at once and the coin
        // count-up also starts right away, before init's own count from 0.
        ingameScoreDisplay(IngameUiManager.instance.ingameScore);
        StartCoroutine("init");
        if (PlayerPrefs.GetInt(GameEnums.NoAdsDone) != 1)
           Invoke("ShowAds", 1f);
    }

    void ShowAds()
    {
        // Unity Ads is tried first, then a loaded Google interstitial, which is shown and followed
        // by a fresh request.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (GoogleMobileAdsDemoScript.instance != null && GoogleMobileAdsDemoScript.instance.interstitial.IsLoaded())
        {
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
        }
    }

    IEnumerator init() {
      
        yield return new WaitForSeconds(1f);
        iTween.ScaleTo(bugal[0], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .5, "speed", 3, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(bugal[1], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .5, "speed", 3, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUGAL);

        yield return new WaitForSeconds(1f);

        // Stars are awarded by thirds of levelScore. With a levelScore of 90 the bounds are 30 and
        // 60, so a score of 30 gives one star, 45 gives two and 75 gives three; a score above
        // levelScore lights none.
        if (IngameUiManager.instance.ingameScore <= (IngameUiManager.instance.levelScore / 3))
        {
            stars[0].SetActive(true);
        }
        if (IngameUiManager.instance.ingameScore > (IngameUiManager.instance.levelScore / 3) && IngameUiManager.instance.ingameScore <= (int)(IngameUiManager.instance.levelScore / 1.5f)) {
            stars[0].SetActive(true);
            yield return new WaitForSeconds(0.5f);
            stars[1].SetActive(true);

        }
        if (IngameUiManager.instance.ingameScore >= (int)(IngameUiManager.instance.levelScore / 1.5f) && IngameUiManager.instance.ingameScore <= IngameUiManager.instance.levelScore)
        {
            stars[0].SetActive(true);
            yield return new WaitForSeconds(0.5f);
            stars[1].SetActive(true);
            yield return new WaitForSeconds(0.5f);
            stars[2].SetActive(true);
        }
        // Mutes the celebration and in-game loops before replaying the complete sound.
        SoundManager.instance.muteSound(SoundManager.Sounds.CLAP);
        SoundManager.instance.muteSound(SoundManager.Sounds.FIREWORK);
        SoundManager.instance.muteSound(SoundManager.Sounds.INGAMEBG);
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.LCSOUND);
        yield return new WaitForSeconds(1f);
        // Counts the score label from 0 to the final score over two seconds; the last update
        // starts the coin-total count.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", IngameUiManager.instance.ingameScore, "time", 2,
                                             "onupdatetarget", gameObject, "onupdate", "ingameScoreDisplay", "easetype", iTween.EaseType.easeOutQuad));
    }

    void ingameScoreDisplay(float newValue)
    {
        Debug.Log("Yes In Score");
        scoreText.text = ((int)newValue).ToString();
        if (newValue == IngameUiManager.instance.ingameScore)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", PlayerPrefs.GetInt(GameManager.instance.TotalCoins), "time", 2,
                                                 "onupdatetarget", gameObject, "onupdate", "totalScoreDisplay", "easetype", iTween.EaseType.easeOutQuad));
        }
    }
    void totalScoreDisplay(float newValue)
    {
        Debug.Log("Yes In totalScore");
        totalScoreText.text = ((int)newValue).ToString();
        // This is an exact float comparison, so the buttons appear only when the tween's last
        // value equals the saved total.
        if (newValue == PlayerPrefs.GetInt(GameManager.instance.TotalCoins))
        {
            showBtns();
        }
    }
    void showBtns()
    {
        iTween.ScaleTo(levelCompleteBtn[0], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 0, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(levelCompleteBtn[1], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 0, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(levelCompleteBtn[2], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 0, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
    }
   
}
