/*
 * Tracks vehicle health: loads it from save_progress at start, shows it as text with a warning
 * lamp below 25, and subtracts damage on each collision contact based on impact speed along the
 * contact normal, with a sound and a short-lived particle effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class crush : MonoBehaviour
{	
	public GameObject PartPrefab;
	public AudioClip crash;
	public float hp=100f;
	public float sila;
	public Text hptextui;
	public GameObject hplamp;
	public float dmgval=0.2f;
	
	void Start()
	{
		hp=save_progress.hp;
	}
	
	void Update()
	{
		hptextui.text=((int)hp).ToString()+" hp";
		if(hp<25)
		{
		hplamp.SetActive(true);
		}
		else
		{
		hplamp.SetActive(false);
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
    	{
		// Impact speed along the normal, so a glancing, sliding contact adds little.
		sila=Vector3.Project(collision.relativeVelocity, contact.normal).magnitude;
		if (sila>1&&contact.thisCollider.tag!="barier"&&contact.otherCollider.tag!="barier")
		{
		GetComponent<AudioSource>().PlayOneShot(crash, sila*0.2f);
		// E.g. sila 10 with dmgval 0.2 costs 2 hp and plays at volume scale 2; each contact point
		// counts separately.
		hp=hp-sila*dmgval;
		if(hp<0)
		{
		hp=0;
		}
		// Turns the effect so its up axis points along the contact normal; it is destroyed after
		// one second.
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Vector3 pos = contact.point;	
		GameObject _part  =Instantiate(PartPrefab, pos, rot);
		Destroy(_part,1);
		}
		}
	}

}
