/*
 * Counts time down by frame time and destroys this object once it drops below zero.
 */
using UnityEngine;

public class TimeDestroy : MonoBehaviour {

	public float time=10;

	void Start () {
	
	}
	
	void Update () {
		time=time-Time.deltaTime;
		if(time<0){
			Destroy(gameObject);	
		}
	}
}
