/*
 * Counts the shared timeAdmob down by frame time, holding it at -10 at the lowest.
 */
using UnityEngine;

public class timeAd : MonoBehaviour {
	public static float timeAdmob = 0;
	void Start () {
	}
	
	void Update () {
		timeAdmob=timeAdmob-Time.deltaTime;
		if(timeAdmob<-10f){
			timeAdmob=-10f;
		}
	}
}
