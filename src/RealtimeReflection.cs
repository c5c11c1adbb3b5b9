/*
 * Each frame it moves the reflection probe to the camera's position mirrored through y = 0, then
 * re-renders the probe.
 */
using UnityEngine;

public class RealtimeReflection : MonoBehaviour
{
	ReflectionProbe probe;

	void Awake()
	{
		probe = GetComponent<ReflectionProbe>();
	}

	void Update()
	{
		transform.position = new Vector3( Camera.main.transform.position.x, - Camera.main.transform.position.y, Camera.main.transform.position.z);
		probe.RenderProbe();
	}
}
