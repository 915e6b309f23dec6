/*
 * Loads a new scene whenever another script changes the static level away from the one loaded now.
 * The English or Russian full-screen loading image is drawn first, time scale is reset to 1, and
 * loading stays true until the scene indices match again.
 */
using UnityEngine;

public class loadskr : MonoBehaviour {

	public static int level;
	public static bool loading;
	
	public Texture2D loadENG, loadRUS;
	
	void Start () 
	{
		level = Application.loadedLevel;
	}
	
	void OnGUI () 
	{
		if(Application.loadedLevel != level)
		{
			Time.timeScale	= 1;
			
			if(languages.lang == 0)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadENG);
			}
			
			if(languages.lang == 1)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadRUS);
			}
			
			
			
			Application.LoadLevel(level);
			
			loading = true;
		}else
		{
			loading = false;
		}
	}
}
