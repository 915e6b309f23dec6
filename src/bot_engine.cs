/*
 * Turns bot_AI's Horizon and Vertic into motor torque, brake torque and steering angle, which
 * bot_wheels read each frame. It also shows stopsign whenever there is brake torque.
 */
using UnityEngine;

public class bot_engine : MonoBehaviour {

	public GameObject com;
	public float mot = 50f;
	public float brk = 40f;
	public float str = 45f;
	public float Hor;
	public float Ver;
	public float mottorq;
    public float brktorq;
    public float strangl;
    public GameObject audio1;
	realspeed SKRrealspeed;
	bot_AI SKRbot_AI;
    Rigidbody SKRrigidbody;
	AudioSource SKRaudiosource;
    int sp;
    public GameObject stopsign;
    
	// Use this for initialization
	void Start () {
		// Moves the rigidbody's centre of mass to the local position of com.
		GetComponent<Rigidbody> ().centerOfMass = com.transform.localPosition;
		SKRrealspeed = GetComponent<realspeed>();
		SKRbot_AI = GetComponent<bot_AI>();
		SKRrigidbody = GetComponent<Rigidbody> ();
        SKRaudiosource = audio1.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		Hor = SKRbot_AI.Horizon;
		Ver = SKRbot_AI.Vertic;
        sp = SKRrealspeed.spe;
        brktorq = 0;
        mottorq = 0;
        // When Ver has the same sign as sp, or sp is 0, it drives. When the signs differ it brakes
        // with |Ver| × brk: Ver -0.5 with sp 3 gives 20 when brk is 40.
        if (Ver>0){
            if (sp >= 0){
                mottorq = Ver*mot;
            }
            else {
                brktorq = brk * Ver;
            }
        }
        if (Ver < 0){
            if (sp <= 0){
                mottorq = Ver * mot;
            }
            else{
                brktorq = -brk * Ver;
            }
        }
        // With no input and sp 0, full brake holds the car in place.
        if (Ver==0 &&  sp==0) {
            brktorq = brk;
        }
        if (brktorq != 0) {stopsign.SetActive(true);} else {stopsign.SetActive(false);}
        
        // Horizon 1 with str 45 gives a 45 degree steering angle.
        strangl = Hor*str;
    }
}
