/*
 * Acts as one pickup and delivery point: on start it draws an order from the Sklads component two
 * levels up, and while a stopped player car is inside its trigger it opens either the order offer
 * or the delivery menu. Sklads owns the shared openmenu flag and both menu objects, so every point
 * reads and writes them through transform.parent.parent.
 */
using UnityEngine;

public class Sklad : MonoBehaviour
{
    /// <summary>
    /// Order offered at this point; it is replaced through GetNewZakaz once accepted.
    /// </summary>
    public Sklads.unitzakaz myzakaz;
    /// <summary>
    /// Town, point and window numbers used in menu text; towns is indexed by ntown, and GetZakaz
    /// compares npunkt so a destination is never at the same point.
    /// </summary>
    public int ntown = -1;
    public int npunkt = -1;
    public int nokno = -1;

    void Start()
    {
        GetNewZakaz();
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (other.gameObject.GetComponent<realspeed>().spe == 0)
            {
                // With an order active the delivery menu opens, otherwise the offer button; the
                // openmenu check makes UpdateText run once per stop rather than on every physics
                // step.
                if (transform.parent.parent.GetComponent<Sklads>().EstZakaz)
                {
                    if (!transform.parent.parent.GetComponent<Sklads>().openmenu)
                    {
                        transform.parent.parent.GetComponent<Sklads>().openEndZakazMenu.SetActive(true);
                        transform.parent.parent.GetComponent<Sklads>().openmenu = true;
                        transform.parent.parent.GetComponent<Sklads>().openEndZakazMenu.GetComponent<endzakazmenu>().UpdateText(this);
                    }
                }
                else
                {
                    if (!transform.parent.parent.GetComponent<Sklads>().openmenu)
                    {
                        transform.parent.parent.GetComponent<Sklads>().openbutton.SetActive(true);
                        transform.parent.parent.GetComponent<Sklads>().openmenu = true;
                        transform.parent.parent.GetComponent<Sklads>().openbutton.GetComponent<openskladmenu>().UpdateText(this);
                    }
                }
            }
            else
            {
                transform.parent.parent.GetComponent<Sklads>().openbutton.SetActive(false);
                transform.parent.parent.GetComponent<Sklads>().openEndZakazMenu.SetActive(false);
                transform.parent.parent.GetComponent<Sklads>().openmenu = false;
            }
        }
    }

    /// <summary>
    /// Runs for any collider leaving, not only the player, and hides both menus.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        transform.parent.parent.GetComponent<Sklads>().openbutton.SetActive(false);
        transform.parent.parent.GetComponent<Sklads>().openEndZakazMenu.SetActive(false);
        transform.parent.parent.GetComponent<Sklads>().openmenu = false;
    }

    public void GetNewZakaz()
    {
        myzakaz = transform.parent.parent.GetComponent<Sklads>().GetZakaz(this);
    }
}
