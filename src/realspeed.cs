using UnityEngine;

public class realspeed : MonoBehaviour {
    public float Speed;
    public int spe;
    Rigidbody SKRrigidbody;
    // Use this for initialization
    void Start () {
        SKRrigidbody = gameObject.GetComponent<Rigidbody>();

    }
	
	// Update is called once per frame
    void FixedUpdate()
    {
        // Signed speed along the car's facing, so reversing gives negative values. The 4.1 factor
        // scales m/s for display: 10 m/s shows as 41.
        Speed=(Vector3.Dot(SKRrigidbody.velocity, transform.forward)*4.1f);
    }

    void Update () {

        // Rounded in Update for display; it can lag by one physics step.
        spe = Mathf.RoundToInt(Speed);
    }
}
