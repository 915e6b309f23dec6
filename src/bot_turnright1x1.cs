/*
 * Sets this point's stop each frame. It is true when either vstr point has a positive zanyat,
 * whether or not vstr_start is stopped, or when player_trigger shows P.
 */
using UnityEngine;

public class bot_turnright1x1 : MonoBehaviour {

    public pointNext vstr_end;
    public pointNext vstr_start;
    public bot_playertrigger player_trigger;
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
            if (vstr_end.zanyat > 0 || vstr_start.zanyat > 0)
            {
                return true;
            }

        //player
        if (player_trigger.P)
        {
            return true;
        }

        return false;
    }
}
