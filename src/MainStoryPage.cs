/*
 * Shows the story intro only on the first run, because the saved once1 value reads 0 until Start
 * sets it to 1. Next and Next2 step from the first story page to the second and then to luna,
 * while the skip methods just hide a page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainStoryPage : MonoBehaviour {

    public GameObject storybg,storybg2,luna;
    int once;
	// Use this for initialization
	void Start () {
        once = PlayerPrefs.GetInt("once1");
        if (once < 1)
        {
            storybg.SetActive(true);
        }
        PlayerPrefs.SetInt("once1", 1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Next(){
        storybg.SetActive(false);
        storybg2.SetActive(true);
    }

    public void Next2()
    {
        storybg2.SetActive(false);
        luna.SetActive(true);
    }
    public void skip1()
    {
        storybg.SetActive(false);
    }

    public void skip2()
    {
        storybg2.SetActive(false);
    }

    public void lunaplay()
    {
        luna.SetActive(false);
    }
}
