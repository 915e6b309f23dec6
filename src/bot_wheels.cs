/*
 * Feeds one WheelCollider from the parent's bot_engine. Motor torque, brake torque and steering
 * each apply only when privod, tormoz or povorot is set. It then moves the visible wheel: it spins
 * it by rpm, turns it by the steering angle, and sets its height to the ground contact.
 */
using UnityEngine;

public class bot_wheels : MonoBehaviour {
	
	public Transform wheeltrans;
	public WheelCollider wheelcol;
	public bool povorot;
	public bool privod;
	public bool tormoz;
	public float startX;
	public float startY;
	public float startZ;
	public float rot;
	public bool rightleft;
	
	private Vector3 wheelStartPos;
	bot_engine SKRengine;

	// Use this for initialization
	void Start () {
		wheelStartPos = wheeltrans.localPosition;
		wheelcol = wheelcol.GetComponent<WheelCollider> ();
		SKRengine = transform.parent.GetComponent<bot_engine>();
	}
	
	// Update is called once per frame
	void Update () {
		if (privod) {wheelcol.motorTorque = SKRengine.mottorq;}
		if (tormoz) {wheelcol.brakeTorque = SKRengine.brktorq;}
		if (povorot) {wheelcol.steerAngle = SKRengine.strangl;}
		// rpm × 360 / 60 is degrees per second. At 60 rpm over a 0.02 second frame, the wheel
		// turns 7.2 degrees. rightleft reverses the direction.
		if (rightleft == false) {rot = rot + wheelcol.rpm*360/60*Time.deltaTime;} else {rot = rot - wheelcol.rpm*360/60*Time.deltaTime;}
		// Wrapping keeps rot within about ±360 so it cannot grow without end.
		if (rot > 360) {rot = rot - 360;}
		if (rot < -360) {rot = rot + 360;}
		// A non-zero quaternion y component on this object's local rotation flips the spin sign.
		// On steering wheels, a negative localScale.x flips the steering sign.
		if (povorot == false) {if (transform.localRotation.y == 0) {wheeltrans.localRotation = Quaternion.Euler (startX, startY, -rot + startZ);} else {wheeltrans.localRotation = Quaternion.Euler (startX, startY, rot + startZ);}}
		else {if (transform.localRotation.y == 0) {if (gameObject.transform.localScale.x > 0) {wheeltrans.localRotation = Quaternion.Euler (startX, wheelcol.steerAngle + startY, -rot + startZ);}
		else {wheeltrans.localRotation = Quaternion.Euler (startX, -wheelcol.steerAngle + startY, -rot + startZ);}} 
		else { if (gameObject.transform.localScale.x > 0) {wheeltrans.localRotation = Quaternion.Euler (startX, wheelcol.steerAngle + startY, rot + startZ);}
			else {wheeltrans.localRotation = Quaternion.Euler (startX, -wheelcol.steerAngle + startY, rot + startZ);}}}
		WheelHit hit;
		Vector3 localPos = wheeltrans.localPosition;
		// The wheel drops by its centre's height above the contact, measured along up, minus the
		// radius. A centre 0.6 above the hit with radius 0.4 lowers it 0.2. Without contact it
		// returns to its starting height.
		if (wheelcol.GetGroundHit (out hit))
		{  
			localPos.y -= Vector3.Dot (wheeltrans.position - hit.point, transform.up) - wheelcol.radius;
		}
		else
		{
			localPos.y = wheelStartPos.y;
		}
		wheeltrans.localPosition = localPos;
	}
}
