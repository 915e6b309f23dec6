/*
 * Drives a minimap made of a RawImage inside a mask, in two modes toggled by OpenMap. When closed,
 * a 300x300 mask sits in the top-right corner. The map turns with this object's yaw, scrolls its
 * uvRect to follow the object and zooms out as the car speeds up. When open, the mask fills
 * 1920x1080 at screen centre and shows the whole texture unrotated. One-finger drag pans it and
 * two-finger pinch zooms it. minimap_gps and minimap_points read pos, rot, size, openmapsize and
 * nullpos to place their icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class minimap : MonoBehaviour
{
    public RawImage CanvRawImg;
    public RectTransform CanvRectTransf;
    public RectTransform CanvMask;
    public float size;
    private float magn;
    public Vector3 pos;
    public float rot;
    public Vector3 nullpos;
    public bool openmap;
    public float openmapsize = 1;
    public Vector3 openmappos = new Vector3(0, 0, 0);
    public float touchmovespeed = 1f;

    public realspeed carspeed;
    public float touchsizespeed = 0.01f;
    public float sizex = 1;
    public float sizey = 1;

    void Start()
    {

    }

    void FixedUpdate()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (carspeed == null)
        {
            // Found lazily from the CamCar on this object, whose car must carry a realspeed
            // component.
            carspeed = transform.GetComponent<CamCar>().car.GetComponent<realspeed>();
        }
        if (openmap == false)
        {
            CanvMask.anchorMin = new Vector2(1, 1);
            CanvMask.anchorMax = new Vector2(1, 1);
            CanvMask.anchoredPosition3D = new Vector3(-150, -150, 0);
            CanvMask.sizeDelta = new Vector2(300, 300);
            rot = transform.rotation.eulerAngles.y;
            pos = transform.position;
            CanvRectTransf.anchorMin = new Vector2(1, 1);
            CanvRectTransf.anchorMax = new Vector2(1, 1);
            CanvRectTransf.anchoredPosition3D = new Vector3(-150, -150, 0);
            CanvRectTransf.localScale = new Vector3(size, size, 1);
            CanvRectTransf.rotation = Quaternion.Euler(0, 0, rot);
            // The uv offset is the world offset from nullpos divided by sizex and sizey, so moving
            // sizex world units scrolls one full texture width.
            CanvRawImg.uvRect = new Rect((pos - nullpos).x / sizex, (pos - nullpos).z / sizey, 1, 1);
            // Set after localScale is applied, so it takes effect next frame: at speed 0 size is
            // 600/100 = 6, and at speed 200 it is 600/300 = 2.
            size = 600 / (100 + Mathf.Abs(carspeed.Speed));
        }
        else
        {
            CanvMask.anchorMin = new Vector2(0.5f, 0.5f);
            CanvMask.anchorMax = new Vector2(0.5f, 0.5f);
            CanvMask.anchoredPosition3D = new Vector3(0, 0, 0);
            CanvMask.sizeDelta = new Vector2(1920, 1080);
            rot = 0;
            pos = transform.position;
            CanvRectTransf.anchorMin = new Vector2(0.5f, 0.5f);
            CanvRectTransf.anchorMax = new Vector2(0.5f, 0.5f);
            // openmappos is in unscaled map units, and multiplying by openmapsize keeps the same
            // map point at screen centre while zooming.
            CanvRectTransf.anchoredPosition3D = openmappos * openmapsize;
            CanvRectTransf.localScale = new Vector3(openmapsize, openmapsize, 1);
            CanvRectTransf.rotation = Quaternion.Euler(0, 0, rot);
            CanvRawImg.uvRect = new Rect(0, 0, 1, 1);
            Touch[] myTouches = Input.touches;
            if (Input.touchCount == 1 && myTouches[0].phase == TouchPhase.Moved)
            {
                // Dividing by openmapsize makes a drag move the map the same screen distance at
                // any zoom. The result is then clamped to plus or minus 250 on each axis.
                openmappos.x += myTouches[0].deltaPosition.x * touchmovespeed / openmapsize;
                openmappos.y += myTouches[0].deltaPosition.y * touchmovespeed / openmapsize;
                if (openmappos.x > 250)
                {
                    openmappos.x = 250;
                }
                if (openmappos.x < -250)
                {
                    openmappos.x = -250;
                }
                if (openmappos.y > 250)
                {
                    openmappos.y = 250;
                }
                if (openmappos.y < -250)
                {
                    openmappos.y = -250;
                }
            }
            if (Input.touchCount == 2)
            {
                if (myTouches[0].phase != TouchPhase.Began && myTouches[1].phase != TouchPhase.Began)
                {
                    // magn holds the previous frame's finger distance. A pinch where a finger just
                    // touched down skips the zoom but still records magn below, so the first frame
                    // does not jump.
                    if ((myTouches[0].position - myTouches[1].position).magnitude != magn)
                    {
                        // Zoom changes in proportion to the current size. With touchsizespeed
                        // 0.01, size 2 and fingers spreading 10 px, size becomes 2 + 10*0.01*2 =
                        // 2.2. The result is then clamped to 1.5..15.
                        openmapsize -= (magn - (myTouches[0].position - myTouches[1].position).magnitude) * touchsizespeed * openmapsize;
                        if (openmapsize < 1.5f)
                        {
                            openmapsize = 1.5f;
                        }
                        if (openmapsize > 15f)
                        {
                            openmapsize = 15f;
                        }
                    }
                }
                magn = (myTouches[0].position - myTouches[1].position).magnitude;
            }
        }
    }

    public void OpenMap()
    {
        // Every toggle resets the open map's zoom to 1.5 and its pan to x 175.
        openmap = !openmap;
        openmapsize = 1.5f;
        openmappos = new Vector3(175, 0, 0);
    }
}
