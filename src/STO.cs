/*
 * Shows a set of buttons while a player-tagged car stands still inside this trigger, and hands
 * those buttons the car to act on.
 */
using UnityEngine;

public class STO : MonoBehaviour 
{
    public GameObject Buttons;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // Any nonzero spe hides the buttons, so they show only while the car is fully stopped.
            if (other.gameObject.GetComponent<realspeed>().spe == 0)
            {
                Buttons.SetActive(true);
                Buttons.GetComponent<STOButton>().PlayerCar = other.gameObject;
            }
            else
            {
                Buttons.SetActive(false);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            Buttons.SetActive(false);
        }
    }
}
