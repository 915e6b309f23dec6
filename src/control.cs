/*
 * Turns touch, tilt and keyboard input into shared static driving values that other scripts read:
 * throttle V and steering H in [-1, 1], plus toggles for lights, turn signals, camera and engine
 * start. OnGUI lays out and draws on-screen buttons, caching their rectangles until the screen
 * width changes, and Update tests each touch against those same rectangles, so touch buttons
 * respond only after OnGUI has built them. menuoptions.rulen picks the layout: 0 uses W/A/S/D
 * touch buttons for steering, 1 uses filtered accelerometer tilt with only throttle and brake
 * buttons. Touch and key input is read only while menupause.onoff is 0 and loadskr.loading is
 * false.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class control : MonoBehaviour
{
	/// <summary>
	/// Button areas in GUI coordinates with the origin at the top-left, rebuilt by OnGUI.
	/// </summary>
	Rect _w;
	Rect _a;
	Rect _s;
	Rect _d;
	Rect _spa;
	Rect _svet;
	Rect _cam;
	Rect _povorcaml;
	Rect _povorcamr;
	Rect _povorl;
	Rect _povorr;
	Rect _povora;
	Rect _startengine;
	/// <summary>
	/// Throttle and brake areas for tilt mode; they sit at the same spots as _w and _a.
	/// </summary>
	Rect a_w;
	Rect a_s;
	Rect _pause;
	/// <summary>
	/// Screen width the rectangles were last built for; only a width change triggers a rebuild.
	/// </summary>
	public float wight;
	


	/// <summary>
	/// H is steering and V throttle; both are reset to 0 at the start of every Update and clamped
	/// to [-1, 1] by its end.
	/// </summary>
	public static float H=0;
	public static float V;
	public static bool Spac;
	/// <summary>
	/// Light mode, cycled 0, 1, 2, 3 and then back to 0.
	/// </summary>
	public static int svet;
	/// <summary>
	/// 0 is off, 1 is set by the left control, 2 by the right and 3 by the third; pressing the
	/// active one returns to 0.
	/// </summary>
	public static int povor;
	public static bool GearUp;
	public static bool GearDown;
	/// <summary>
	/// 1 while the left camera-turn control is held, 2 for the right, otherwise 0.
	/// </summary>
	public static int povor_cam;
	public static int switch_startengine;
	public Texture2D W;
	public Texture2D A;
	public Texture2D S;
	public Texture2D D;
	public Texture2D SPA;
	public Texture2D SVET;
	public Texture2D CAM;
	public Texture2D POVOR_CAM_L;
	public Texture2D POVOR_CAM_R;
	public Texture2D POVORL;
	public Texture2D POVORR;
	public Texture2D POVORA;
	public Texture2D STARTENGINE;
	bool butA;
	bool butD;
	/// <summary>
	/// Lerp weight per frame for smoothing the accelerometer: 0 freezes the reading, 1 uses the raw
	/// value.
	/// </summary>
	public float LowPassFilterFactor;
	public Vector3 lowPassValue = Vector3.zero;
	public minimap go_minimap;
	void Start () 
	{
		// Seeds the filter with the current reading so the first frames don't ramp up from zero.
		lowPassValue = Input.acceleration;
	}
    void OnGUI()
    {
		if(Screen.width!=wight)
		{
			// Integer division: a 1080-pixel screen gives 1080/100*25 = 250, and a 1079-pixel one
			// also gives 250, so sizes step in multiples of 25 pixels.
			int size = Screen.height/100*25;
			// For 1920×1080 and size 250: _w at (1670, 830), _s left of it at (1420, 830), _a at
			// (0, 830) and _d at (250, 830), each 250 square.
			_w =new Rect(Screen.width-size,Screen.height-size,size,size);
        	_a =new Rect(0,Screen.height-size,size,size);
        	_s =new Rect(Screen.width-size*2,Screen.height-size,size,size);
        	_d =new Rect(size,Screen.height-size,size,size);
        	// Smaller buttons stacked up the left edge at 0.6 × size.
        	_spa =new Rect(0,Screen.height-size*3.25f,0.6f*size,0.6f*size);
        	_svet =new Rect(0,Screen.height-size*2.5f,0.6f*size,0.6f*size);
        	_cam =new Rect(0,Screen.height-size*3.9f,0.6f*size,0.6f*size);
        	_povorcaml =new Rect(Screen.width-size*1.833f,Screen.height-size*1.66f,0.66f*size,0.66f*size);
        	_povorcamr =new Rect(Screen.width-size*0.833f,Screen.height-size*1.66f,0.66f*size,0.66f*size);
        	_povorl =new Rect(0,Screen.height-size*1.66f,size*0.66f,size*0.66f);
        	_povora =new Rect(size*0.66f,Screen.height-size*1.66f,size*0.66f,size*0.66f);
        	_povorr =new Rect(size*1.33f,Screen.height-size*1.66f,size*0.66f,size*0.66f);
        	_startengine =new Rect(Screen.width-size*0.5f,Screen.height-size*3,size*0.5f,size*0.5f);
			a_w =new Rect(Screen.width-size,Screen.height-size,size,size);
        	a_s =new Rect(0,Screen.height-size,size,size);
			// The pause area spans the top-right corner; it is not drawn here, only hit-tested in
			// Update.
			_pause =new Rect(Screen.width-size*1.111111f,0,size*1.111111f,size*1.111111f);
			wight=Screen.width;
		}
		// Nothing is drawn while paused or loading, matching the gate on touch handling in Update.
		if(menupause.onoff==0&&loadskr.loading==false)
		{
			if(menuoptions.rulen==0)
			{
        	
        	GUI.DrawTexture(_w, W);
        	GUI.DrawTexture(_a, A);
        	GUI.DrawTexture(_s, S);
        	GUI.DrawTexture(_d, D);
        	GUI.DrawTexture(_spa, SPA);
        	GUI.DrawTexture(_svet, SVET);
			GUI.DrawTexture(_cam, CAM);
			
			if(CamCar.zadcam==4)
			{
			GUI.DrawTexture(_povorcaml, POVOR_CAM_L);
			GUI.DrawTexture(_povorcamr, POVOR_CAM_R);
			}
			
			GUI.DrawTexture(_povorl, POVORL);
			GUI.DrawTexture(_povorr, POVORR);
			GUI.DrawTexture(_povora, POVORA);
			GUI.DrawTexture(_startengine, STARTENGINE);	
			}
			else
			{
			// Tilt layout: steering comes from the accelerometer, so only throttle and brake are
			// drawn.
			GUI.DrawTexture(a_w, W);
        	GUI.DrawTexture(a_s, S);
			
        	GUI.DrawTexture(_spa, SPA);
        	GUI.DrawTexture(_svet, SVET);
			GUI.DrawTexture(_cam, CAM);
			
			if(CamCar.zadcam==4)
			{
			GUI.DrawTexture(_povorcaml, POVOR_CAM_L);
			GUI.DrawTexture(_povorcamr, POVOR_CAM_R);
			}
			GUI.DrawTexture(_povorl, POVORL);
			GUI.DrawTexture(_povorr, POVORR);
			GUI.DrawTexture(_povora, POVORA);
			GUI.DrawTexture(_startengine, STARTENGINE);
			}
		}
    }
    void Update()
    {
		// Cleared every frame so H, V and the steering flags reflect only input held during this
		// frame.
		H=0;
		V=0;
		butA=false;
		butD=false;
		povor_cam=0;
		if(menuoptions.rulen==1)
		{
		// Exponential smoothing of the tilt reading: each frame moves part of the way toward the
		// new value.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		// Curve applied to the magnitude, with the sign restored below: x = 0.5 gives 0.5^1.3 ×
		// 1.5 ≈ 0.61, and x = 0.8 gives ≈ 1.12, which is clamped to 1.
		H=Mathf.Pow(Mathf.Abs(lowPassValue.x),1.3f)*1.5f;
		if(H>1)
		{
			H=1;
		}
		if(H<-1)
		{
			H=-1;
		}
		if(lowPassValue.x<0)
		{
			H=-H;
		}
		}
		
		if(menupause.onoff==0&&loadskr.loading==false)
		{
		Touch[] _myTouches = Input.touches;
		
			for (int i = 0; i < Input.touchCount; i++) 
			{
			Vector3 posit=_myTouches[i].position;
            // Touch positions have a bottom-left origin while GUI rectangles use top-left, so y is
            // flipped before testing.
            posit.y=Screen.height-posit.y;
			if(menuoptions.rulen==0)
			{
				
				// Held buttons add to V or set flags every frame; a finger on W and another on S
				// cancel to 0.
				if(_w.Contains(posit))
				{
				V++;
				}
				if(_a.Contains(posit))
				{
				butA=true;
				}
				if(_s.Contains(posit))
				{
				V--;
				}
				if(_d.Contains(posit))
				{
				butD=true;
				}
				// Toggles react only on TouchPhase.Began so a finger held down flips the state
				// once, not every frame.
				if(_spa.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
				Spac=!Spac;
				}
				if(_svet.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					svet++;
					if(svet>3)
					{
					svet=0;
					}
				}
				if(_cam.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					CamCar.zadcam++;
				}
				// If several touches hit camera-turn buttons, the last one in touch order wins.
				if(_povorcaml.Contains(posit))
				{
					povor_cam=1;
				}
				if(_povorcamr.Contains(posit))
				{
					povor_cam=2;
				}
				// The same control twice returns to 0; a different one switches directly, e.g. 1
				// and then the right button gives 2.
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
			else
			{
				if(a_w.Contains(posit))
				{
				V++;
				}
				if(a_s.Contains(posit))
				{
				V--;
				}
				if(_spa.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
				Spac=!Spac;
				}
				if(_svet.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					svet++;
					if(svet>3)
					{
					svet=0;
					}
				}
				
				if(_cam.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
				{
					CamCar.zadcam++;
				}
				if(_povorcaml.Contains(posit))
				{
					povor_cam=1;
				}
				if(_povorcamr.Contains(posit))
				{
					povor_cam=2;
				}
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
			if(_pause.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
			{
				if(menupause.onoff==0)
				{
				// GetComponent finds menupause only on this same GameObject.
				GetComponent<menupause>().OpenPause();
				}
				else
				{
				GetComponent<menupause>().ClosePause();
				}
			}
			if(_startengine.Contains(posit)&&_myTouches[i].phase==TouchPhase.Began)
			{
				// Set to 1 for other code to read; this class never resets it.
				switch_startengine=1;
			}
			}

			
        	if(Input.GetKey(KeyCode.W))
        	{
            V++;
			
        	}
        	if(Input.GetKey(KeyCode.S))
        	{
            V--;
			
        	}
        	// Keyboard steering adds on top of touch or tilt: with tilt H = 0.6, holding D gives
        	// 1.6, which is clamped below to 1.
        	if(Input.GetKey(KeyCode.D)||butD==true)
        	{
			if(H<1)
			{
            H++;
			}
        	}
        	if(Input.GetKey(KeyCode.A)||butA==true)
        	{
			if(H>-1)
			{
            H--;
			}
        	}
			if(H>1)
			{
			H=1;
			}
			if(H<-1)
			{
			H=-1;
			}
			// True only on the frame the key goes down, so readers see one pulse per press.
			if(Input.GetKeyDown(KeyCode.X))
        	{
            GearUp=true;
        	}else {GearUp=false;}
			if(Input.GetKeyDown(KeyCode.Z))
        	{
            GearDown=true;
        	}else {GearDown=false;}
			if(Input.GetKeyDown(KeyCode.Space))
        	{
            Spac=!Spac;
        	}
			if(Input.GetKeyDown(KeyCode.L))
			{
				svet++;
				if(svet>3)
				{
				svet=0;
				}
			}
			if(Input.GetKeyDown(KeyCode.C))
			{
				CamCar.zadcam++;
			}
			if(Input.GetKeyDown(KeyCode.LeftBracket))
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
			if(Input.GetKeyDown(KeyCode.RightBracket))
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
			if(Input.GetKeyDown(KeyCode.P))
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
			// Touch and keyboard can both push V, e.g. the W key plus the W button gives 2,
			// clamped to 1.
			if(V>1)
			{
			V=1;
			}
			if(V<-1)
			{
			V=-1;
			}
			if(Input.GetKey(KeyCode.Q))
        	{
            povor_cam=1;
        	}
			// Checked after Q, so holding both keys gives 2.
			if(Input.GetKey(KeyCode.E))
        	{
            povor_cam=2;
        	}

		}
	}
}
