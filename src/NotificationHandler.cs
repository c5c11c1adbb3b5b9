using UnityEngine;

public class NotificationHandler : MonoBehaviour {
    public string notificationText;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider Other)
    {

        if (Other.tag == "Player")
        {
            IngameUiManager.instance.showNotification(notificationText);
        }
            
    }
}
