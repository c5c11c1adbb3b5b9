using UnityEngine;

public class Spikes : MonoBehaviour {
    public float movespeed;
    public float time;
    bool down1;
    bool up1 = true;
    bool onlyonce=true;
    bool once=true;
	// Use this for initialization
	void Start () {
        transform.Translate(Vector3.up);	
	}
    void up() {
        down1 = true;
        up1 = false;
        once = true;
    }
    void down()
    {
        down1 = false;
        up1 = true;
        onlyonce = true;
    }

	// Update is called once per frame
	void Update () {
        if (up1)
        {
            transform.Translate(movespeed * Time.deltaTime * Vector3.up);
            if (onlyonce)
            {
                Invoke("up", time);
                onlyonce = false;
            }
        }
        if (down1)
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
