/*
 * Lets the player step through car indices with two edge buttons, shown only when both menus are
 * at screen 0 and nothing is loading. The index wraps at both ends and is written to spawn.numbcar
 * on every OnGUI call.
 */
using UnityEngine;

public class movenumbcar : MonoBehaviour {

	public int numb;


	public GUISkin customSkin;
	int wight=0,size=1;
	int carlenght;
	// Use this for initialization
	void Awake () {
		spawn.numbcar = numb;
		// This is the last valid index; with 4 cars carlenght is 3, so ">" at 3 wraps to 0 and "<"
		// at 0 goes to 3.
		carlenght = GetComponent<spawn> ().car.Length-1;
	}
	
	void OnGUI () {
		if (Screen.width != wight) {

			size = Screen.height / 100 * 25;
			wight = Screen.width;

		}
		GUI.skin = customSkin;
		if (menuoptions.ind == 0 && CarColor.ind == 0) {
            if (!loadskr.loading) { 
            if (GUI.Button (new Rect (0, (Screen.height - size) / 2, 0.5f * size, size), "<")) {

					numb--;
				}
			if (GUI.Button (new Rect (Screen.width - 0.5f * size, (Screen.height - size) / 2, 0.5f * size, size), ">")) {

					numb++; 
				}

				if (numb < 0) {

					numb = carlenght;
				}
				if (numb > carlenght) {
				
					numb = 0;
				}
            }
			

				


		}
		spawn.numbcar = numb;
	}
}
