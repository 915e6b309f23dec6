using UnityEngine;

/// <summary>
/// Keeps this point stopped while any of the listed points has a bot heading to it.
/// </summary>
public class bot_ifzanyat : MonoBehaviour {

    public pointNext[] ifzanyatstop;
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
        return false;
    }
}
