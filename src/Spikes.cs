/*
 * Keeps moving the object up and down. After a one-unit lift in Start, it rises at movespeed for
 * time seconds, then sinks for the same span. Each leg covers movespeed times time units, for
 * example 2 × 1.5 = 3.
 */
using UnityEngine;

public class Spikes : MonoBehaviour {
    public float movespeed;
    public float time;
    bool movingDown;
    bool movingUp = true;
    bool onlyonce=true;
    bool once=true;
	// Use this for initialization
	void Start () {
        transform.Translate(Vector3.up);	
	}
    void up() {
        movingDown = true;
        movingUp = false;
        once = true;
    }
    void down()
    {
        movingDown = false;
        movingUp = true;
        onlyonce = true;
    }

	// Update is called once per frame
	void Update () {
        if (movingUp)
        {
            transform.Translate(movespeed * Time.deltaTime * Vector3.up);
            if (onlyonce)
            {
                // The flag stops Update from queuing a new Invoke every frame; up and down re-arm
                // the other flag for the next leg.
                Invoke("up", time);
                onlyonce = false;
            }
        }
        if (movingDown)
        {
            transform.Translate(movespeed * Time.deltaTime * Vector3.down);
            if (once)
            {
                Invoke("down", time);
                once=false;
            }
        }
	}
}
