/*
 * Places fixed world markers and the player arrow on the minimap. Start instantiates one icon per
 * pos entry from Icons[numbicon[i]] into the preassigned objicons array, which must be at least as
 * long as pos. Update follows minimap's two modes. When closed, icons are offset from the car and
 * shifted by nullpos, with the arrow fixed at nullpos. When open, everything is measured from
 * minimap.nullpos and the arrow moves with the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class minimap_points : MonoBehaviour
{
    public minimap baseskript;
    public GameObject father;
    public GameObject[] Icons;
    public Transform[] pos;
    public short[] numbicon;
    public RectTransform[] objicons;
    public Vector3 nullpos;
    public float mapsize;
    public RectTransform player_icon;
    public Vector3 iconsize = new Vector3(1, 1, 1);
    public CamCar Cam;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject gmobj = Instantiate(Icons[numbicon[i]], father.transform);
            objicons[i] = gmobj.GetComponent<RectTransform>();
        }
        Cam = baseskript.transform.GetComponent<CamCar>();
    }

    // Update is called once per frame
    void Update()
    {
        if (baseskript.openmap == false)
        {
            for (int i = 0; i < pos.Length; i++)
            {
                objicons[i].anchorMin = new Vector2(1, 1);
                objicons[i].anchorMax = new Vector2(1, 1);
                objicons[i].anchoredPosition3D = new Vector3(-150, -150, 0);
                // With mapsize 600 and sizex 1200, a marker 20 m east of the car sits 10 units
                // right of nullpos.
                objicons[i].anchoredPosition3D = new Vector3((pos[i].position.x - baseskript.pos.x) * mapsize / baseskript.sizex, (pos[i].position.z - baseskript.pos.z) * mapsize / baseskript.sizey, 0) + nullpos;
                objicons[i].rotation = Quaternion.Euler(0, 0, 0);
                // Icons counter-scale by minimap.size, so the default iconsize becomes 1/6 when
                // the car is stopped.
                objicons[i].localScale = iconsize / baseskript.size;
            }
            player_icon.anchorMin = new Vector2(1, 1);
            player_icon.anchorMax = new Vector2(1, 1);
            player_icon.anchoredPosition3D = new Vector3(-150, -150, 0);
            player_icon.anchoredPosition3D = nullpos;
            player_icon.localScale = iconsize / baseskript.size;
            // Combines the car's yaw with the map's rotation, which comes from this object's yaw.
            // When the two yaws are equal, the arrow's z angle is 0.
            player_icon.rotation = Quaternion.Euler(0, 0, -Cam.car.rotation.eulerAngles.y + baseskript.rot);
        }
        else
        {
            for (int i = 0; i < pos.Length; i++)
            {
                objicons[i].anchorMin = new Vector2(0.5f, 0.5f);
                objicons[i].anchorMax = new Vector2(0.5f, 0.5f);
                objicons[i].anchoredPosition3D = new Vector3(0, 0, 0);
                objicons[i].anchoredPosition3D = new Vector3((pos[i].position.x - baseskript.nullpos.x) * mapsize / baseskript.sizex, (pos[i].position.z - baseskript.nullpos.z) * mapsize / baseskript.sizey, 0);
                objicons[i].rotation = Quaternion.Euler(0, 0, 0);
                objicons[i].localScale = iconsize / baseskript.openmapsize;
            }
            player_icon.anchorMin = new Vector2(0.5f, 0.5f);
            player_icon.anchorMax = new Vector2(0.5f, 0.5f);
            player_icon.anchoredPosition3D = new Vector3(0, 0, 0);
            // The arrow uses the same mapping as the icons, so it tracks the car across the
            // unrotated open map.
            player_icon.anchoredPosition3D = new Vector3((baseskript.pos.x - baseskript.nullpos.x) * mapsize / baseskript.sizex, (baseskript.pos.z - baseskript.nullpos.z) * mapsize / baseskript.sizey, 0);
            player_icon.localScale = iconsize / baseskript.openmapsize;
            // Only the car's yaw turns the arrow here: a car yaw of 90 gives a z angle of -90.
            player_icon.rotation = Quaternion.Euler(0, 0, -Cam.car.rotation.eulerAngles.y );
        }
    }
}
