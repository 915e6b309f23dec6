/*
 * Runs a repeating timer through four phases. Each phase turns on one of the object groups o1 to
 * o4 and turns off the other three. It also sets the stop flag on two groups of pointNext
 * waypoints, so traffic at pnt1 may pass only in phase 0 and traffic at pnt2 only in phase 2. Each
 * frame Update advances the timer, works out the phase n, switches objects only when n has
 * changed, and then rewrites every stop flag.
 */
using UnityEngine;

public class Svetofor : MonoBehaviour {

	int i;
	public float time;
	public float t1 = 15;
	public float t2 = 16;
	public float t3 = 31;
	public float t4 = 32;
	public short n = -1;
	public short lastn = -1;
	public GameObject[] o1;
	public GameObject[] o2;
	public GameObject[] o3;
	public GameObject[] o4;
	public bool ocher1;
	public bool ocher2;
	public pointNext[] pnt1;
	public pointNext[] pnt2;

	// Use this for initialization
	void Start () {
		// A random start point in the cycle keeps several lights from switching in step.
		time = Random.Range (0, t4);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Subtracting t4 keeps the overshoot instead of dropping it: with t4 32, a time of 32.3
		// wraps to 0.3.
		if (time > t4) {
			time -= t4;
		}
		lastn = n;
		// The bounds are strict, so a frame landing exactly on 0, t1, t2 or t3 keeps the previous
		// n. With the defaults the phases are 0 to 15, 15 to 16, 16 to 31 and 31 to 32.
		if (time > 0 && time < t1) {n=0;}
		if (time > t1 && time < t2) {n=1;}
		if (time > t2 && time < t3) {n=2;}
		if (time > t3 && time < t4) {n=3;}
		// Group switching runs only on a phase change, because lastn holds the n from before this
		// frame.
		if (lastn != n) {
			if (n == 0) {
				for (i = 0; i < o2.Length; i++) {
					o2 [i].SetActive (false);
				}
				for (i = 0; i < o3.Length; i++) {
					o3 [i].SetActive (false);
				}
				for (i = 0; i < o4.Length; i++) {
					o4 [i].SetActive (false);
				}
				for (i = 0; i < o1.Length; i++) {
					o1 [i].SetActive (true);
				}
				ocher1 = true;
				ocher2 = false;
			} else if (n == 1) {
				for (i = 0; i < o1.Length; i++) {
					o1 [i].SetActive (false);
				}
				for (i = 0; i < o3.Length; i++) {
					o3 [i].SetActive (false);
				}
				for (i = 0; i < o4.Length; i++) {
					o4 [i].SetActive (false);
				}
				for (i = 0; i < o2.Length; i++) {
					o2 [i].SetActive (true);
				}
				ocher1 = false;
				ocher2 = false;
			} else if (n == 2) {
				for (i = 0; i < o1.Length; i++) {
					o1 [i].SetActive (false);
				}
				for (i = 0; i < o2.Length; i++) {
					o2 [i].SetActive (false);
				}
				for (i = 0; i < o4.Length; i++) {
					o4 [i].SetActive (false);
				}
				for (i = 0; i < o3.Length; i++) {
					o3 [i].SetActive (true);
				}
				ocher1 = false;
				ocher2 = true;
			} else if (n == 3) {
				for (i = 0; i < o1.Length; i++) {
					o1 [i].SetActive (false);
				}
				for (i = 0; i < o2.Length; i++) {
					o2 [i].SetActive (false);
				}
				for (i = 0; i < o3.Length; i++) {
					o3 [i].SetActive (false);
                }
                for (i = 0; i < o4.Length; i++) {
                    o4[i].SetActive(true);
                }
                ocher1 = false;
                ocher2 = false;
            }
		}
		// The stop flags are written every frame. Phases 1 and 3 clear both ocher flags, so both
		// waypoint groups are stopped during them.
		if (ocher1 == true) {
			for (i = 0; i < pnt1.Length; i++) {
				pnt1 [i].stop = false;
			}
		} else {
			for (i = 0; i < pnt1.Length; i++) {
				pnt1 [i].stop = true;
			}
		}
		if (ocher2 == true) {
			for (i = 0; i < pnt2.Length; i++) {
				pnt2 [i].stop = false;
			}
		} else {
			for (i = 0; i < pnt2.Length; i++) {
				pnt2 [i].stop = true;
			}
		}
	}
}
