using UnityEngine;

public class remake : MonoBehaviour {

    public GameObject a;


	// Use this for initialization
	void Start () {
        GameObject b = GameObject.FindGameObjectWithTag("stolb");
	    while(b!=null)
        {
            Instantiate(a, b.transform.position, b.transform.rotation);
            b.tag = "AI";
            DestroyImmediate(b);
            b = GameObject.FindGameObjectWithTag("stolb");
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
