/*
 * Controls an enemy that takes three hits from starfish or bullet projectiles, which it recognises
 * by their clone object names. The first hit plays the player's attack animation, shakes the
 * camera, hides the FishScript waypoints and sets its attack flags. It also starts Update moving
 * the enemy toward the player. A 3-second timer ends the chase and resets the hit count to 0. If
 * the count reaches 3 before that reset, Update destroys the enemy.
 */
using UnityEngine;

public class MerMan : MonoBehaviour
{

    /// <summary>
    /// Counts hits since the last reset. It is shared by both projectile types.
    /// </summary>
    int count;
    bool onattack;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    float speed = 5f;
    void Update()
    {
        if (onattack == true)
        {
            // The step is 5 × deltaTime, for example about 0.083 units per frame at 60 fps.
            // MoveTowards never overshoots the player's position.
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, IngameUiManager.instance.player.transform.position, step);
            // The guard stops each frame from rescheduling the timer, so the 3 seconds are counted
            // from the first chasing frame.
            if (!IsInvoking("stopMoveMerMan"))
                Invoke("stopMoveMerMan", 3f);
        }

        // Destruction happens in Update, one frame after the trigger that made the count reach 3.
        if (count == 3)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Stops the chase, and a later hit counts as the first hit again.
    /// </summary>
    void stopMoveMerMan()
    {
        onattack = false;
        count = 0;
    }

    void OnTriggerEnter(Collider other)
    {

        // Unity adds "(Clone)" to instantiated object names, so this match works only for spawned
        // copies of that prefab.
        if (other.name == "StarFishForAttack(Clone)")
        {
            count = count + 1;
            if (count == 1)
            { 
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("FishAttack");
                jetPlane.instance.ShakeCamera(0.1f);
                GetComponent<FishScript>().wayPointMainObj.SetActive(false);
                GetComponent<FishScript>().attackPlayer = true;
                GetComponent<FishScript>().stopAttacking = true;
                onattack = true;
            }
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.MERMAN);

            SoundManager.instance.PlayOneShot(SoundManager.Sounds.BULLETHIT);  // souund play manly as a bullet hit
            StarFishAddForce.instance.AtBulletPartical.SetActive(true);
            if (count == 3)
            {
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.MERMAN);
                StarFishAddForce.instance.AfterDeadPartical.SetActive(true); // if count become 3 then play death partical and become death by starfish
            }

            // After 1 second this destroys the object held by StarFishAddForce.instance, which may
            // not be the collider that just entered.
            Invoke("DestroyStarFish", 1f);
        }

        if (other.name == "BulletAttack(Clone)")
        {
            count = count + 1;
            if (count == 1)
            {
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("FishAttack");
                jetPlane.instance.ShakeCamera(0.1f);
                GetComponent<FishScript>().wayPointMainObj.SetActive(false);
                GetComponent<FishScript>().attackPlayer=true;
                GetComponent<FishScript>().stopAttacking = true;
                onattack = true;  // start moving the merman towards the player
            }
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.MERMAN);

            SoundManager.instance.PlayOneShot(SoundManager.Sounds.BULLETHIT);  // souund play manly as a bullet hit.

            GunBullets.instance.AtBulletPartical.SetActive(true);
            if (count == 3)
            {
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.MERMAN);
                GunBullets.instance.AfterDeadPartical.SetActive(true);  // if count become 3 then play death partical and become death by bullet
            }

            // Likewise removes GunBullets.instance's object after 1 second.
            Invoke("DestroyBullet", 1f);
        }
    }

    void DestroyStarFish()
    {
        Destroy(StarFishAddForce.instance.gameObject);  // starfish destory

    }

    void DestroyBullet()
    {
        Destroy(GunBullets.instance.gameObject);  // bullet destory
    }
}
