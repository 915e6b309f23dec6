/*
 * Finds and draws a GPS route on the minimap. Start collects every minimap_checkpoints object and
 * hides its mesh. FindWay snaps the car and targetrealpos to their nearest checkpoints and runs a
 * queue-based shortest-distance search along next links. It then walks last back from the target
 * into arrpointofway and rebuilds arrgpsway with one gpsway segment per consecutive pair. Update
 * places each segment at its pair's midpoint, along with the target marker. It uses minimap's pos,
 * rot and size when the map is closed, and its nullpos and openmapsize when open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class minimap_gps : MonoBehaviour
{
    public minimap baseskript;
    public minimap_checkpoints[] Points;
    public GameObject gpsway;
    public GameObject father_gpsway;
    public minimap_checkpoints[] arrpointofway;
    public RectTransform[] arrgpsway;
    public RectTransform[] controlpnt;
    public RectTransform pntTarget;
    public Vector3 targetrealpos;
    public Vector3 nullpos = new Vector3(-300, -300, 0);
    public float mapsize = 600;
    public Vector3 iconsize = new Vector3(0.2f, 0.2f, 1.0f);

    void Start()
    {
        // Points must be filled before FindWay runs, and each checkpoint needs a MeshRenderer for
        // the loop below.
        Points = FindObjectsOfType<minimap_checkpoints>();
        for(int i = 0; i < Points.Length; i++)
        {
            Points[i].GetComponent<MeshRenderer>().enabled = false;
        }
    }


    void Update()
    {
        if (baseskript.openmap == false)
        {
            for (int i = 0; i < arrgpsway.Length; i++)
            {
                arrgpsway[i].anchorMin = new Vector2(1, 1);
                arrgpsway[i].anchorMax = new Vector2(1, 1);
                arrgpsway[i].anchoredPosition3D = new Vector3(-150, -150, 0);
                // Segment midpoint relative to the car, scaled by mapsize/sizex, then shifted by
                // nullpos. With mapsize 600 and sizex 1200, a midpoint 20 m east of the car lands
                // 10 units right of nullpos.
                arrgpsway[i].anchoredPosition3D = new Vector3((((arrpointofway[i].transform.position.x + arrpointofway[i + 1].transform.position.x) / 2) - baseskript.pos.x) * mapsize / baseskript.sizex, (((arrpointofway[i].transform.position.z + arrpointofway[i + 1].transform.position.z) / 2) - baseskript.pos.z) * mapsize / baseskript.sizey, 0) + nullpos;
                // The direction is divided by sizex and sizey so angle and length follow the
                // texture's aspect, and height is dropped.
                Vector3 temp = arrpointofway[i + 1].transform.position - arrpointofway[i].transform.position;
                temp.x /= baseskript.sizex;
                temp.z /= baseskript.sizey;
                temp.y = 0;
                // Atan covers only ±90°, which is enough because a segment looks the same from
                // either end. rot turns it with the rotating map.
                arrgpsway[i].transform.rotation = Quaternion.Euler(0, 0, baseskript.rot + Mathf.Atan(temp.z / temp.x) * Mathf.Rad2Deg);
                // Width follows the scaled segment length. iconsize is shared, so x is overwritten
                // for each segment before use.
                iconsize.x = temp.magnitude * 6;
                arrgpsway[i].localScale = iconsize;
            }
            //pnt 
            pntTarget.anchorMin = new Vector2(1, 1);
            pntTarget.anchorMax = new Vector2(1, 1);
            pntTarget.anchoredPosition3D = new Vector3(-150, -150, 0);
            pntTarget.anchoredPosition3D = new Vector3(((targetrealpos.x - baseskript.pos.x) * mapsize / baseskript.sizex), ((targetrealpos.z - baseskript.pos.z) * mapsize / baseskript.sizey), 0) + nullpos;
            pntTarget.rotation = Quaternion.Euler(0, 0, 0);
            // Shrinks as minimap.size grows: 0.3/6 = 0.05 when stopped, 0.3/2 = 0.15 at speed 200.
            pntTarget.localScale = new Vector3(0.3f, 0.3f, 1) / baseskript.size;
        }
        else
        {
            for (int i = 0; i < arrgpsway.Length; i++)
            {
                arrgpsway[i].anchorMin = new Vector2(0.5f, 0.5f);
                arrgpsway[i].anchorMax = new Vector2(0.5f, 0.5f);
                arrgpsway[i].anchoredPosition3D = new Vector3(0, 0, 0);
                // In the open map, positions are measured from minimap.nullpos instead of the car,
                // with no nullpos shift.
                arrgpsway[i].anchoredPosition3D = new Vector3((((arrpointofway[i].transform.position.x + arrpointofway[i + 1].transform.position.x) / 2) - baseskript.nullpos.x) * mapsize / baseskript.sizex, (((arrpointofway[i].transform.position.z + arrpointofway[i + 1].transform.position.z) / 2) - baseskript.nullpos.z) * mapsize / baseskript.sizey, 0);
                Vector3 temp = arrpointofway[i + 1].transform.position - arrpointofway[i].transform.position;
                temp.x /= baseskript.sizex;
                temp.z /= baseskript.sizey;
                temp.y = 0;
                // No rot term is added because the open map is never rotated.
                arrgpsway[i].transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan(temp.z / temp.x) * Mathf.Rad2Deg);
                iconsize.x = temp.magnitude * 6;
                arrgpsway[i].localScale = iconsize;
            }
            //pnt 
            pntTarget.anchorMin = new Vector2(0.5f, 0.5f);
            pntTarget.anchorMax = new Vector2(0.5f, 0.5f);
            pntTarget.anchoredPosition3D = new Vector3(0, 0, 0);
            pntTarget.anchoredPosition3D = new Vector3(((targetrealpos.x - baseskript.nullpos.x) * mapsize / baseskript.sizex), ((targetrealpos.z - baseskript.nullpos.z) * mapsize / baseskript.sizey), 0);
            pntTarget.rotation = Quaternion.Euler(0, 0, 0);
            pntTarget.localScale = new Vector3(0.3f, 0.3f, 1) / baseskript.openmapsize;
        }
    }

    public void FindWay()
    {
        // Both resets must come before the search. Stale minrast values would block relaxation,
        // and stale last links would break the backward walk.
        for (int i = 0; i < Points.Length; i++)
        {
            Points[i].last = null;
        }
        for (int i = 0; i < Points.Length; i++)
        {
            Points[i].minrast = Mathf.Infinity;
        }
        float tr = Mathf.Infinity;
        float trtarget = Mathf.Infinity;
        minimap_checkpoints temp = null;
        minimap_checkpoints targettemp = null;
        // Linear scan by squared distance for the checkpoints nearest the car and the target. At
        // least one checkpoint is needed for temp to be set.
        for (int i = 0; i < Points.Length; i++)
        {
            if ((baseskript.pos - Points[i].pos).sqrMagnitude < tr)
            {
                temp = Points[i];
                tr = (baseskript.pos - Points[i].pos).sqrMagnitude;
            }
            if ((targetrealpos - Points[i].pos).sqrMagnitude < trtarget)
            {
                targettemp = Points[i];
                trtarget = (targetrealpos - Points[i].pos).sqrMagnitude;
            }
        }
        temp.minrast = 0;
        Queue<minimap_checkpoints> q = new Queue<minimap_checkpoints>();
        q.Enqueue(temp);
        // A node is queued again whenever a shorter distance reaches it, so it can be processed
        // several times. The loop stops when no edge improves any minrast. Only next is followed,
        // so a link works in one direction.
        while (q.Count != 0)
        {
            minimap_checkpoints mytemp = q.Dequeue();
            for (int i = 0; i < mytemp.next.Length; i++)
            {
                if (mytemp.minrast + (mytemp.pos - mytemp.next[i].pos).magnitude < mytemp.next[i].minrast)
                {
                    mytemp.next[i].minrast = mytemp.minrast + (mytemp.pos - mytemp.next[i].pos).magnitude;
                    mytemp.next[i].last = mytemp;
                    q.Enqueue(mytemp.next[i]);
                }
            }
        }
        // A target checkpoint that the links don't reach has no last; the route then ends at the
        // start and draws no segments.
        if (targettemp.last == null) targettemp = temp;
        minimap_checkpoints point = targettemp;
        int number = 0;
        // The start keeps a null last, since its minrast of 0 is never beaten. Counting steps back
        // from the target therefore stops exactly at temp.
        while (point != temp)
        {
            number++;
            point = point.last;
        }
        point = targettemp;
        arrpointofway = new minimap_checkpoints[number + 1];
        // Filled from the end, so index 0 is the start and the last index is the target. Three
        // steps give four points and three segments.
        while (number != -1)
        {
            arrpointofway[number] = point;
            number--;
            point = point.last;
        }
        for (int i = 0; i < arrgpsway.Length; i++)
        {
            // Old segments are destroyed, then one fewer than the route's point count are
            // instantiated under father_gpsway.
            Destroy(arrgpsway[i].gameObject);
        }
        arrgpsway = new RectTransform[arrpointofway.Length - 1];
        for (int i = 0; i < arrgpsway.Length; i++)
        {
            GameObject gmobj = Instantiate(gpsway, father_gpsway.transform);
            arrgpsway[i] = gmobj.GetComponent<RectTransform>();
        }
    }

    public void ClearWay()
    {
        // Routing to the car's own position snaps start and target to the same checkpoint. That
        // gives a one-point route with no segments, after which the marker is sent far from the
        // car.
        targetrealpos = baseskript.pos;
        FindWay();
        targetrealpos = new Vector3(1000000, 1000000, 1000000);
    }
}
