/*
 * Pulses the material's alpha from 0 to 1 and back, moving Speed units per second; at Speed 1 each
 * half cycle takes about a second.
 */
using UnityEngine;

public class trigger_light : MonoBehaviour 
{
    public Material Mat;
    public Color Col;
    float bright;

    public float Speed = 1f;

    int updown = 1;

	void Start () 
	{
	}

	void Update () 
	{
        bright = bright + Time.deltaTime * Speed * updown;
        if (bright > 1){
            bright = 1;
            updown = -updown;
        }
        if (bright < 0)
        {
            bright = 0;
            updown = -updown;
        }
        Col.a = bright;
        Mat.color = Col;
    }
}
