/*
 * Fills the offer panel from a Sklad's current order and, on acceptance, copies that order into
 * Sklads as the active one. UpdateText must run before AccessZakaz, because AccessZakaz only
 * copies the fields UpdateText computed.
 */
using UnityEngine;
using UnityEngine.UI;

public class openskladmenu : MonoBehaviour 
{
    public Sklads based;
    public Text textopen;
    public Text textfinish;
    public Text textdistan;
    public Text texttype;
    public Text textdamage;
    public Text textves;
    public Text textcost;

    public Sklad zakaz_st;
    public Sklad zakaz_fn;
    public float zakaz_distan;
    public int zakaz_type;
    public short zakaz_damage;
    public int zakaz_ves;
    public int zakaz_cost;

    public void UpdateText(Sklad skl)
    {
        zakaz_st = skl;

        textopen.text = based.towns[skl.ntown] + "  Point №" + skl.npunkt + "  Window №" + skl.nokno;
        zakaz_fn = skl.myzakaz.finish;
        textfinish.text = based.towns[skl.myzakaz.finish.ntown] + "  Point №" + 
            skl.myzakaz.finish.npunkt + "  Window №" + skl.myzakaz.finish.nokno;

        zakaz_distan = (skl.transform.position - skl.myzakaz.finish.transform.position).magnitude;
        textdistan.text = "" + (int)zakaz_distan + " m";
        zakaz_type = skl.myzakaz.type;
        texttype.text = based.types[skl.myzakaz.type];
        zakaz_damage = based.damages[skl.myzakaz.type];
        textdamage.text = based.damages[skl.myzakaz.type] + "%";
        zakaz_ves = skl.myzakaz.ves;
        textves.text = skl.myzakaz.ves + "kg";
        // All integer arithmetic: ves stays below 1500, so ves/3000 is 0 and weight never changes
        // the price. Example: distance 1234.7 gives 1234, damage 70 gives 1+35=36, and 1234*36*1/5
        // = 8884.
        zakaz_cost = ((int)zakaz_distan) * (1 + based.damages[skl.myzakaz.type]/2) * (1+skl.myzakaz.ves/3000)/5;
        textcost.text = zakaz_cost + "$";
    }

    public void AccessZakaz()
    {
        // Ignored while an order is already active, so only one delivery runs at a time.
        if (!based.EstZakaz)
        {
            based.EstZakaz = true;
            based.zakaz_st = zakaz_st;
            based.zakaz_fn = zakaz_fn;
            based.zakaz_distan = zakaz_distan;
            based.zakaz_type = zakaz_type;
            based.zakaz_damage = zakaz_damage;
            based.zakaz_ves = zakaz_ves;
            based.zakaz_cost = zakaz_cost;

            based.BuildWayToFinish();

            gameObject.SetActive(false);
            // The start point gets a fresh offer after acceptance; the values already copied into
            // Sklads stay as they are.
            zakaz_st.GetNewZakaz();
        }
    }
}
