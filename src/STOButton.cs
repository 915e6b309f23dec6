/*
 * Repairs the stored car to 100 hp and charges for each missing point: at hp 65 it pays 35 times
 * consts.StoimRemont.
 */
using UnityEngine;

public class STOButton : MonoBehaviour 
{
    public GameObject PlayerCar;

    public void STOwork()
    {
        float smin = 100 - PlayerCar.GetComponent<crush>().hp;
        PlayerCar.GetComponent<crush>().hp = 100;
        Money.klvmoney = Money.klvmoney - smin * consts.StoimRemont;
    }
}
