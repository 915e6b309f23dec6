/*
 * Chooses water once at Start from menuoptions.water: 0 shows a1, while 1 and 2 show a2 in Simple
 * or Refractive mode; other values change nothing.
 */
using UnityEngine;
using UnityStandardAssets.Water;

public class waterqual : MonoBehaviour {
	public GameObject a1;
	public GameObject a2;
	void Start () {
	int i=menuoptions.water;
		if(i==0){
			a1.SetActive(true);
			a2.SetActive(false);
		}
		if(i==1){
			a1.SetActive(false);
			a2.SetActive(true);
			a2.GetComponent<Water>().waterMode =Water.WaterMode.Simple;
		}
		if(i==2){
			a1.SetActive(false);
			a2.SetActive(true);
			a2.GetComponent<Water>().waterMode =Water.WaterMode.Refractive;
		}
	}
}
