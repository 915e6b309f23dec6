/*
 * Loads seven saved settings at Awake from a text file in the persistent data folder, one value
 * per line. If the file is missing or does not have exactly seven lines, it is recreated with
 * defaults. It then draws an immediate-mode settings menu, and the static ind chooses which screen
 * is shown. Buttons either change ind or cycle a setting, and edits stay in the static fields
 * until a save button rewrites the file. A back button re-reads the file and so drops unsaved
 * edits. Every read and write uses one order: quallvl, reflect, languages.lang, bots, water, sfps,
 * rulen.
 */
using UnityEngine;
using UnityEngine.UI;

using System.IO;


public class menuoptions : MonoBehaviour {

	public GUISkin customSkin;
	/// <summary>
	/// wight holds the screen width the layout was last computed for; it starts at 0, so the first
	/// OnGUI always computes size, the base unit every rectangle and font is scaled from.
	/// </summary>
	int wight = 0, size = 1;
    /// <summary>
    /// Static, so the values are shared by all instances and survive scene loads; ind picks the
    /// screen: 0 closed, 1 main list, 2 graphics settings, 3 the rulen setting, 4 new-save
    /// confirmation, 5 external links, 6 quit confirmation.
    /// </summary>
    public static int ind, quallvl, reflect, bots, water, sfps
                    ,rulen;

    /// <summary>
    /// When true, screen 0 shows a corner button that opens the menu, and the other screens get a
    /// full-screen backdrop box.
    /// </summary>
    public bool garage;

    /// <summary>
    /// Line count of the settings file found during Awake; only a count of exactly 7 lets the file
    /// be read as it is.
    /// </summary>
    public int i = 0;



    // Use this for initialization
    void Awake () {
        // One line is read before the loop, so each pass that found a non-null line adds one: a
        // 7-line file gives i = 7, and an empty file leaves i at 0.
        if (System.IO.File.Exists(Application.persistentDataPath + "/option.solvaro"))
        {
            string line;
            StreamReader filecounter = new StreamReader(Application.persistentDataPath + "/option.solvaro");
            line = filecounter.ReadLine();
            while (line != null)
            {
                line = filecounter.ReadLine();
                i++;
            }
            filecounter.Close();
        }

        // A missing file, or one with any other line count, is deleted and rewritten with
        // defaults, so the seven reads below never run past the end; a line that is present but
        // not numeric still makes Convert.ToInt16 throw in either branch.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/option.solvaro") || i!=7)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/option.solvaro"))
            {
                File.Delete(Application.persistentDataPath + "/option.solvaro");
            }

            // File.Create leaves an empty file, and its stream must be closed before StreamWriter
            // opens the same path.
            FileStream stream = File.Create(Application.persistentDataPath + "/option.solvaro");
            stream.Close();
            StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/option.solvaro");
            // Defaults are written in the fixed order; the trailing comments name the field each
            // line is read back into.
            writer.WriteLine(2);//quallvl
            writer.WriteLine(2);//reflect
            writer.WriteLine(0);//lang
            writer.WriteLine(1);//bots
            writer.WriteLine(1);//water
            writer.WriteLine(0);//sfps
            writer.WriteLine(0);//rule
            writer.Close();
            // The defaults are read back the same way an existing file is, so both branches set
            // the fields only from the file.
            StreamReader SAVE_FILEoption = new StreamReader(Application.persistentDataPath + "/option.solvaro");
            quallvl = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            reflect = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            // The language index lives in the languages class but is stored as the third line
            // here, so every save must write it back in that slot.
            languages.lang = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            bots = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            water = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            sfps = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            rulen= System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            // Only quallvl takes effect here; the other values are just kept in the static fields.
            QualitySettings.SetQualityLevel(quallvl);
            SAVE_FILEoption.Close();
        }
        else
        {
            StreamReader SAVE_FILEoption = new StreamReader(Application.persistentDataPath + "/option.solvaro");
            quallvl = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            reflect = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            languages.lang = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            bots = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            water = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            sfps= System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            rulen= System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
            QualitySettings.SetQualityLevel(quallvl);
            SAVE_FILEoption.Close();
        }
    }
	
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// The ind seen on the previous OnGUI call, so the banner request below fires only when ind
    /// changes, not on every call.
    /// </summary>
    int lastind=-1;
    void OnGUI () {
        if (Screen.width != wight) {

				// Integer division truncates before scaling: a 1080-pixel-high screen gives 1080 /
				// 100 = 10, so size = 250; a height under 100 gives size 0. Only width is checked,
				// so a change in height alone keeps the old size.
				size = Screen.height / 100 * 25;
				wight = Screen.width;
				// The font sizes are written into the customSkin asset itself, a quarter of size:
				// 62.5 rounds to 62, because Mathf.RoundToInt rounds halves to even.
				customSkin.button.fontSize = Mathf.RoundToInt (size * 0.25f);
				customSkin.label.fontSize = Mathf.RoundToInt (size * 0.25f);
		}
			GUI.skin = customSkin;
		// A banner is requested only when ind leaves 0: going from 0 to 1 requests one, while 1 to
		// 2 or 2 to 1 does not, because lastind is then nonzero.
		if(lastind != ind)
        {
            if(lastind==0)
            {
                Admanager.instance.RequestBanner();
            }
            lastind = ind;
        }

        // The corner button shows only at screen 0 while nothing is loading; at any other screen,
        // or while loading, an empty full-screen box is drawn first, so it sits behind the menu
        // buttons drawn after it.
        if (garage)
        {
                if (ind == 0 && !loadskr.loading)
                {
                    if (GUI.Button(new Rect(Screen.width - size, 0, size, size), languages.textstr[2]))
                    {
                        ind = 1;
                    }
                }
                else
                {
                    GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
                }
        }
        // The main list stacks six buttons on half-size rows; with size 250 and height 1080 their
        // tops are at 290, 415, 540, 665, 790 and 915. Each step of 125 equals the button height,
        // so the buttons touch without overlapping.
        if(ind==1)
        {
            if (GUI.Button (new Rect ((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[3])) {
				ind = 0;
                // Closing the menu hides the banner that was requested when ind left 0.
                Admanager.instance.HideBanner();
			}
			if (GUI.Button (new Rect ((Screen.width - 4 * size) / 2, ((Screen.height - 1 * size) / 2), 4 * size, 0.5f * size), languages.textstr[4])) {
				ind = 2;

			}

			if (GUI.Button (new Rect ((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[29])) {
				ind = 3;
			}

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height + 1 * size) / 2), 4 * size, 0.5f * size), languages.textstr[40])) {
                ind = 4;
            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height + 2 * size) / 2), 4 * size, 0.5f * size), languages.textstr[25])) {
                ind = 5;
            }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height + 3 * size) / 2), 4 * size, 0.5f * size), languages.textstr[5]))
            {
                ind = 6;
            }
        }
        // The graphics screen has two columns of cycling buttons, the left ending at the centre
        // line and the right starting there. Before each button, name is rebuilt from that
        // button's value. A value outside the mapped range keeps the previous button's name, or an
        // empty one for quallvl.
        if (ind == 2) {
			string name=string.Empty;
			if(quallvl==0)
			{
				name=languages.textstr[6];

			}
			if(quallvl==1)
			{
				name=languages.textstr[7];

			}
			if(quallvl==2)
			{
				name=languages.textstr[8];

			}
			if(quallvl==3)
			{
				name=languages.textstr[9];

			}
			if(quallvl==4)
			{
				name=languages.textstr[10];

			}
			if(quallvl==5)
			{
				name=languages.textstr[11];

			}
			// A click adds one and wraps, so quallvl 5 becomes 6 and is reset to 0; a negative
			// value loaded from the file also becomes 0 on its next click.
			if (GUI.Button (new Rect (Screen.width / 2 - 3.5f * size, (Screen.height - 2 * size) / 2, 3.5f * size, 0.5f * size), languages.textstr[12] + name)) {
				quallvl++;
				if (quallvl < 0) quallvl = 0;
				if (quallvl > 5) quallvl = 0;
			}
			if(reflect==0)
			{
				name=languages.textstr[7];

			}
			if(reflect==1)
			{
				name=languages.textstr[8];

			}
			if(reflect==2)
			{
				name=languages.textstr[9];

			}
			if(reflect==3)
			{
				name=languages.textstr[10];

			}
			if(reflect==4)
			{
				name=languages.textstr[11];

			}
			// The same add-and-wrap rule cycles reflect through 0 to 4, bots and water through 0
			// to 2, and sfps through 0 and 1.
			if (GUI.Button (new Rect (Screen.width / 2 - 3.5f * size, (Screen.height - 1 * size) / 2, 3.5f * size, 0.5f * size), languages.textstr[13] + name)) {
				reflect++;
				if (reflect < 0) reflect = 0;
				if (reflect > 4) reflect = 0;
			}
			if(bots==0)
			{
				name=languages.textstr[22];

			}
			if(bots==1)
			{
				name=languages.textstr[23];

			}
			if(bots==2)
			{
				name=languages.textstr[24];

			}
			if (GUI.Button (new Rect (Screen.width / 2 - 3.5f * size, (Screen.height) / 2, 3.5f * size, 0.5f * size), languages.textstr[21] + name)) {
				bots++;
				if (bots < 0) bots = 0;
				if (bots > 2) bots = 0;
			}
			if(water==0)
			{
				name=languages.textstr[7];

			}
			if(water==1)
			{
				name=languages.textstr[9];

			}
			if(water==2)
			{
				name=languages.textstr[10];

			}
			if (GUI.Button (new Rect (Screen.width / 2, (Screen.height - 2 * size) / 2, 3.5f * size, 0.5f * size), languages.textstr[35] + name)) {
				water++;
				if (water < 0) water = 0;
				if (water > 2) water = 0;
			}
			if(sfps==0)
			{
				name=languages.textstr[1];

			}
			if(sfps==1)
			{
				name=languages.textstr[0];

			}
			if (GUI.Button (new Rect (Screen.width / 2, (Screen.height - 1 * size) / 2, 3.5f * size, 0.5f * size), languages.textstr[36] + name)) {
				sfps++;
				if (sfps < 0) sfps = 0;
				if (sfps > 1) sfps = 0;
			}

			// (Screen.height - -2 * size) / 2 is (height + 2 * size) / 2, 790 in the 1080-pixel
			// example, just below the setting rows. Save writes all seven lines, including the
			// unchanged language and rulen, then applies the quality level and returns to the main
			// list.
			if (GUI.Button (new Rect ((Screen.width - 4 * size) / 2, (Screen.height - -2 * size) / 2, 2 * size, 0.5f * size), languages.textstr[14])) {
				StreamWriter SAVE_FILEoption = new StreamWriter (Application.persistentDataPath + "/option.solvaro");
				SAVE_FILEoption.WriteLine (quallvl);
				SAVE_FILEoption.WriteLine (reflect);
				SAVE_FILEoption.WriteLine (languages.lang);
				SAVE_FILEoption.WriteLine (bots);
				SAVE_FILEoption.WriteLine (water);
				SAVE_FILEoption.WriteLine (sfps);
                SAVE_FILEoption.WriteLine(rulen);
                SAVE_FILEoption.Close ();
				QualitySettings.SetQualityLevel(quallvl);
				ind = 1;


			}
			// Back re-reads the file, which discards every change to these static fields since the
			// last save; it expects the file to still hold the seven numeric lines Awake ensured.
			if (GUI.Button (new Rect (Screen.width / 2, (Screen.height - -2 * size) / 2, 2 * size, 0.5f * size), languages.textstr[15])) {
				StreamReader SAVE_FILEoption = new StreamReader (Application.persistentDataPath + "/option.solvaro");
				quallvl = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
				reflect = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
				languages.lang = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
				bots = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
				water = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
				sfps = System.Convert.ToInt16 (SAVE_FILEoption.ReadLine ());
                rulen= System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                QualitySettings.SetQualityLevel(quallvl);
				SAVE_FILEoption.Close ();
				ind = 1;

			}

		}
        // This screen has one button cycling rulen between 0 and 1, plus the same save and back
        // pair as the graphics screen, which also writes all seven values.
        if(ind==3)
        {
            string name = string.Empty;
            if (rulen == 0)
            {
                name = languages.textstr[31];

            }
            if (rulen == 1)
            {
                name = languages.textstr[32];

            }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[30] + name))
            {
                rulen++;
                if (rulen < 0) rulen = 0;
                if (rulen > 1) rulen = 0;
            }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - -2 * size) / 2, 2 * size, 0.5f * size), languages.textstr[14]))
            {
                StreamWriter SAVE_FILEoption = new StreamWriter(Application.persistentDataPath + "/option.solvaro");
                SAVE_FILEoption.WriteLine(quallvl);
                SAVE_FILEoption.WriteLine(reflect);
                SAVE_FILEoption.WriteLine(languages.lang);
                SAVE_FILEoption.WriteLine(bots);
                SAVE_FILEoption.WriteLine(water);
                SAVE_FILEoption.WriteLine(sfps);
                SAVE_FILEoption.WriteLine(rulen);
                SAVE_FILEoption.Close();
                QualitySettings.SetQualityLevel(quallvl);
                ind = 1;


            }
            if (GUI.Button(new Rect(Screen.width / 2, (Screen.height - -2 * size) / 2, 2 * size, 0.5f * size), languages.textstr[15]))
            {
                StreamReader SAVE_FILEoption = new StreamReader(Application.persistentDataPath + "/option.solvaro");
                quallvl = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                reflect = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                languages.lang = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                bots = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                water = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                sfps = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                rulen = System.Convert.ToInt16(SAVE_FILEoption.ReadLine());
                QualitySettings.SetQualityLevel(quallvl);
                SAVE_FILEoption.Close();
                ind = 1;

            }

        }
        // The confirmation screens share one layout: a label, a confirm button, and a cancel
        // button that goes back to the main list.
        if (ind == 4)
        {

            GUI.Label(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[16]);


            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[0])) {
                // Starts a new save through save_progress, then returns to the main list.
                save_progress.NewSave();
                ind = 1;

            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[1])) {
                ind = 1;

           }

        }
        // Each of the five buttons opens an external page through Application.OpenURL and leaves
        // ind unchanged.
        if(ind==5)
        {
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 3 * size) / 2, 4 * size, 0.5f * size), languages.textstr[26]))
            {
                Application.OpenURL("https://vk.com/sampledev");

         }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[27]))
            {
                Application.OpenURL("https://www.facebook.com/sampledev");

         }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[37]))
            {
                Application.OpenURL("https://twitter.com/sampledev");

            }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[38]))
            {
                Application.OpenURL("https://www.youtube.com/channel/sampledev");

            }
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height + 1 * size) / 2), 4 * size, 0.5f * size), languages.textstr[39]))
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=sampledev");

            }

            // This button sits at (height + 2.5 * size) / 2, half a row below where the next row
            // would be, which leaves a visible gap above it.
            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height + 2.5f * size) / 2), 4 * size, 0.5f * size), languages.textstr[15]))
            {
                ind = 1;

            }
        }
        if (ind == 6)
        {
            
            GUI.Label(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 2 * size) / 2, 4 * size, 0.5f * size), languages.textstr[16]);


            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, (Screen.height - 1 * size) / 2, 4 * size, 0.5f * size), languages.textstr[0]))
            {
                // Application.Quit closes a built player; in the editor it does nothing, so the
                // menu stays on this screen.
                Application.Quit();

            }

            if (GUI.Button(new Rect((Screen.width - 4 * size) / 2, ((Screen.height) / 2), 4 * size, 0.5f * size), languages.textstr[1]))
            {
                ind = 1;

            }

        }
    }
}
