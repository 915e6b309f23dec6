/*
 * Sizes, speeds and fades the exhaust particles from the parent car's engine and speed components.
 * Particle size and speed scale with the engine-sound value glush. Start opacity falls linearly
 * with speed: 15 km/h gives 0.5, and 30 km/h gives 0.
 */
using UnityEngine;

public class glushit : MonoBehaviour {

public GameObject part;

Color b;
public float gl;

private ParticleSystem SKRparticlesystem;
private engine SKRengine;
private realspeed SKRrealspeed;

	// Use this for initialization
	void Start () {
		
		SKRparticlesystem = part.GetComponent<ParticleSystem>();
		SKRengine = this.transform.parent.GetComponent<engine>();
		SKRrealspeed = this.transform.parent.GetComponent<realspeed>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		gl = SKRengine.glush;
		
		SKRparticlesystem.startSize = 0.5f * gl;
		SKRparticlesystem.startSpeed = 0.3f * gl;
		
		
		float alpha = SKRrealspeed.spe/30f;
		
		alpha = 1 - alpha;
		
		b = SKRparticlesystem.startColor;
		b.a = alpha;
		
		SKRparticlesystem.startColor = b;
		
	}
}
