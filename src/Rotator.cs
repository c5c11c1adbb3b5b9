using UnityEngine;

namespace RALNEVAN .LowPolyCharacterPack {

	public class Rotator : MonoBehaviour {

		public Vector3 rotationVector = Vector3.zero;	// вращение в градусах в секунду для объекта вокруг каждой оси

		// Update is called once per frame
		void Update () {
			transform.Rotate(rotationVector * Time.deltaTime);
		}
	}
}
