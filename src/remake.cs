using UnityEngine;

public class remake : MonoBehaviour {

    public GameObject a;


	// Use this for initialization
	void Start () {
        GameObject b = GameObject.FindGameObjectWithTag("stolb");
	    while(b!=null)
        {
            GameObject s = Instantiate(a, b.transform.position, b.transform.rotation) as GameObject;
            b.tag = "AI";
            DestroyImmediate(b.gameObject);
            b = GameObject.FindGameObjectWithTag("stolb");
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
