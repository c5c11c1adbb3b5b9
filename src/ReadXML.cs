/*
 * Loads a promotion XML document from a remote server, or from a bundled Resources text asset when
 * offline or when the request fails, and copies its attributes into fields, several of them static
 * so other scripts can read them. Start runs LoadXMLData and a 10-second SkipCrossAd timer side by
 * side. A successful download also starts two image downloads, and Update turns their textures
 * into sprites once each. The cross-promotion popup opens only if its image arrives before the
 * timer sets isSkip.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class ReadXML : MonoBehaviour
{
    internal static XmlDocument xmlDoc;
    public bool isPortrait;
    [HideInInspector]
    public string crossPromoImage;
    public static string crossPromoLink;
    public Texture2D img;
    public static Texture2D imgdownloadnow;
    public Image crossImageSprite;
    public Image donwloadNowImageSprite;
    public GameObject CrossPopUp, LoadingPopUp;
    public static string rateme_text;
    public static string rateme_id;
    public static string promocode;
    public int game_id;
    public static bool onlyOnce = false;
    /// <summary>
    /// Set by SkipCrossAd after 10 seconds. Once it is true, loadImg still hides the loading popup
    /// but no longer opens CrossPopUp, so an image arriving at, say, 12 seconds is never shown.
    /// </summary>
    bool isSkip;

    Rect myRect;
    bool onlyonce, onlyonceagain;
    string promogameID;
    public string downloadnow_link;
    public static string downloadNow_gotolink;

    void Start()
    {
        isSkip = false;
        StartCoroutine(LoadXMLData());
        StartCoroutine(SkipCrossAd());
    }


    IEnumerator SkipCrossAd()
    {
        yield return new WaitForSeconds(10);
        LoadingPopUp.SetActive(false);
        isSkip = true;
    }


    IEnumerator loadImg()
    {
        // StartCoroutine runs this up to its first yield at once, and LoadXMLData calls
        // readDataToVariables only after starting it. Waiting one frame lets crossPromoImage be
        // filled before the request is built.
        yield return 0;

        WWW imgLink = new WWW(crossPromoImage);
        yield return imgLink;
        img = imgLink.texture;
        LoadingPopUp.SetActive(false);
        if(!isSkip)
            CrossPopUp.SetActive(true);
    }

    IEnumerator loadImgDownloadNow()
    {
        // Same one-frame wait, so downloadnow_link is read after readDataToVariables sets it. The
        // texture goes into a static field and outlives this instance.
        yield return 0;

        WWW imgLink = new WWW(downloadnow_link);
        yield return imgLink;
        imgdownloadnow = imgLink.texture;
    }



    /// <summary>
    /// Loading from Server
    /// </summary>
    public IEnumerator LoadXMLData()
    {
        yield return new WaitForSeconds(0);
        if (IsInternetAvailable())
        {
            WWW www = new WWW("https://www.studio-promo.example/promo/promo.xml");
            yield return www;
            if (www.error == null)
            {
                xmlDoc = new XmlDocument();
                // A null resolver keeps the parser from fetching DTDs or external entities named
                // in the downloaded text.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.text);
                Debug.Log("Loading Successful from server");
            }
            else
            {
                // On a request error the bundled copy is used instead, and yield break skips the
                // image downloads below, so on this path no promo images are fetched.
                LoadingPopUp.SetActive(false);
                LoadLocalXML();
                yield break;
            }
            StartCoroutine("loadImg");
            StartCoroutine("loadImgDownloadNow");
            readDataToVariables();
        }
        else
        {
            LoadingPopUp.SetActive(false);
            LoadLocalXML();
        }
    }

    void Update()
    {
        if (img && !onlyonce)
        {
            
            // Keeps the placeholder sprite's x and y offset but takes its width and height from
            // the downloaded texture.
            myRect = new Rect(crossImageSprite.sprite.rect.x, crossImageSprite.sprite.rect.y , img.width, img.height);
            // Sprite.Create expects a pivot in 0 to 1 units, so the existing pixel pivot is
            // divided by the rect size; for example, pivot (100, 50) in a 200 by 100 rect gives
            // (0.5, 0.5).
            crossImageSprite.sprite = Sprite.Create(img, myRect, crossImageSprite.sprite.pivot / crossImageSprite.sprite.rect.size);
            onlyonce = true;
        }

        // imgdownloadnow is static, so a texture fetched by an earlier instance is applied here
        // too.
        if (imgdownloadnow && !onlyonceagain)
        {
            if (donwloadNowImageSprite)
            {
                donwloadNowImageSprite.sprite = Sprite.Create(imgdownloadnow, new Rect(donwloadNowImageSprite.sprite.rect), donwloadNowImageSprite.sprite.pivot / donwloadNowImageSprite.sprite.rect.size);
            }
            onlyonceagain = true;
        }


    }

    void readDataToVariables()
    {
        // The root's gameid decides the source. If it matches game_id, the promo child's
        // attributes are used; any other value uses the root's own attributes. isPortrait picks
        // the p or l image variant.
        promogameID = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("gameid").Value;
        if (promogameID == game_id.ToString())
        {
            if (isPortrait)
            {
                crossPromoImage = xmlDoc.SelectNodes("ixlador/promo")[0].Attributes.GetNamedItem("crossimagep").Value;
            }
            else
            {
                crossPromoImage = xmlDoc.SelectNodes("ixlador/promo")[0].Attributes.GetNamedItem("crossimagel").Value;
            }
            crossPromoLink = xmlDoc.SelectNodes("ixlador/promo")[0].Attributes.GetNamedItem("crosslinkto").Value;
            promocode = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("promo").Value;
        }
        else
        {
            if (isPortrait)
            {
                crossPromoImage = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("imagep").Value;
            }
            else
            {
                crossPromoImage = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("imagel").Value;
            }
            crossPromoLink = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("linkto").Value;
            promocode = xmlDoc.SelectNodes("ixlador")[0].Attributes.GetNamedItem("promo").Value;
        }
        Debug.Log("Crosspromo link: " + crossPromoImage);
        // Per-game settings come from a child named g plus the id, so game_id 7 reads ixlador/g7.
        // A missing element or attribute throws a NullReferenceException; inside LoadLocalXML,
        // that exception reaches the general catch.
        rateme_text = xmlDoc.SelectNodes("ixlador/g" + game_id)[0].Attributes.GetNamedItem("ratetext").Value;
        rateme_id = xmlDoc.SelectNodes("ixlador/g" + game_id)[0].Attributes.GetNamedItem("unlockmode").Value;
       
        downloadnow_link = xmlDoc.SelectNodes("ixlador/g" + game_id)[0].Attributes.GetNamedItem("downloadnow").Value;
        downloadNow_gotolink = xmlDoc.SelectNodes("ixlador/g" + game_id)[0].Attributes.GetNamedItem("downloadnow_goto").Value;
    }

    /// <summary>
    /// Backup in case server is down
    /// </summary>
    void LoadLocalXML()
    {
        try
        {
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // If no text asset of that name exists, localXml is null and the next line throws,
            // which sends control to the general catch below.
            TextAsset localXml = Resources.Load<TextAsset>("ixlador");
            xmlDoc.LoadXml(localXml.text);
            Debug.Log("Loading Successful from local");
            readDataToVariables();
        }
        catch (XmlException e)
        {
            // Malformed XML is only logged. No fields are read and the scene stays loaded.
            Debug.LogError("IXLADOR XML reading error please check resources xml file name with the name you have given " + e.Message);

        }
        catch (System.Exception)
        {
            Debug.Log("Exception ");
            // Any other failure, such as a missing asset or node, hides the loading popup and
            // moves to the Menu scene.
            LoadingPopUp.SetActive(false);
            Application.LoadLevel("Menu");

        }
    }

    public bool IsInternetAvailable()
    {
        // Only the network type is checked: LAN or carrier data count as available, and
        // NotReachable does not.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        return false;
    }
}
