/*
 * Resets two stored flags at start. StartGame opens ReadXML's promo link when asked, then loads
 * Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{

   
    void Awake()
    {
        


    }

    // Use this for initialization
    void Start()
    {

        PlayerPrefs.SetInt("once1", 0);
        PlayerPrefs.SetInt("level1", 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartGame(bool promoClicked)
    {
        if(promoClicked)
        {
            // Null until ReadXML has parsed its XML.
            Application.OpenURL(ReadXML.crossPromoLink);
        }
        SceneManager.LoadScene("Menu");
    }

}
