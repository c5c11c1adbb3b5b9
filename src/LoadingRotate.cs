using UnityEngine;
using UnityEngine.UI;

public class LoadingRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		// Spins clockwise at 100 degrees per second, independent of frame rate.
		GetComponent <RectTransform>().Rotate(0f,0f,-100f* Time.deltaTime);
	}
}
