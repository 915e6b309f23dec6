/*
 * Coordinates all delivery points and the single active order: it gathers every Sklad-tagged
 * object, hands out random orders, and holds the accepted order's copied values while EstZakaz is
 * true. Accepting calls BuildWayToFinish, which hides every point but the destination and routes
 * the minimap there; delivering calls EndZakaz, which restores the points, pays, saves and clears
 * the route. The types and damages tables share one index, the order's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sklads : MonoBehaviour
{
    public Sklad[] sklad;
    public int numstart;
    public int numfinish;
    public string[] types;
    public short[] damages;
    public string[] towns;
    public GameObject openbutton;
    public GameObject openEndZakazMenu;
    public bool openmenu;

    public GameObject prefZakaz;
    public GameObject parentprefZakaz;

    public GameObject cam;
    public Transform car;

    /// <summary>
    /// One generated offer: destination point, index into types and damages, and weight in kg drawn
    /// from 100 to 1499.
    /// </summary>
    [System.Serializable]
    public struct unitzakaz
    {
        public Sklad finish;
        public int type;
        public int ves;
    }

    public unitzakaz[] arrZakaz;

    public bool EstZakaz;
    public Sklad zakaz_st;
    public Sklad zakaz_fn;
    public float zakaz_distan;
    public int zakaz_type;
    public short zakaz_damage;
    public int zakaz_ves;
    public int zakaz_cost;

    public minimap_gps minimap;
    float updatetimerminimap;

    void Awake()
    {
        // Filled in Awake, so the array exists before any Sklad.Start asks for an order.
        GameObject[] masob = GameObject.FindGameObjectsWithTag("Sklad");
        sklad = new Sklad[masob.Length];

        for (int i = 0; i < sklad.Length; i++)
        {
            sklad[i] = masob[i].GetComponent<Sklad>();
        }
    }

    void Start()
    {
        types = new string[10];
        types[0] = "Toys";
        types[1] = "Furniture";
        types[2] = "Dishes";
        types[3] = "Food";
        types[4] = "Wood";
        types[5] = "Plywood";
        types[6] = "Electrical goods";//Радиотовары
        types[7] = "Glass";
        types[8] = "Hay";
        types[9] = "Auto parts";

        damages = new short[10];
        damages[0] = 40;
        damages[1] = 30;
        damages[2] = 70;
        damages[3] = 50;
        damages[4] = 15;
        damages[5] = 15;
        damages[6] = 80;
        damages[7] = 100;
        damages[8] = 5;
        damages[9] = 35;

        // Only one town exists, so every Sklad's ntown must be 0 for openskladmenu to index towns.
        towns = new string[1];
        towns[0] = "Maintown";
    }

    void Update()
    {
        if (EstZakaz)
        {
            if (car == null)
            {
                car = cam.GetComponent<CamCar>().car;
            }
            updatetimerminimap += Time.deltaTime;
            // Recomputes the route about every five seconds while an order is carried.
            if (updatetimerminimap > 5)
            {
                updatetimerminimap = 0;
                minimap.FindWay();
            }
        }
    }

    public void UpdateMenu()
    {
        


    }

    public void ClearMenu()
    {
        
    }

    public void BuildWayToFinish()
    {
        for (int a = 0; a < sklad.Length; a++)
        {
            // Deactivating the other points disables their triggers, so only the destination can
            // open the delivery menu.
            sklad[a].gameObject.SetActive(false);
        }
        zakaz_fn.gameObject.SetActive(true);

        minimap.targetrealpos = zakaz_fn.transform.position;
        minimap.FindWay();
    }

    public void EndZakaz()
    {
        if (EstZakaz)
        {
            EstZakaz = false;

            for (int i = 0; i < sklad.Length; i++)
            {
                sklad[i].gameObject.SetActive(true);
            }

            // Parks the minimap target far away, at 100000 on each axis, before the route is
            // cleared.
            minimap.targetrealpos = new Vector3(100000, 100000, 100000);

            // Payment comes before Save so the saved money includes this reward.
            Money.klvmoney = Money.klvmoney + zakaz_cost;
            save_progress.Save();

            minimap.ClearWay();
        }
    }

    public unitzakaz GetZakaz(Sklad skl)
    {
        unitzakaz ret;
        ret = new unitzakaz();

        // Redraws until the destination's npunkt differs from the asking point's, so at least one
        // such point must exist for this to return.
        while (ret.finish == null)
        {
            ret.finish = sklad[Random.Range(0, sklad.Length)];
            if (ret.finish.npunkt == skl.npunkt)
            {
                ret.finish = null;
            }
        }
        ret.type = Random.Range(0, types.Length);
        ret.ves = Random.Range(100, 1500);

        return ret;
    }
}
