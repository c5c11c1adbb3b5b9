/*
 * Drives a popup of six reward buttons. Enabling the popup snaps every button to zero scale and
 * springs it back to full size. onBtnClick routes each button's name to an external page, a
 * rewarded ad or a stored flag. Coin rewards are added to the total that PlayerPrefs keeps under
 * the key GameManager.instance.TotalCoins.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SharePopUpAnimation : MonoBehaviour
{

    /// <summary>
    /// InitialPosition and EnterAnimation index entries 0 to 5, so all six slots must be assigned.
    /// </summary>
    public GameObject[] buttons = new GameObject[6];
   

    void OnEnable()
    {
        EnterAnimation();

    }

    void InitialPosition()
    {
        for (int i = 0; i < 6; i++)
        {
            buttons[i].transform.localScale = new Vector3(0, 0, 0);
        }
    }


    /// <summary>
    /// Names that match no case do nothing. Matching is exact and case-sensitive, including the
    /// space in rate Us.
    /// </summary>
    public void onBtnClick(string btnName)
    {
        switch (btnName)
        {

            case "youTubeSubscribe":
                Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
                // The coins are added as soon as the page is opened: 5000 here, 500 for the like
                // page.
                PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + 5000);
                break;
            case "watchVideo":
                //show ad
                if (GoogleMobileAdsDemoScript.instance && GoogleMobileAdsDemoScript.instance.rewardBasedVideo.IsLoaded())
                {
                    GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
                    GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
                }
                else
                {
                    ShowRewardedAd();
                }
                print("Watch Ad Videos");
                break;
            case "fbLike":
                Application.OpenURL("https://www.facebook.com/examplestudio/");
                PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + 500);
                break;
            case "rate Us":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.torletix.aquaman");
                PlayerPrefs.SetInt("RateDone", 1);
                // rateme_id comes from ReadXML's unlockmode attribute and stays null until that
                // XML has been read.
                if (ReadXML.rateme_id!=null && ReadXML.rateme_id == "0")
                {
                    PlayerPrefs.SetInt("TruckId1", 0);
                }
                print("put rate us link here !!");
                break;
               
        }  
    }


    /// <summary>
    /// Only a finished ad pays 200 coins; a skipped or failed view gives nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + 200);
              
         
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void ShowRewardedAd()
    {
        // If the rewardedVideo placement is not ready, nothing is shown and no callback runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }



    void EnterAnimation()
    {
        InitialPosition();
        iTween.ScaleTo(buttons[0], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7, "delay", 0, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(buttons[1], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7, "delay", 0, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(buttons[2], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7, "delay", 0, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(buttons[3], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7, "delay", 0, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(buttons[4], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7, "delay", 0, "easetype", iTween.EaseType.spring));
        // The last button springs in over 0.5 seconds, the other five over 0.7.
        iTween.ScaleTo(buttons[5], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "delay", 0, "easetype", iTween.EaseType.spring));
    }

    public void closeBtn() {

        // Deactivating the popup lets the next OnEnable replay the entrance animation.
        gameObject.SetActive(false);
    }
}
