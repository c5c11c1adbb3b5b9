using UnityEngine;
using UnityEngine.UI;

public class loadingWheel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Spins clockwise at 300 degrees per second, independent of frame rate.
	    transform.Rotate (-Vector3.forward * Time.deltaTime * 300);
	}
}
