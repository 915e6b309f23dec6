/*
 * Fills an order summary panel with several labels. The receiving Sklad gives its town, point and
 * window, and based.zakaz_st gives the starting ones. The distance, type, damage, weight and cost
 * come from the order fields kept on Sklads. EndZakaz hands completion to based.EndZakaz and then
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class endzakazmenu : MonoBehaviour
{
    public Sklads based;
    public Text textopen;
    public Text textstart;
    public Text textdistan;
    public Text texttype;
    public Text textdamage;
    public Text textves;
    public Text textcost;

    public void UpdateText(Sklad skl)
    {
        textopen.text = based.towns[skl.ntown] + "  Point №" + skl.npunkt + "  Window №" + skl.nokno;
        textstart.text = based.towns[based.zakaz_st.ntown] + "  Point №" + based.zakaz_st.npunkt + "  Window №" + based.zakaz_st.nokno;
        textdistan.text = "" + (int)based.zakaz_distan + " m";
        texttype.text = based.types[based.zakaz_type];
        // damages is indexed by zakaz_type, the same index used for types.
        textdamage.text = based.damages[based.zakaz_type] + "%";
        textves.text = based.zakaz_ves + "kg";
        textcost.text = based.zakaz_cost + "$";
        // Runs only after every label has been written from the current order values.
        skl.GetNewZakaz();
    }

    public void EndZakaz()
    {
        based.EndZakaz();
        gameObject.SetActive(false);
    }
}
