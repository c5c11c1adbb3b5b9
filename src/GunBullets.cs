/*
 * On Start, the bullet becomes instance, plays its sound, is pushed along its own forward axis and
 * destroys itself after five seconds.
 */
using UnityEngine;

public class GunBullets : MonoBehaviour
{
    public static GunBullets instance;
    public GameObject AtBulletPartical;
    public GameObject AfterDeadPartical;

    void Start()
    {
        instance = this;
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BULLET);
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 1000f);
        Invoke("DestroyBullet", 5f);
    }

    void DestroyBullet()
    {
        Destroy(gameObject);
    }
}
