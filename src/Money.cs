/*
 * Replaces the static klvmoney with save_progress.money at Start, then shows it as dollars every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public static float klvmoney = 100000;
    public Text TextMoney;

    void Start()
    {
        klvmoney = save_progress.money;
    }

    // Update is called once per frame
    void Update()
    {
        // The long cast drops the fraction, so 1234.9 is shown as 1234$.
        TextMoney.text = (long)klvmoney + "$";
    } 
}
