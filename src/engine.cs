/*
 * Simulates the car's drivetrain and cockpit each frame from static input values in control.
 * Update picks a gear, derives engine rpm and torque, steering angle, brake and handbrake torque,
 * engine sound, fuel use and refuelling, and sets lamps and mirror cameras. Light() decides the
 * braking state that the next frame's torque and brake code reads. The average driven-wheel speed
 * comes from sumspdprivwhs divided by nbsprivwhs, and EngineSound clears both at the end of every
 * Update, so they must be filled again before the next one. OnGUI turns the gauge needles from the
 * same rpm, speed and fuel values.
 */
using UnityEngine;
using UnityEngine.UI;

public class engine : MonoBehaviour 
{

	/// <summary>
	/// Scales used by the torque code: mot multiplies engine torque, brk is the ceiling of the foot
	/// brake, spbrk is the handbrake torque, and str is the largest steering angle either way.
	/// </summary>
	public float mot = 50;
	public float brk = 40;
	public float spbrk = 100;
	public float str = 45;


	
	public float mottorq;
	public float brktorq;
	public float sptorq;
	public float strangl;
	
	/// <summary>
	/// Gear index: 0 is reverse, 1 is neutral, and 2 up to gearRatio.Length-1 are forward gears,
	/// shown on screen as gear-1.
	/// </summary>
	public int gear = 1;
	public float whsSpeed;
	public int nbswhs;
	/// <summary>
	/// Count and running sum of driven-wheel speeds; EngineSound zeroes both each frame.
	/// </summary>
	public int nbsprivwhs;
	public float sumspdprivwhs;
	public float srspd;
	
	public int realsp;

	
	public float zvukStepen = 1.3f;
		
	
	public bool engwork;
	public bool autogear;
	public float[] gearRatio;
		
	public float moment = 1;
	
	public float forceback = 0.05f;
	public float forcehands = 20;

	public float minpovorspeed = 7.5f;
	public float maxbackspeed = 15;
	public float speedstr = 70;
	
	public Text geartextui;
	
	
	public float campovormnozh = 1;
	public float last_povor_head = 1;
	public float last_povor_head_mnozh = 1;
	
//звук.
	public float zvukaccel;

//сигналы стоп и заднего хода
	public bool stopsign;
	public bool zadsign;


	public int lastgear = 1;
	
	/// <summary>
	/// Seconds of zero engine torque after any shift that leaves a gear other than neutral.
	/// </summary>
	public float perekltimer = 0.5f;

	
	/// <summary>
	/// 1 means braking; Light() writes it, and the torque and brake code reads it on the following
	/// frame.
	/// </summary>
	public int Brakeonoff;

	public float topSpeed;
	
	public GameObject audio1;
	
	public float glush;

	/// <summary>
	/// obor is the target rpm worked out this frame; obor1 follows it at 4000 rpm per second and
	/// drives the sound, the rev needle and fuel use.
	/// </summary>
	public float obor = 1000;
	public float obor1 = 1000;
	public float maxstr = 70;

	public GameObject campos;
	private Quaternion camstartrot;

	public bool perekl;
	public float timeperekl;

	public float Hor,Ver;
	public bool Sp;


	public GameObject stop_off,stop,zads_off,zads;
	public GameObject ruchn;

	public float rulStepen = 1;

	public bool privwhskid;

	public GameObject com;

	private int wight;
	public int size;
	
	public Texture2D spm,thm,strl;
	private Rect _spm,_thm, _strl1, _strl2;


	public float pribThMnozh = 1;
	public float pribSpMnozh = 1;
	public float pribBnzMnozh = 1;
	
	
	private realspeed SKRrealspeed;
	private Rigidbody SKRrigidbody;
	private AudioSource SKRaudiosource;

	public GameObject rul;
	private Quaternion rulStartAngle;

	public GameObject pribTh, pribSp, pribBnz;
	
	private Quaternion locrotpribTh, locrotpribSp, locrotpribBnz;

	public GameObject bnzlamp;
	public float minkolvosignlamp = 10;
	
	public Text bnztextui;

	public float maxbnz = 70;
	public float kolvobnz = 70;
	public float rashodbnz = 17;

	public bool zapravl;

	/// <summary>
	/// Caches components and the start rotations that the wheel, gauges and camera are later turned
	/// relative to, and loads the saved fuel amount.
	/// </summary>
	void Start () 
	{
		obor = 1000;
		obor1 = 1000;
		gear = 1;
		
		//centter mass
		this.transform.GetComponent<Rigidbody>().centerOfMass = com.transform.localPosition;
		
		SKRrealspeed = this.transform.GetComponent<realspeed>();
		SKRrigidbody = this.transform.GetComponent<Rigidbody>();

		SKRaudiosource = audio1.GetComponent<AudioSource>();

		rulStartAngle = rul.transform.localRotation;
		
		locrotpribTh = pribTh.transform.localRotation;
		locrotpribSp = pribSp.transform.localRotation;
		locrotpribBnz = pribBnz.transform.localRotation;

		camstartrot = campos.transform.localRotation;

		kolvobnz = save_progress.bnz;
	}
	

	public Text speedtextui;
	public Text obortextui;
	
	
	public GameObject camL, camR, otrazh;
	
	public GameObject CarCanvas;
	
	
	void Update () 
	{
		realsp = SKRrealspeed.spe;

	Hor = control.H;
	Ver = control.V;
	Sp = control.Spac;

	// Average driven-wheel speed; reversing makes it negative, and the reverse rpm and braking
	// checks rely on that sign.
	srspd = sumspdprivwhs/nbsprivwhs;

//авто передачи.
		if(autogear)
		{
//когда стояли		
			if(gear == 1)
			{
				if(Ver > 0 && !Sp) gear ++;
				if(Ver < 0 && !Sp) gear --;
			}
			
			
			if(gear > 1)
			{
				// Shifts up above 3500 rpm once speed passes the threshold for this ratio; with
				// gearRatio 2 that is 3200/(2*45), about 35.6 km/h. Shifts down below 1750 rpm and
				// under 1900/(ratio*45), but never below first gear.
				if(obor1 > 3500 && 3200/(gearRatio[gear]*45) < realsp && gear != gearRatio.Length-1) gear ++;
				if(obor1 < 1750 &&  1900/(gearRatio[gear]*45) > realsp && gear != 2) gear --;
//когда нажали вниз и поехали назад				
				if(gear == 2 && Ver <= 0 && realsp == 0) gear --;
			}
			
			if(gear == 0)
			{
				// Reverse returns to neutral once the car rolls forward, or when it stands still
				// with no input.
				if(Mathf.RoundToInt(srspd) > 0 ) gear ++;
//если нажали на кнопку вниз с остановки
				if(realsp == 0 && Ver == 0) gear ++;
			}
		}
//не авто передачи		
		else
		{
			// Manual shifting keeps the index between 0 and the last ratio.
			if(control.GearUp && gear != gearRatio.Length-1) gear ++;
			if(control.GearDown && gear != 0) gear --;
		}
		
		
		if(gear >= 2)
		{
			geartextui.text = ""+(gear-1);
		}else if(gear == 1)
		{
			geartextui.text = "N";
		}else
		{
			geartextui.text = "R";
		}
		
		

	//включение  выключение интерфейса
		if(menupause.onoff == 0)
			{
				CarCanvas.SetActive(true);
			}else
			{
				CarCanvas.SetActive(false);
			}
//engine////////////////////////////////////////////
		if(engwork)
		{
			
//moment////////////////////////////
			if(obor > 0 && obor <= 4000)
			{
				// Torque multiplier rises linearly with rpm: at 1000 rpm and gearRatio 3 it is
				// (3000/6000)*4 = 2. It stays at ratio+1 between 4000 and 4500 rpm, then falls
				// 0.1% per rpm and reaches zero at 5500.
				moment = ((obor+2000)/6000)*(gearRatio[gear]+1);
			}
				
			if(obor > 4000 && obor < 4500)
			{
				moment = 1.0f*(gearRatio[gear]+1);
			}
				
			if(obor >= 4500)
			{
				moment = (1-(obor-4500)*0.001f)*(gearRatio[gear]+1);
			}
			
			if(moment < 0) moment = 0;
//moment////////////////////////////		  
		  
//if  gear change
			if(lastgear != gear)
			{
				// Each shift resets rpm to idle, and leaving any gear but neutral starts the
				// torque cut.
				obor = 1000;
				
				if(lastgear != 1) 
				{
					perekl = true;
					timeperekl = perekltimer;
				}
				lastgear = gear;
			}
			
			if(perekl) timeperekl -= Time.deltaTime;
			if(timeperekl <= 0)
			{
				perekl = false;
				timeperekl = 0;
			}
//if  gear change			
			
			
			
			
//передача 1			
		if(gear == 1)	
		{
			mottorq = 0;
//если нажата кнопка газа или назад			
			if(Ver != 0f && obor < 5500 && Brakeonoff != 1) obor += Time.deltaTime * 5500;
//если отпустили кнопку			
			if(Ver == 0 && obor > 1000)	obor -= Time.deltaTime * 4000;
//если идет разгон то минимум обор 1000			
			if(engwork)
			{
				if(obor < 1000) obor += Time.deltaTime * 4000;
			}else// иначе 0
			{
				obor = 0;
			}
		}
		
		
//передача 2 и выше. крутящий момент двигателя = мощность * газ * момент от оборотов
		if(gear > 1)
		{
			if(Brakeonoff != 1) if(!perekl) mottorq = mot  * Ver * moment; else mottorq = 0;
			// In gear rpm is tied to wheel speed; srspd 10 with gearRatio 3 gives 10*3*45 = 1350
			// rpm.
			obor = srspd * gearRatio[gear] * 45 ; //расчет обор через скорость
		}
		
//Задняя передача
			if(gear == 0)
			{
				// With automatic gears the reverse key already gives a negative Ver, so the torque
				// is negative as it is. With manual gears the sign is flipped so that throttle
				// drives backwards. Reverse speed is negative, so rpm is negated to stay positive.
				if(Brakeonoff != 1) if(!perekl) if(autogear)mottorq = mot * Ver * moment;else mottorq = -mot * Ver * moment; else mottorq = 0;
				obor = srspd * gearRatio[gear] * 45 * -1; //расчет обор через скорость
			}
			
			
		}else// Иначе ничего.
		{
			moment	= 0;
			mottorq	= 0;
			obor 	= 0;
		}
		
		
		// A running engine never shows less than 1000 rpm, even at a standstill in gear.
		if(engwork && obor < 1000)
		{
			obor = 1000;
		}
		
		
		//обор		
		if(obor1 > obor)
			{
				obor1 -= Time.deltaTime * 4000;
				if(obor1 < obor) obor1 = obor;
			}
			
			if(obor1 < obor)
			{
				obor1 += Time.deltaTime * 4000;
				if(obor1 > obor) obor1 = obor;
			}
			
		if(menuoptions.rulen == 0)
		{		
			// Keyboard steering: a return force grows with the current angle and with speed,
			// capped at maxbackspeed, and it works against the hands' force. Example: strangl 10,
			// speed 10, forceback 0.05 gives 5; with Hor 1 and forcehands 20 the angle grows 15
			// degrees per second. While a key is held the angle still moves at least minpovorspeed
			// per second toward that key. With no key it drifts back toward centre at backspeed
			// per second.
			float backspeed = strangl*forceback*Mathf.Abs(SKRrealspeed.Speed);
			
			if(backspeed > maxbackspeed) backspeed = maxbackspeed;
			
			float turn = forcehands*Hor;
			
			if((turn - backspeed)  < minpovorspeed && Hor > 0)
			{
				strangl += Time.deltaTime*minpovorspeed;
			}else
			if((turn - backspeed)  > -minpovorspeed && Hor < 0)
			{
				strangl -= Time.deltaTime*minpovorspeed;
			}else
			{
				strangl += (turn - backspeed) * Time.deltaTime;
			}
			
			
			if(strangl > str) strangl = str;
			if(strangl < -str) strangl = -str;
			
		}else
		{
			// Other steering modes set the angle straight from the input.
			strangl = str * Hor;
		}
		
		
		
		
		float tmp = 0;
		
		if(control.povor_cam == 1)
		{
			tmp = -60;
		}
		if(control.povor_cam == 2)
		{
			tmp = 60;
		}
		
		// Moves the head-turn offset toward ±60 or 0 by this fraction each frame; a value of 1
		// jumps there at once.
		last_povor_head += (tmp - last_povor_head) * last_povor_head_mnozh;
		
			campos.transform.localRotation = Quaternion.Euler(camstartrot.eulerAngles.x,camstartrot.eulerAngles.y+strangl*campovormnozh+last_povor_head,camstartrot.eulerAngles.z);
			
//торм		
		if(Brakeonoff == 1) 
		{
			// Brake torque starts at half of brk and rises 50 per second up to brk. Braking also
			// cuts engine torque.
			if(brktorq == 0) brktorq = brk/2;
			
			if(brktorq > brk) brktorq = brk; else brktorq +=  Time.deltaTime * 50; 
			
			
			mottorq = 0; 
		}else brktorq = 0;
		
		if(Sp) 
		{
			sptorq = spbrk;
			ruchn.SetActive(true);
		}else 
		{
			sptorq = 0;
			ruchn.SetActive(false);
		}
	
//звук двигателя
		if(engwork)
		{
			// Pitch rises with smoothed rpm: with zvukStepen 1.3, 4000 rpm gives 1 + 1*1.3 = 2.3.
			// glush passes the same value to the exhaust.
			zvukaccel = 1+(obor1/4000)*zvukStepen;
		}else
		{
			zvukaccel = 0;
		}
		
		Light();
		
		EngineSound();
		
		glush = zvukaccel;

	
		speedtextui.text = realsp + " km/h";
		obortextui.text = (int)(obor)+" rpm";
		
		Quaternion tmpRot = Quaternion.Euler(rulStartAngle.eulerAngles.x,rulStartAngle.eulerAngles.y, strangl*rulStepen);
		rul.transform.localRotation = tmpRot;
		

		// Fuel burn is proportional to rpm; 1000 rpm with rashodbnz 17 uses 0.034 litres per
		// second.
		kolvobnz -= obor1 * rashodbnz * 0.000002f * Time.deltaTime;
		
		
		if(kolvobnz < minkolvosignlamp)
		{
			bnzlamp.SetActive(true);
		}else
		{
			bnzlamp.SetActive(false);
		}
		
		bnztextui.text = (int)(kolvobnz+0.5f)+" liter";
		
		// Running dry stops the engine, and EngStart will not restart it while the tank is empty.
		if(kolvobnz < 0)
		{
			engwork = false;
			kolvobnz = 0;
		}
		
		// Refuelling is cancelled as soon as the engine runs or the car moves. Otherwise each
		// second adds SpeedZapravki litres, charges money for them, and stops at maxbnz.
		if(zapravl)
		{
			if(engwork) zapravl = false;
			
			if(realsp != 0) zapravl = false;
			
		}
		
		if(zapravl)
		{
			kolvobnz += consts.SpeedZapravki * Time.deltaTime;
			Money.klvmoney -= Time.deltaTime * consts.StoimBenzLitr * consts.SpeedZapravki;
			
			if(kolvobnz > maxbnz){ kolvobnz = maxbnz; zapravl = false;}
		}
		
		
		// In camera mode 4 only the side camera matching the head turn is on; in any other mode
		// both are off and otrazh is on.
		if(CamCar.zadcam == 4 )
		{
			if(control.povor_cam == 2)
			{
				camL.SetActive(false);
				camR.SetActive(true);
				otrazh.SetActive(false);
			}else
			{
				camL.SetActive(true);
				camR.SetActive(false);
				otrazh.SetActive(false);
			}
		}else
		{
			camL.SetActive(false);
			camR.SetActive(false);
			otrazh.SetActive(true);
		}
		
		
//включить движок
	if(control.switch_startengine == 1)
	{
		control.switch_startengine = 0;
		EngStart();
	}	
		
	}//Update
	
	
	/// <summary>
	/// Decides braking from input against direction of travel, so the reverse key brakes the car
	/// while it moves forward and throttle brakes it while it moves backward. Because &amp;&amp;
	/// binds tighter than ||, the first test is either of two complete cases.
	/// </summary>
	void Light()
	{
		//лампочки стоп и заднего хода
		if(autogear)
		{
		//если едет вперед и нажал резко назад
		if(gear >= 1 && Ver < 0 &&  realsp != 0 ||
			Mathf.RoundToInt(srspd) < 0 && Ver > 0)
			{
				stopsign = true;
				Brakeonoff = 1;
				
			}else
			{
				if(gear == 0 && Ver > 0 && realsp != 0)
				{
					stopsign = true;
					Brakeonoff = 1;
					
				}else
				{
					stopsign = false;
					Brakeonoff = 0;
				}
				
				if(gear == 0)
				{
					zadsign = true;
				}else
				{
					zadsign = false;
				}
			}
		}else// ручные передачи
		{
			if(Ver < 0)
			{
				stopsign = true;
				Brakeonoff = 1;
				
			}else
			{
				stopsign = false;
				Brakeonoff = 0;
			}
				
			if(gear == 0)
			{
				zadsign = true;
			}else
			{
				zadsign = false;
			}
		}
		
		//остановка
		if(realsp == 0 && Ver == 0)
		{
			stopsign = true;
			Brakeonoff = 1;
		}
		
		
		//лампочки стоп	
		if(stopsign)
		{
			stop_off.SetActive(false);
			stop.SetActive(true);
		}else
		{
			stop_off.SetActive(true);
			stop.SetActive(false);
		}
		
		
		//лампочки заднего хода	
		if(zadsign)
		{
			zads_off.SetActive(false);
			zads.SetActive(true);
		}else
		{
			zads_off.SetActive(true);
			zads.SetActive(false);
		}
	}
	
	/// <summary>
	/// Pitch and volume both follow zvukaccel, and volume is louder only while throttle is applied
	/// without braking or a shift. Clearing the wheel sums here makes this call the end of the
	/// frame's use of them.
	/// </summary>
	void EngineSound()
	{
		SKRaudiosource.pitch = zvukaccel;
		if(Ver != 0 && !stopsign && !perekl)
		{
			audio1.GetComponent<AudioSource>().volume = 0.5f * zvukaccel;
		}else
		{
			SKRaudiosource.volume = 0.3f * zvukaccel;
		}
		
		//after sound
		sumspdprivwhs = 0;
		nbsprivwhs = 0;
	}
	
	/// <summary>
	/// Integer division makes size 25% of the height in steps of 100 pixels; a height of 1080 gives
	/// 10*25 = 250.
	/// </summary>
	void OnGUI()
	{
		if(Screen.width  != wight)
		{
			size = Screen.height/100*25;
			_spm = new Rect(Screen.width-size, 0, size, size);
			_thm = new Rect(Screen.width-size*2, 0, size, size);
			_strl1 = new Rect(Screen.width-size, 0, size, size);
			_strl2 = new Rect(Screen.width-size*2, 0, size, size);
			wight = Screen.width;
		}
		
		
		
		
		// Each needle turns about its local z from its start rotation by value times its
		// multiplier.
		Quaternion tmpRot = Quaternion.Euler(locrotpribTh.eulerAngles.x,locrotpribTh.eulerAngles.y, locrotpribTh.eulerAngles.z+obor1*pribThMnozh);
		pribTh.transform.localRotation = tmpRot;
		
		tmpRot = Quaternion.Euler(locrotpribSp.eulerAngles.x,locrotpribSp.eulerAngles.y, locrotpribSp.eulerAngles.z+realsp*pribSpMnozh);
		pribSp.transform.localRotation = tmpRot;
		
		tmpRot = Quaternion.Euler(locrotpribBnz.eulerAngles.x,locrotpribBnz.eulerAngles.y, locrotpribBnz.eulerAngles.z+kolvobnz*pribBnzMnozh);
		pribBnz.transform.localRotation = tmpRot;
	}
	
	public void GearUp()
	{
		if(gear != gearRatio.Length-1) gear ++;
	}

	public void GearDown()
	{
		if(gear != 0) gear --;
	}
	
	

	/// <summary>
	/// Toggles the engine on or off, but only while there is fuel.
	/// </summary>
	public void EngStart()
	{
		if(kolvobnz > 0) engwork = !engwork;
	}

	
}
