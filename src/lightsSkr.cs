/*
 * Sets this object's lens-flare brightness each frame to size divided by its distance from the
 * main camera; 10 units away with size 1 gives 0.1.
 */
using UnityEngine;

public class lightsSkr : MonoBehaviour 
{
private GameObject camer;
private LensFlare SKRlensflare;

public float size = 1;

	void Start () 
	{
		camer = GameObject.FindGameObjectWithTag("MainCamera");
		SKRlensflare = this.GetComponent<LensFlare>();
		
		SKRlensflare.brightness = 0;
	}
	
	void Update () 
	{
		SKRlensflare.brightness = 1 / (this.transform.position - camer.transform.position).magnitude*size;
		
	}
}
