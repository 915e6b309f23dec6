/*
 * Writes check() into this point's stop each frame, so bots here wait for the paths they would
 * cross. A wait is forced by traffic on the right, by traffic on the left, or by the player going
 * straight in player_trigger.
 */
using UnityEngine;

public class bot_turnleft : MonoBehaviour {

    public pointNext vstr_left_end;
    public pointNext vstr_left_start;
    public pointNext vstr_right_end;
    public pointNext vstr_right_start;
    public pointNext vstr_turn;
    public bot_playertrigger player_trigger;
    public bool checkright = true;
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
        //right
        if (checkright)
        {
            // Wait if a bot is heading to vstr_right_end, or to a vstr_right_start that is not
            // itself stopped.
            if (vstr_right_end.zanyat > 0 || (vstr_right_start.zanyat > 0 && vstr_right_start.stop == false))
            {
                return true;
            }
        }
        //vstrturn
        if (checkvstrturn)
        {
            // This is the same test on the left side. With checkvstrturn on, the wait is skipped
            // while vstr_turn has a non-zero zanyat.
            if (vstr_left_end.zanyat > 0 || (vstr_left_start.zanyat > 0 && vstr_left_start.stop == false))
            {
                if (vstr_turn.zanyat == 0)
                {
                    return true;
                }
            }
        }
        else
        {
            if (vstr_left_end.zanyat > 0 || (vstr_left_start.zanyat > 0 && vstr_left_start.stop == false))
            {
                return true;
            }
        }
        //player
        if (player_trigger.P && vstr_left_start.stop == false)
        {
            return true;
        }

        return false;
    }
}
