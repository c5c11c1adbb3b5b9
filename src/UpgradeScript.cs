/*
 * Drives a truck selection screen. Start restores the saved truck index from PlayerPrefs, shows
 * that truck's model and info panel, fades out a loading overlay, and sets the rating text and
 * download-button image. UI buttons route through onButtonClick by string name to step between
 * five trucks, buy the shown one with stored coins, open or close the fortune wheel, or change
 * scene. Coin totals and ownership live in PlayerPrefs keys built from GameManager fields, and
 * checkLocks re-reads them after every click to choose between the price label and the owned
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;
public class UpgradeScript : MonoBehaviour
{

    /// <summary>
    /// Indexed in parallel with truckInfo and truckPrice by truckIndex, which the arrow logic keeps
    /// between 0 and 4.
    /// </summary>
    public GameObject[] truckModel;
    int truckIndex;
    /// <summary>
    /// Set to this screen in Start, so it stays null until then.
    /// </summary>
    public static UpgradeScript instance = null;
    public Text truckPriceText;
    public Text totalCoinsText;
    /// <summary>
    /// arrowBtn[0] is the left arrow and arrowBtn[1] the right, as onButtonClick toggles them.
    /// </summary>
    public GameObject[] truckInfo = new GameObject[5], arrowBtn = new GameObject[2];
    /// <summary>
    /// Slots used here: 0 is the fading overlay, 1 is the owned view, 2 the locked view, and 3 and
    /// 4 are shown before a scene change.
    /// </summary>
    public GameObject[] upgradeUI = new GameObject[10];
    public int[] truckPrice = new int[5];
    /// <summary>
    /// Message object that iTween slides in and out to show purchase results and unlock notices.
    /// </summary>
    public GameObject NEC;

	public GameObject fortuneWheel;
	public Image downloadNowBtn;
	public Text rateme_text;
	void Start()
    {
		// Falls back to a built-in prompt when ReadXML has no rating text.
		if(ReadXML.rateme_text != null){
			this.rateme_text.text = ReadXML.rateme_text;
		}else{
			this.rateme_text.text = "If you like our game, Please Rate Us!!";
		}
		if (GoogleMobileAdsDemoScript.instance)
			GoogleMobileAdsDemoScript.instance.RequestBanner();
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BG);
        instance = this;
        // Animates a value from 1 to 0 over 3 seconds, calling loaderFilling on each update to
        // fade the overlay in upgradeUI[0].
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 3, "onupdatetarget", gameObject, "onupdate", "loaderFilling", "easetype", iTween.EaseType.easeOutQuad));
        if (GameManager.instance)
            totalCoinsText.text = PlayerPrefs.GetInt(GameManager.instance.TotalCoins).ToString();
        SoundManager.instance.CheckMusicStatus();
        // Restores the last selected or bought truck; with no saved key PlayerPrefs returns 0, the
        // first truck.
        truckIndex = PlayerPrefs.GetInt("TruckID");
        print(truckIndex);
        truckInfo[truckIndex].SetActive(true);
        truckModel[truckIndex].SetActive(true);
        // Hides the left arrow at the first truck and the right arrow at the last (index 4); any
        // middle index shows both.
        if (truckIndex == 0)
        {
            arrowBtn[0].SetActive(false);
            arrowBtn[1].SetActive(true);
        }
        else if (truckIndex == 4)
        {
            arrowBtn[0].SetActive(true);
            arrowBtn[1].SetActive(false);
        }
        else
        {
            arrowBtn[0].SetActive(true);
            arrowBtn[1].SetActive(true);
        }

		// Download Now Btn IMAGE
		if(downloadNowBtn){
			// Keeps the old sprite's rect; dividing its pixel pivot by the rect size gives the
			// normalized pivot Sprite.Create expects, e.g. pivot (50,25) on a 100x50 rect becomes
			// (0.5,0.5).
			downloadNowBtn.sprite = Sprite.Create(ReadXML.imgdownloadnow, new Rect(downloadNowBtn.sprite.rect), downloadNowBtn.sprite.pivot / downloadNowBtn.sprite.rect.size);
		}
		checkLocks();
	}

	public void UpdateCoin(){
		if (GameManager.instance)
			totalCoinsText.text = PlayerPrefs.GetInt(GameManager.instance.TotalCoins).ToString();
	}

	public void NewTruckTextEffect()
    {
        NEC.GetComponent<Text>().text = "New Truck Unlock!";
        // Slides the message to y -200 after 0.5 s, then back up to y 900 after 2.5 s, so it stays
        // in view for about two seconds.
        iTween.MoveTo(NEC, iTween.Hash("y", -200, "islocal", true, "delay", 0.5, "time", 0.5, "easetype", iTween.EaseType.spring));
        iTween.MoveTo(NEC, iTween.Hash("y", 900, "islocal", true, "delay", 2.5, "time", 0.5, "easetype", iTween.EaseType.spring));
    }

    void loaderFilling(float newValue)
    {
        upgradeUI[0].GetComponent<Image>().color = new Color(0, 0, 0, newValue);
        // Deactivates the overlay once the tween reports exactly 0 so it no longer covers the
        // screen.
        if (newValue == 0)
        {
            upgradeUI[0].SetActive(false);
        }
    }

    public void GoToDownload(){
		// Adds 5000 coins to the stored total, then opens the ReadXML download link.
		PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) + 5000);
		Application.OpenURL(ReadXML.downloadNow_gotolink);
	}

    public void onButtonClick(string btnName)
    {
        switch (btnName)
        {
            case "leftArrow":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.POPUP);
                // Steps left only when not already at 0; e.g. from index 1 it hides truck 1, shows
                // truck 0, and the check below hides the left arrow.
                if (truckIndex != 0)
                {
                    truckInfo[truckIndex].SetActive(false);
                    truckModel[truckIndex].SetActive(false);
                    truckIndex--;
                    truckInfo[truckIndex].SetActive(true);
                    truckModel[truckIndex].SetActive(true);
                    arrowBtn[1].SetActive(true);
                }
                if (truckIndex == 0)
                {
                    arrowBtn[0].SetActive(false);
                    arrowBtn[1].SetActive(true);
                }
                break;

            case "rightArrow":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.POPUP);
                // Mirrors the left case: steps right unless already at index 4, then hides the
                // right arrow on reaching it.
                if (truckIndex != 4)
                {
                    truckInfo[truckIndex].SetActive(false);
                    truckModel[truckIndex].SetActive(false);
                    truckIndex++;
                    truckInfo[truckIndex].SetActive(true);
                    truckModel[truckIndex].SetActive(true);
                    arrowBtn[0].SetActive(true);
                }
                if (truckIndex == 4)
                {
                    arrowBtn[1].SetActive(false);
                    arrowBtn[0].SetActive(true);
                }
                break;

            case "playBtn":
                SoundManager.instance.muteSound(SoundManager.Sounds.BG);

                upgradeUI[3].SetActive(true);
                upgradeUI[4].SetActive(true);
                // Stores the shown index as the selected truck before LevelSelection loads.
                PlayerPrefs.SetInt("TruckID", truckIndex);
                GameManager.instance.StartCoroutine(GameManager.instance.changeScene("LevelSelection"));
                break;

            case "buyBtn":
                // Compares the shown truck's price with stored coins; e.g. a price of 1000 with
                // 3000 coins leaves 2000.
                if (truckPrice[truckIndex] <= PlayerPrefs.GetInt(GameManager.instance.TotalCoins))
                {
                    NEC.GetComponent<Text>().text = "Purchase Successful!";

                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUY);
                    iTween.MoveTo(NEC, iTween.Hash("y", 0, "islocal", true, "delay", 0.5, "time", 0.5, "easetype", iTween.EaseType.spring));
                    iTween.MoveTo(NEC, iTween.Hash("y", 900, "islocal", true, "delay", 2.5, "time", 0.5, "easetype", iTween.EaseType.spring));
                    PlayerPrefs.SetInt(GameManager.instance.TotalCoins, PlayerPrefs.GetInt(GameManager.instance.TotalCoins) - truckPrice[truckIndex]);
                    totalCoinsText.text = PlayerPrefs.GetInt(GameManager.instance.TotalCoins).ToString();
                    // Writing 0 under the truck's GameManager key marks it owned, which checkLocks
                    // reads as unlocked.
                    PlayerPrefs.SetInt(GameManager.instance.TruckID + truckIndex, 0);
                    PlayerPrefs.SetInt("TruckID", truckIndex);

                }
                else
                {

                    // Coins stay unchanged; only the message and sound play.
                    NEC.GetComponent<Text>().text = "Not Enough Coin!";
                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.NEC);
                    iTween.MoveTo(NEC, iTween.Hash("y", 0, "islocal", true, "delay", 0.5, "time", 0.5, "easetype", iTween.EaseType.spring));
                    iTween.MoveTo(NEC, iTween.Hash("y", 900, "islocal", true, "delay", 2.5, "time", 0.5, "easetype", iTween.EaseType.spring));
                }
                break;
            case "BackButton":
                upgradeUI[3].SetActive(true);
                upgradeUI[4].SetActive(true);
                GameManager.instance.StartCoroutine(GameManager.instance.changeScene("Menu"));
                break;
			case "SpinBtn":
				fortuneWheel.SetActive(true);
				SoundManager.instance.muteSound(SoundManager.Sounds.BG);
				break;
			case "fortuneWheelBackBtn":
				if(fortuneWheel.activeInHierarchy){
					fortuneWheel.SetActive(false);
				}
				// Restarts the background music that was muted when the wheel opened.
				SoundManager.instance.PlayOneShot(SoundManager.Sounds.BG);
				break;
			case "downloadOtherGame":
				print("download now pressed");
				Application.OpenURL(ReadXML.downloadNow_gotolink);
				break;
        }
        // Runs after every case, including unmatched names, so the price label and owned or locked
        // view match the current index.
        checkLocks();
    }

    void checkLocks()
    {
        // A nonzero value under the truck's key means locked: show its price and the locked view.
        // 0, including a missing key, means owned, with truck 0 labelled Free.
        if (PlayerPrefs.GetInt(GameManager.instance.TruckID + truckIndex) != 0)
        {
            truckPriceText.text = truckPrice[truckIndex].ToString();
            upgradeUI[1].SetActive(false);
            upgradeUI[2].SetActive(true);
        }
        else
        {
            upgradeUI[2].SetActive(false);
            upgradeUI[1].SetActive(true);
            if (truckIndex == 0)
                truckPriceText.text = "Free";
            else
                truckPriceText.text = "Purchased";
        }
    }
}
