/*
 * Drives the car's lamps from control's light mode and turn-signal state, and reads engine's stop
 * flag. Headlamp objects are swapped only when the mode or the stop flag changes, not every frame.
 * The turn signals blink from a countdown each frame: when it runs out, the state flips and the
 * timer reloads with migtime1 for the lit phase or migtime2 for the dark phase.
 */
using UnityEngine;

public class lights : MonoBehaviour {

public GameObject light_off, light, light2;

public GameObject lightBlizh, lightDaln;

public GameObject povoL_off,povoL;
public GameObject povoR_off, povoR;

public int svet;
public int povorot;

public bool povormig;
public float povmigotch;
	public float migtime1 = 0.5f;
	public float migtime2 = 0.5f;

	private int lastsvet = -1;
	private bool laststop;

	private engine SKRengine;

	void Start()
	{
		SKRengine = this.GetComponent<engine>();
	}
	void Update () 
	{
		
		// svet 1 is plain lights, 2 dipped beam, 3 main beam; anything else turns all lamps off.
		svet = control.svet;
		
		
		
		// Lamps switch only when the light mode or the brake state changes; light2 is off while
		// braking.
		if(lastsvet != svet || laststop != SKRengine.stopsign)
		{
			lastsvet = svet;
			laststop = SKRengine.stopsign;
//обычный свет
			if(svet == 1)
			{
				light_off.SetActive(false);
				light.SetActive(true);
				
				if(!SKRengine.stopsign)
				{
					light2.SetActive(true);
				}else
				{
					light2.SetActive(false);
				}
				
				lightBlizh.SetActive(false);
				lightDaln.SetActive(false);
			}
//ближ наст

			else if(svet == 2)
			{
				light_off.SetActive(false);
				light.SetActive(true);
				
				if(!SKRengine.stopsign)
				{
					light2.SetActive(true);
				}else
				{
					light2.SetActive(false);
				}

				lightBlizh.SetActive(true);
				lightDaln.SetActive(false);
			}
			
//дальн наст
			else if(svet == 3)
			{
				light_off.SetActive(false);
				light.SetActive(true);

				if(!SKRengine.stopsign)
				{
					light2.SetActive(true);
				}else
				{
					light2.SetActive(false);
				}
				
				lightBlizh.SetActive(false);
				lightDaln.SetActive(true);
			}
//выкл
			else
			{
				light_off.SetActive(true);
				light.SetActive(false);
				light2.SetActive(false);

				lightBlizh.SetActive(false);
				lightDaln.SetActive(false);
			}
		}
		
//povorot
		povorot = control.povor;
		
		if(povorot != 0)
		{
			if(povmigotch <= 0)
			{
				povormig = !povormig;
				
				if(povormig){povmigotch = migtime1;} 
				else{povmigotch = migtime2;}
				
			}
			povmigotch -= Time.deltaTime;
		}else
		{
			// Resetting the timer to 0 makes the next signal start lit on its first frame.
			povormig = false;
			povmigotch = 0;
		}
		
		if(povorot == 1 || povorot == 3 )
		{
			if(povormig)
			{
				povoL_off.SetActive(false);
				povoL.SetActive(true);
			}else
			{
				povoL_off.SetActive(true);
				povoL.SetActive(false);
			}
		}else
		{
			povoL_off.SetActive(true);
			povoL.SetActive(false);
		}
		
		if(povorot == 2 || povorot == 3 )
		{
			if(povormig)
			{
				povoR_off.SetActive(false);
				povoR.SetActive(true);
			}else
			{
				povoR_off.SetActive(true);
				povoR.SetActive(false);
			}
		}else
		{
			povoR_off.SetActive(true);
			povoR.SetActive(false);
		}
	}
}
