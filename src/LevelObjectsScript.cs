/*
 * Each frame, if objectName is one of the two matched names, this object activates the first
 * linked object, enables the Animator on the second and then deactivates itself, so the swap
 * happens once; any other name leaves it idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObjectsScript : MonoBehaviour
{

    public string objectName;
    public GameObject[] levelObj = new GameObject[3];
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (objectName)
        {
            case "Gear1":

                levelObj[0].SetActive(true);
                levelObj[1].GetComponent<Animator>().enabled = true;
                gameObject.SetActive(false);
                break;
            case "Level5Gear":
                levelObj[0].SetActive(true);
                levelObj[1].GetComponent<Animator>().enabled = true;
                gameObject.SetActive(false);
                break;

        }
    }
}
