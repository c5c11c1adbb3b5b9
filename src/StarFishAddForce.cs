/*
 * Launches a spawned starfish with one force push along z, tilted sideways by the player's forward
 * x. It spins the starfish 10 degrees per frame and destroys it after five seconds.
 */
using UnityEngine;

public class StarFishAddForce : MonoBehaviour {
    Rigidbody StarFishMain;
	public GameObject AfterDeadPartical;
	public GameObject AtBulletPartical;
    public static StarFishAddForce instance;
	// Use this for initialization
	void Start () {
        instance = this;
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.STARFISH);
        StarFishMain = GetComponent<Rigidbody>();
        // For example, a forward x of 0.5 gives a local force of (500, 0, 1000).
        StarFishMain.AddRelativeForce(new Vector3(IngameUiManager.instance.player.transform.forward.x, 0, 1) * 1000f);
        Invoke("DestroyStarFish", 5f);
       
    }
	void Update(){
		transform.Rotate (0, 10, 0);
	}
    void DestroyStarFish()
    {
        Destroy(this.gameObject);
    }
}
