/*
 * Animates the loading screen with two tweens: a truck slides right over three seconds while a
 * fill bar and a percentage label rise over four. Once the truck passes 90 percent, it asks
 * GameManager to load the level scene named from LevelSelectionScript.levelIndexNo.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour {

    public GameObject fillBar, truck;
    public Text loadingPercentage;
    int loadedPercent, truckPercent;
    float truckStartX;
    bool onlyOnce;

	// Use this for initialization
	void Start () {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 3,
                                              "onupdatetarget", gameObject, "onupdate", "truckRunning", "easetype", iTween.EaseType.easeOutQuad));

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 4,
                                              "onupdatetarget", gameObject, "onupdate", "loaderFilling", "easetype", iTween.EaseType.easeOutQuad));
       
        truckStartX = truck.transform.localPosition.x;
    }
	
	void loaderFilling (float newValue) {
        
        fillBar.GetComponent<Image>().fillAmount = newValue;
        loadedPercent = (int)(newValue * 100);
        loadingPercentage.text = loadedPercent + "%";
	}
    void truckRunning(float newValue) {
        truckPercent = (int)(newValue * 100);
        // Each percent moves the truck 3.7 units, so it ends 370 units to the right of where it
        // started.
        truck.transform.localPosition = new Vector3(truckStartX+ truckPercent*3.7f, truck.transform.localPosition.y, truck.transform.localPosition.z);
        if (truckPercent > 90 && !onlyOnce)
        {
            // onlyOnce stops later updates above 90 from starting the scene change again; an index
            // of 0 loads the scene level0.
            GameManager.instance.StartCoroutine(GameManager.instance.changeScene("level" + LevelSelectionScript.levelIndexNo));
            onlyOnce = true;
        }
    }
}
