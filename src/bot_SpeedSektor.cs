/*
 * A trigger zone: a collider tagged "AI" gets its bot_AI maxSpeed set to inspeed on entry and to
 * outspeed on exit.
 */
using UnityEngine;

public class bot_SpeedSektor : MonoBehaviour {

	public float inspeed = 10;
	public float outspeed = 20;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "AI") {
			other.transform.GetComponent<bot_AI>().maxSpeed = inspeed;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "AI") {
			other.transform.GetComponent<bot_AI>().maxSpeed = outspeed;
		}
	}
}
