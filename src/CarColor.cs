using UnityEngine;
using System.IO;

/// <summary>
/// The garage's paint menu. ind 0 is closed, 1 picks colour 1 and 2 picks colour 2 from the
/// palette. The two palette indices are kept in carcolor.n4e; Read paints the car that spawn on
/// this object created last, in the garage and in the city.
/// </summary>
public class CarColor : MonoBehaviour {

	public static int ind;
	public static CarColor Instance;

	public Color[] colors;
	public int color1, color2;

	public GUISkin customSkin;
	int wight=0,size=1;

	void Awake () {
		Instance = this;
	}

	void OnGUI () {
		if (Screen.width != wight) {
			size = Screen.height / 100 * 25;
			wight = Screen.width;
		}
		GUI.skin = customSkin;
		// Only the garage shows the menu, and not behind the settings or the loading picture.
		if (Application.loadedLevel != 1 || menuoptions.ind != 0 || loadskr.loading) {
			return;
		}
		if (ind == 0) {
			if (GUI.Button (new Rect (0, Screen.height - 0.5f * size, 1.5f * size, 0.5f * size), languages.textstr[17])) {
				ind = 1;
			}
			if (GUI.Button (new Rect (1.5f * size, Screen.height - 0.5f * size, 1.5f * size, 0.5f * size), languages.textstr[18])) {
				ind = 2;
			}
		} else {
			// These arrows stand where movenumbcar's car arrows stand, which hide while a page is
			// open. Each step wraps around the palette, is saved and painted at once.
			int step = 0;
			if (GUI.Button (new Rect (0, (Screen.height - size) / 2, 0.5f * size, size), "<")) {
				step = -1;
			}
			if (GUI.Button (new Rect (Screen.width - 0.5f * size, (Screen.height - size) / 2, 0.5f * size, size), ">")) {
				step = 1;
			}
			if (step != 0) {
				if (ind == 1) {
					color1 = (color1 + step + colors.Length) % colors.Length;
				} else {
					color2 = (color2 + step + colors.Length) % colors.Length;
				}
				Write ();
				Read ();
			}
			if (GUI.Button (new Rect ((Screen.width - 2 * size) / 2, Screen.height - 0.5f * size, 2 * size, 0.5f * size), languages.textstr[14])) {
				ind = 0;
			}
		}
	}

	/// <summary>
	/// Loads the two indices, rebuilding the file with zeros when it is missing or not two lines,
	/// and paints every material named color1 or color2 on the last spawned car.
	/// </summary>
	public void Read () {
		int count = 0;
		if (File.Exists (Application.persistentDataPath + "/carcolor.n4e")) {
			StreamReader counter = new StreamReader (Application.persistentDataPath + "/carcolor.n4e");
			while (counter.ReadLine () != null) {
				count++;
			}
			counter.Close ();
		}
		if (count != 2) {
			color1 = 0;
			color2 = 0;
			Write ();
		}
		StreamReader reader = new StreamReader (Application.persistentDataPath + "/carcolor.n4e");
		color1 = System.Convert.ToInt16 (reader.ReadLine ());
		color2 = System.Convert.ToInt16 (reader.ReadLine ());
		reader.Close ();

		foreach (Renderer r in GetComponent<spawn> ().lastcar.GetComponentsInChildren<Renderer> ()) {
			foreach (Material m in r.materials) {
				if (m.name.StartsWith ("color1")) {
					m.color = colors[color1];
				}
				if (m.name.StartsWith ("color2")) {
					m.color = colors[color2];
				}
			}
		}
	}

	void Write () {
		StreamWriter writer = new StreamWriter (Application.persistentDataPath + "/carcolor.n4e");
		writer.WriteLine (color1);
		writer.WriteLine (color2);
		writer.Close ();
	}
}
