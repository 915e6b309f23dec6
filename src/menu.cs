/*
 * Draws the main-menu start button and handles the wait before a scene load. If the ad timer has
 * run out, it shows a wait box for up to time seconds, shows a full-screen ad when one is ready
 * and restarts the timer at 60. After the wait it sets loadskr.level, which makes loadskr switch
 * scenes; otherwise it sets the level at once.
 */
using UnityEngine;

public class menu : MonoBehaviour 
{
	
	
	public GUISkin customSkin;
	
	private int wight;
	private int size;
	
	public bool load;
	private int nextload;
	public float time = 5;
	
	
	void Start () {
	}
	
	void Update () 
	{
	}
	
	void OnGUI ()

	{
	
		// Font sizes follow the same 25%-of-height unit, and they are recomputed only when the
		// width changes.
		if(Screen.width != wight)
		{
			size = Screen.height/100*25;
			
			wight = Screen.width;
			
			customSkin.button.fontSize = Mathf.RoundToInt(size*0.25f);
			customSkin.label.fontSize = Mathf.RoundToInt(size*0.25f);
			customSkin.box.fontSize = Mathf.RoundToInt(size*0.15f);
		}
		
		GUI.skin = customSkin;
		
		//кнопка новая игра
		if(menuoptions.ind == 0 && !loadskr.loading )
		{
			if (GUI.Button(new Rect(0f * size, 0 * size, 1.5f * size, 0.75f * size), "" + languages.textstr[33]))
			{//doroga
				
				// load and nextload keep the request alive across the several OnGUI calls that
				// follow, and the box stays up during the wait.
				if(timeAd.timeAdmob < 0)
				{
					load = true;
					nextload = 2;
				}else
				{
					loadskr.level = 2;
				}
				
			}
		}
		
		
		
		if(load)
		{
			if(time > 0)
			{
				// OnGUI runs several times a frame; the time is counted once, at the repaint.
				if(Event.current.type == EventType.Repaint) time -= Time.deltaTime;
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "WAIT...");
				if(Admanager.instance.FullScreenAdReady())
				{
					Admanager.instance.ShowFullScreenAd();
					timeAd.timeAdmob = 60;
				}
			}else
			{
				loadskr.level = nextload;
			}
		}
		
		
		
	}
	
	
}
