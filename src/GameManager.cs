using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public static gameSates buttonClick;
    public string TotalCoins = "TotalCoins";
    // prefix of the characters' lock keys TruckId1 .. TruckId4 (nonzero means locked)
    public string TruckID = "TruckId";

    public enum gameSates { menu, upgrade, ingame }

    void Awake()
    {
        instance = this;
        // characters 1 to 4 start locked; character 0 is free
        if (!PlayerPrefs.HasKey(TruckID + "1"))
        {
            for (int i = 1; i <= 4; i++)
            {
                PlayerPrefs.SetInt(TruckID + i, 1);
            }
        }
    }

    // callers show a loading overlay first, so wait a moment before loading
    public IEnumerator changeScene(string name)
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(name);
    }
}
