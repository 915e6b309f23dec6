/*
 * Turns the lamps and blinking turn signals on and off from controlGar's state. The blink
 * countdown works like the one in lights, and the lamps follow a single on/off flag every frame.
 * In this version there are no separate "off" lamp objects and no brake-dependent lamp.
 */
using UnityEngine;

public class lightsGar : MonoBehaviour
{

	public GameObject light_off, light, light2;

	public GameObject povoL_off, povoL;
	public GameObject povoR_off, povoR;

	public int povorot;

	public bool povormig;
	public float povmigotch;
	public float migtime1 = 0.5f;
	public float migtime2 = 0.5f;
	
	void Start()
	{

	}

	void Update()
	{
		if(controlGar.svet)
		{
			light.SetActive(true);
			light2.SetActive(true);
		}else
		{
			light.SetActive(false);
			light2.SetActive(false);
		}

		//povorot
		povorot = controlGar.povor;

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
			povormig = false;
			povmigotch = 0;
		}

		if(povorot == 1 || povorot == 3 )
		{
			if(povormig)
			{
				povoL.SetActive(true);
			}else
			{
				povoL.SetActive(false);
			}
		}else
		{
			povoL.SetActive(false);
		}

		if(povorot == 2 || povorot == 3 )
		{
			if(povormig)
			{
				povoR.SetActive(true);
			}else
			{
				povoR.SetActive(false);
			}
		}else
		{
			povoR.SetActive(false);
		}
	}
}
