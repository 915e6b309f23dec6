/*
 * Drives one WheelCollider from the parent engine and keeps its visual wheel in step. Update
 * applies torque and steering, computes whSpeed, spins and places wheeltrans, and raycasts down
 * for the surface index. It then sets damping and friction from that surface and from the skid
 * component's slip values. Privod wheels add to the engine's nbsprivwhs and sumspdprivwhs every
 * frame.
 */
using UnityEngine;

public class wheels : MonoBehaviour {
	public WheelCollider wheelcol;
	public Transform wheeltrans;
	public Transform wheeltormdisc;
	private Vector3 wheelStartPos;
	public float rot;
	public float whSpeed;
	public float topspeed=150;
	public bool povorot;
	public bool privod;
	public bool tormoz;
	public bool ruchn;
	public bool contact;
	public float currentFrictionValue;
	public float currentSidewaysValue;
	public WheelHit hit;
	
	public float startX;
	public float startY;
	public float startZ;
	public float angl;
	
	public int materialInd;
	public float frictionIntens=1;
	public float frict=1;
	private float dmprate=0.05f;
	public bool GetGround;
	public bool rightleft;
	public string materialName;
	public float brek;
	private engine SKRengine;
	private skid SKRskid;
	void Start () {
		wheelStartPos.y=wheeltrans.localPosition.y;
		wheelcol=wheelcol.GetComponent<WheelCollider>();
		transform.parent.GetComponent<engine>().nbswhs++;
		SKRengine=transform.parent.GetComponent<engine>();
		
		SKRskid=transform.GetComponent<skid>();
	}
	void Update () {
		if(privod){
			SKRengine.nbsprivwhs++;
		}
		if(privod){
			wheelcol.motorTorque=SKRengine.mottorq;
		}
		// Brake torque is sptorq when ruchn plus brktorq when tormoz, and 0 with neither.
		brek=0;
		if(ruchn){
				brek=SKRengine.sptorq;
		}
		if(tormoz){
			brek+=SKRengine.brktorq;
		}
		wheelcol.brakeTorque=brek;
		
		
		
		// Proportional to radius times rpm: radius 0.35 at 500 rpm gives about 71.7.
		whSpeed=6*wheelcol.radius * wheelcol.rpm*0.0683f;
		

		
		if(privod){
			SKRengine.sumspdprivwhs+=whSpeed;
		}
		if(povorot){
			wheelcol.steerAngle=SKRengine.strangl;
		}
		if(!rightleft){
			// rpm times 360/60 is degrees per second, so 60 rpm turns 360 degrees a second;
			// rightleft reverses the spin, and the wraps below keep rot between -360 and 360.
			rot=rot+wheelcol.rpm*360f/60f*Time.deltaTime;
		}else{
			rot=rot-wheelcol.rpm*360f/60f*Time.deltaTime;
		}
		if (rot>360) {
			rot=rot-360;
		}
		if (rot<-360) {
			rot=rot+360;
		}
		if (!povorot) {
				// The spin sign depends on whether this object's local rotation quaternion has a
				// zero y component; in the steering branch a negative x scale also mirrors the
				// steer angle.
				if(transform.localRotation.y==0){
				wheeltrans.localRotation=Quaternion.Euler(startX,startY,-rot+startZ);
				}
				else{
				wheeltrans.localRotation=Quaternion.Euler(startX,startY,rot+startZ);
				}
		}
		else { 
			
			if(transform.localRotation.y==0){
				if(gameObject.transform.localScale.x>0){
					wheeltrans.localRotation=Quaternion.Euler(startX,wheelcol.steerAngle+startY,-rot+startZ);
				}
				else{
					wheeltrans.localRotation=Quaternion.Euler(startX,-wheelcol.steerAngle+startY,-rot+startZ);
				}
			}
			else{
				if(gameObject.transform.localScale.x>0){
					wheeltrans.localRotation=Quaternion.Euler(startX,wheelcol.steerAngle+startY,rot+startZ);
				}
				else{
					wheeltrans.localRotation=Quaternion.Euler(startX,-wheelcol.steerAngle+startY,rot+startZ);
				}
			}
			wheeltormdisc.localRotation=Quaternion.Euler(0,wheelcol.steerAngle,0);
		}
		
		
			WheelHit correctHit;
			Vector3 pos=wheeltrans.localPosition;
			if (wheelcol.GetGroundHit(out correctHit)) {
				// Lowers wheeltrans by how far its centre sits more than one radius above the
				// contact point along this object's up axis; in the air it returns to its start
				// height.
				pos.y-=Vector3.Dot(wheeltrans.position-correctHit.point, transform.up)-wheelcol.radius;
			}
			else{
				pos.y=wheelStartPos.y;
			}
			wheeltrans.localPosition=pos;
		
		Ray ray = new Ray(transform.position, -transform.up); 

		GetGround=false;
		RaycastHit hit2;
		// The ray is radius plus suspensionDistance long; on a miss GetGround stays false and
		// materialInd keeps its last value.
		if (Physics.Raycast (ray, out hit2, wheelcol.radius+wheelcol.suspensionDistance)) { 
			
			GetGround=true;
			Terr T=hit2.transform.GetComponent<Terr>();
			if(T!=null){
			materialInd=T.GetMaterialIndex(hit2.point);
			}
			else{
				// Unlisted material names, and a hit without a Renderer, count as 3.
				Renderer R=hit2.collider.GetComponent<Renderer>();
				// Renderer.material returns an instance whose name carries an " (Instance)"
				// suffix, which is why the names below include it.
				materialName=R!=null?R.material.name:"";
				
				materialInd=3;
				
				if(materialName=="city01Grass (Instance)"){
					materialInd=0;
				}
				if(materialName=="grass (Instance)"){
					materialInd=0;
				}
				if(materialName=="sand (Instance)"){
					materialInd=1;
				}
				if(materialName=="obochina01 (Instance)"){
					materialInd=2;
				}
				if(materialName=="GrassHillAlbedo (Instance)"){
					materialInd=0;
				}
			}
		}
		
		// Damping is 0.2 plus a surface extra: index 0 gives 0.7, 1 gives 0.9, 2 gives 0.45 and 3
		// stays at 0.2; other indices keep the previous frictionIntens.
		dmprate=0.2f;
		if(materialInd==0){
			frictionIntens=0.6f;
			dmprate+=0.5f;
		}
		if(materialInd==1){
			frictionIntens=0.7f;
			dmprate+=0.7f;
		}
		if(materialInd==2){
			frictionIntens=0.8f;
			dmprate+=0.25f;
		}
		if(materialInd==3){
			frictionIntens=1f;
		}
		wheelcol.wheelDampingRate=dmprate;

		WheelFrictionCurve fc = wheelcol.forwardFriction;
		if(SKRengine.Sp && ruchn){
			fc.stiffness = 0.9f*frictionIntens*frict;
		}
		else{
			fc.stiffness = 1f*frictionIntens*frict;
		}
		// Forward stiffness falls with sideways slip: slip 0.5 with frictionIntens and frict at 1
		// gives 0.7.
		fc.stiffness =(1f-0.6f*SKRskid.currentSidewaysValue)*frictionIntens*frict;
		wheelcol.forwardFriction 
			= fc;  
		fc = wheelcol.sidewaysFriction; 
		if(SKRengine.Sp && ruchn){
			fc.stiffness = 0.9f*frictionIntens*frict;
		}
		else{
			fc.stiffness = 1f*frictionIntens*frict;
		}
		// Sideways stiffness falls with forward slip in the same way, e.g. forward slip 1 gives
		// 0.4.
		fc.stiffness =(1f-0.6f*SKRskid.currentFrictionValue)*frictionIntens*frict;
		wheelcol.sidewaysFriction 
			= fc; 
	}
}
