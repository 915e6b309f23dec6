/*
 * Sets this point's stop each frame so bots wait before a turn across one other path. The wait
 * comes from a bot heading to vstr_end, or to a vstr_start that is not stopped, or from the player
 * going straight in player_trigger.
 */
using UnityEngine;

public class bot_turnleft1x1 : MonoBehaviour {

    public pointNext vstr_end;
    public pointNext vstr_start;
    public pointNext vstr_turn;
    public bot_playertrigger player_trigger;
    public bool checkvstrturn = true;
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
        //vstrturn
        if (checkvstrturn)
        {
            // With checkvstrturn on, the wait is skipped while vstr_turn has a non-zero zanyat.
            if (vstr_end.zanyat > 0 || (vstr_start.zanyat > 0 && vstr_start.stop == false))
            {
                if (vstr_turn.zanyat == 0)
                {
                    return true;
                }
            }
        }
        else {
            if (vstr_end.zanyat > 0 || (vstr_start.zanyat > 0 && vstr_start.stop == false))
            {
                return true;
            }
        }
        //player
        if (player_trigger.P && vstr_start.stop == false)
        {
            return true;
        }

        return false;
    }
}
