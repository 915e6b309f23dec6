/*
 * Shows the refuelling buttons while a player-tagged car stands still in this trigger and passes
 * them the car; moving or leaving hides them.
 */
using UnityEngine;

public class Zapravka : MonoBehaviour 
{
    public GameObject Buttons;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (other.gameObject.GetComponent<realspeed>().spe == 0)
            {
                Buttons.SetActive(true);
                Buttons.GetComponent<ZapravkaButton>().PlayerCar = other.gameObject;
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
