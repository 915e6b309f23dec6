/*
 * A waypoint node. It stores its position and rotation in Start and holds up to three next links,
 * a stop flag, a speed limit and the zanyat count that the bot scripts read and change.
 */
using UnityEngine;

public class pointNext : MonoBehaviour {

	public Vector3 pos;
	public Quaternion rot;
	public pointNext nextL;
	public pointNext nextP;
	public pointNext nextR;
	public bool stop;
	public float maxspeed = 60;
	public short zanyat;

	// Use this for initialization
	void Start () {
		pos = transform.position;
		rot = transform.rotation;
	}
}
