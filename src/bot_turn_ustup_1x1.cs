/*
 * Each frame sets its own pointNext's stop. It is true when any listed point has a positive
 * zanyat, or when either player trigger shows P or L; R on those triggers is not checked.
 */
using UnityEngine;

public class bot_turn_ustup_1x1 : MonoBehaviour {
	public pointNext[] ifzanyatstop;
	public bot_playertrigger left_player_trigger;
	public bot_playertrigger right_player_trigger;
	pointNext me;

	// Use this for initialization
	void Start () {
		me = gameObject.GetComponent<pointNext>();
	}

	// Update is called once per frame
	void Update () {
		me.stop = check();
	}

	bool check() {
		for (int i = 0; i < ifzanyatstop.Length; i++) {
			if (ifzanyatstop[i].zanyat > 0) {
				return true;
			}
		}

		if (left_player_trigger.P || left_player_trigger.L) {
			return true;
		}

		if (right_player_trigger.P || right_player_trigger.L) {
			return true;
		}

		return false;
	}
}
