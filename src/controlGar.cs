/*
 * Handles lights and turn-signal controls while menuoptions.ind is 0, drawing four half-size
 * buttons in a row at the bottom-right and toggling shared static state from taps or keys. OnGUI
 * builds the rectangles when the width changes, and Update hit-tests touches against them.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class controlGar : MonoBehaviour
{
	Rect _svet;
	Rect _povorl;
	Rect _povorr;
	Rect _povora;
	/// <summary>
	/// Width the rectangles were built for; a change rebuilds them.
	/// </summary>
	public float wight;
	
	/// <summary>
	/// Unlike control.svet, a plain on/off flag.
	/// </summary>
	public static bool svet;
	public static int povor;
	public Texture2D SVET;
	public Texture2D POVORL;
	public Texture2D POVORR;
	public Texture2D POVORA;
    void OnGUI()
    {
		if(menuoptions.ind==0&&loadskr.loading==false)
		{
			if(Screen.width!=wight)
			{
			// With height 1080, size is 250 and each button 125 wide; from the left: _povorl at
			// width−500, _povora at −375, _povorr at −250, _svet at −125.
			int size = Screen.height/100*25;
			_svet =new Rect(Screen.width-size*0.5f,Screen.height-size*0.5f,size*0.5f,size*0.5f);
        	_povorl =new Rect(Screen.width-size*2,Screen.height-size*0.5f,size*0.5f,size*0.5f);
			_povora =new Rect(Screen.width-size*1.5f,Screen.height-size*0.5f,size*0.5f,size*0.5f);
			_povorr =new Rect(Screen.width-size*1,Screen.height-size*0.5f,size*0.5f,size*0.5f);
			wight=Screen.width;
			}
        	GUI.DrawTexture(_svet, SVET);
			GUI.DrawTexture(_povorl, POVORL);
			GUI.DrawTexture(_povorr, POVORR);
			GUI.DrawTexture(_povora, POVORA);		
		}
    }
    void Update()
    {
		// Unlike OnGUI, this check does not consider loadskr.loading.
		if(menuoptions.ind==0)
		{
		Touch[] _myTouches = Input.touches;
		
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Vector3 posit = _myTouches[i].position;
                // Flip y to match GUI's top-left origin.
                posit.y = Screen.height - posit.y;
				if(_svet.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					svet=!svet;
				}
				// Tapping the active signal clears it to 0; tapping another switches directly.
				if(_povorl.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					if(povor!=1)
					{
						povor=1;
					}
					else
					{
						povor=0;
					}
				}
				if(_povorr.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					if(povor!=2)
					{
						povor=2;
					}
					else
					{
						povor=0;
					}
				}
				if(_povora.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					if(povor!=3)
					{
						povor=3;
					}
					else
					{
						povor=0;
					}
				}
			
			}
			if(Input.GetKeyDown(KeyCode.L))
        	{
            svet=!svet;
        	}
			// Q, E and F mirror the three signal buttons.
			if(Input.GetKeyDown(KeyCode.Q))
        	{
				if(povor!=1)
				{
					povor=1;
				}
				else
				{
					povor=0;
				}
        	}
			if(Input.GetKeyDown(KeyCode.E))
        	{
				if(povor!=2)
				{
					povor=2;
				}
				else
				{
					povor=0;
				}
        	}
			if(Input.GetKeyDown(KeyCode.F))
        	{
				if(povor!=3)
				{
					povor=3;
				}
				else
				{
					povor=0;
				}
        	}
		}
	}
}
