/*
 * A trigger volume. While an object tagged "Player" stays inside, it reads control.povor: 0 sets
 * P, 1 sets L, 2 sets R, and any other value clears all three. Leaving clears all three. The turn
 * scripts read these flags to hold bots.
 */
using UnityEngine;

public class bot_playertrigger : MonoBehaviour {
    public bool L;
    public bool P;
    public bool R;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// This runs every physics step while the player is inside, so the flags follow povor as it
    /// changes.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (control.povor == 0) {
                P = true;
                L = R = false;
            } else if (control.povor == 1) {
                L = true;
                P = R = false;
            } else if (control.povor == 2) {
                R = true;
                P = L = false;
            } else {
                L = P = R = false;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            L = P = R = false;
        }
    }
}
