/*
 * Runs the in-game pause menu, using the static onoff as its state. 0 means playing, 1 is the
 * pause list, and 2, 3 and 10 are confirmation screens for leaving to level 1, the repair-station
 * move and quitting. Escape or the resume button toggles pausing through OpenPause and ClosePause,
 * which change time scale, audio, the pause panel, the minimap and the banner together. Leaving
 * either sets loadskr.level at once or, when timeAd.timeAdmob is below 0, first runs a timed wait
 * during which a ready full-screen ad is shown.
 */
using UnityEngine;

public class menupause : MonoBehaviour {
    public GUISkin customSkin;
    int wight = 0, size = 1;

    /// <summary>
    /// Any nonzero onoff counts as paused for the Escape key, so Escape on a confirmation screen
    /// closes the pause entirely.
    /// </summary>
    public static int onoff = 0;
    public GameObject Player1;

    public GUISkin gs;

    public GameObject camera1;

    public bool load;
    public minimap go_minimap;
    public GameObject pausepanel;
    public Transform RepairStation;
    // Use this for initialization
    void Start () {
	
	}
	/// <summary>
	/// Seconds left in the wait that starts once load is set; it counts down only while load is
	/// true.
	/// </summary>
	public float time = 5;
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (onoff == 0)
            {
                OpenPause();

            }
            else
            {
                ClosePause();
            }
        }
    }
    void OnGUI () {
        if (Screen.width != wight) {

            // Same integer sizing as the options menu: a 1080-pixel-high screen gives size 250.
            size = Screen.height / 100 * 25;
            wight = Screen.width;
            customSkin.button.fontSize = Mathf.RoundToInt(size * 0.25f);
            customSkin.label.fontSize = Mathf.RoundToInt(size * 0.25f);
        }

        GUI.skin = customSkin;
        // All pause screens are skipped while loadskr.loading is set, but the load countdown below
        // runs either way.
        if (!loadskr.loading) { 
        if (onoff == 1)
        {
            // Buttons 2 * size wide run down the left edge; the last one is at +1 size, so the row
            // at +0.5 size stays empty.
            if (GUI.Button(new Rect(0, (Screen.height / 2) - 1f * size, 2 * size, 0.5f * size), languages.textstr[3]))
            {

                ClosePause();

            }
            if (GUI.Button(new Rect(0, (Screen.height / 2) - 0.5f * size, 2 * size, 0.5f * size), languages.textstr[19]))
            {

                onoff = 2;

            } if (GUI.Button(new Rect(0, (Screen.height / 2) - 0f * size, 2 * size, 0.5f * size), languages.textstr[41]))
            {

                onoff = 3;

            }

            if (GUI.Button (new Rect (0, (Screen.height / 2) + 1f * size, 2 * size, 0.5f * size), languages.textstr[5])) {
					
				onoff = 10;

			}

        }

        if (onoff == 2)
        {

            GUI.Label(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[16]);


            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[0])) {
                // Confirming unpauses audio and hides the banner; when timeAd.timeAdmob is below 0
                // the wait below begins, and otherwise level 1 is requested at once while
                // Time.timeScale is still 0.
                onoff = 0;
                AudioListener.pause = false;

                Admanager.instance.HideBanner();
                if (timeAd.timeAdmob < 0f)
                {
                    load = true;
                    Time.timeScale = 1;
                }
                else
                {
                    loadskr.level = 1;
                }
            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[1]))
            {
                onoff = 1;

            }

        }
        if(onoff==3)
        {

            GUI.Label(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[16]);


            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[0]))
            {
                // The car is moved before ClosePause brings time scale back to 1, so it resumes
                // from the repair station.
                Call911();
                ClosePause();

            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[1]))
            {
                onoff = 1;

            }
        }
        if (onoff == 10)
        {

            GUI.Label(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[16]);


            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[0]))
            {
                Application.Quit();

            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[1])) {
                onoff = 1;

            }

        }
        }
        if (load)
        {
            // This relies on timeScale having been set back to 1 above; at 0, deltaTime stays 0
            // and time never falls. OnGUI runs several times a frame; the time is counted once, at
            // the repaint.
            if (time > 0)
            {
                if (Event.current.type == EventType.Repaint) time -= Time.deltaTime;
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "WAIT...");
                // This is checked on every OnGUI call during the wait; setting timeAd.timeAdmob to
                // 60 after an ad means a later leave skips the wait until that value is below 0
                // again.
                if (Admanager.instance.FullScreenAdReady())
                {
                    Admanager.instance.ShowFullScreenAd();
                    timeAd.timeAdmob = 60;
                }
            }
            else
            {
                loadskr.level = 1;
            }
        }
    }
    public void OpenPause()
    {
        onoff = 1;
        // Time scale 0 halts physics and deltaTime-based motion; ClosePause undoes each effect set
        // here.
        Time.timeScale = 0;
        AudioListener.pause = true;
        go_minimap.OpenMap();
        pausepanel.SetActive(true);
        Admanager.instance.RequestBanner();
    }

    public void ClosePause()
    {
        onoff = 0;
        Time.timeScale = 1;
        AudioListener.pause = false;
        go_minimap.OpenMap();
        pausepanel.SetActive(false);
        Admanager.instance.HideBanner();
    }

    /// <summary>
    /// Gets the car from the CamCar component on this object and moves it to RepairStation's
    /// position and rotation. It charges 2000 from Money.klvmoney, stops the car, and raises
    /// kolvobnz to at least 20 and hp to at least 10, so kolvobnz 5 becomes 20 while 35 stays 35.
    /// </summary>
    public void Call911()
    {
        transform.GetComponent<CamCar>().car.transform.position=RepairStation.position;
        transform.GetComponent<CamCar>().car.transform.rotation = RepairStation.rotation;
        Money.klvmoney -= 2000;
        transform.GetComponent<CamCar>().car.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
        if (transform.GetComponent<CamCar>().car.GetComponent<engine>().kolvobnz < 20)
        {
            transform.GetComponent<CamCar>().car.GetComponent<engine>().kolvobnz = 20f;
        }
        if (transform.GetComponent<CamCar>().car.GetComponent<crush>().hp < 10)
        {
            transform.GetComponent<CamCar>().car.GetComponent<crush>().hp = 10f;
        }
    }
}
