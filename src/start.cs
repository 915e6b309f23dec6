/*
 * Draws the full-screen loading image for languages.lang 0 or 1, and in that same OnGUI call
 * starts loading level 1.
 */
using UnityEngine;


public class start : MonoBehaviour {

public Texture2D loadENG;
public Texture2D loadRUS;


void Start () {
	
}

void OnGUI(){

    if(languages.lang==0){
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadENG); //картинка
	}
	
	 if(languages.lang==1){
		 GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadRUS); //картинка
	 }
	Application.LoadLevel(1); //загрузка другого уровня
}
}
