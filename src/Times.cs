/*
 * Runs a day clock: S accumulates deltaTime times Speed and every 60 advances H, which wraps at
 * 24. The sun is shown only from 4 to 20 and pitched in hourly steps. Its light fades in over 4 to
 * 5 and out over 19 to 20, while the sky _Blend ramps over 3 to 5 and 19 to 21.
 */
using UnityEngine;

public class Times : MonoBehaviour {
	public int H=12;
	public float S;
	public float Speed=1;
	public Material skymat;
	public GameObject sun;

	void Start () {	
	}
	
	void Update () {
		S+=Time.deltaTime*Speed;
		if(S>=60){
			S-=60;
			H++;
			
		}
		if(H>=24){
			H-=24;
		}
		sun.gameObject.SetActive(true);

		if(H>=4 && H<12){
			sun.transform.localRotation=Quaternion.Euler(5+((H-4)/8.0f)*85,0,0);
		}	
		else if(H>=12 && H<20){
			sun.transform.localRotation=Quaternion.Euler(90+((H-12)/8.0f)*85,0,0);
		}
		else{
			sun.gameObject.SetActive(false);
		}
		if(H>=4 && H<5){
			sun.GetComponent<Light>().intensity=(H+S/60f-4f)/1f;
		}
		if(H>=19 && H<20){
			sun.GetComponent<Light>().intensity=1-(H+S/60f-19f)/1f;
		}
		if(H>=5 && H<19){
			skymat.SetFloat("_Blend",0f);
		}
		else{
			skymat.SetFloat("_Blend",1);
		}
		if(H>=3 && H<5){
			// These ramps override the flat values set just above; at H 4, S 0 the blend is 0.5.
			skymat.SetFloat("_Blend",1f-(H+S/60f-3f)/2f*1f);
		}
		if(H>=19 && H<21){
			skymat.SetFloat("_Blend",(H+S/60f-19f)/2f*1f);
		}
	}
}
