/*
 * Each press flips the stored car's engine zapravl flag, switching refuelling on or off.
 */
using UnityEngine;

public class ZapravkaButton : MonoBehaviour 
{
    public GameObject PlayerCar;

    public void ZapravlBenz() 
    {
        PlayerCar.GetComponent<engine>().zapravl = !PlayerCar.GetComponent<engine>().zapravl;
    }

}
