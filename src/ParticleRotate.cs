/*
 * Spins the object about its local z axis by speed degrees each frame.
 */
using UnityEngine;

public class ParticleRotate: MonoBehaviour {

	public float speed = 0.15f;
	
	void Update () {
		transform.Rotate(Vector3.forward * speed);

	}
}
