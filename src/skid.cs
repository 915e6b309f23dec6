/*
 * Turns one wheel's slip into effects each frame. Update reads absolute forward and sideways slip
 * from the WheelCollider ground hit, and speed, surface index and ground flag from the wheels
 * component. It sets skidwh and, for privod wheels, copies it into the parent engine's privwhskid.
 * Surface index 0 to 3 picks which particle system and wheel sound run, and any other index turns
 * all of them off. While skidding, SkidMesh adds one quad per frame to a mark strip.
 */
using UnityEngine;

public class skid : MonoBehaviour {
	public float currentFrictionValue;
	public float currentSidewaysValue;
	public GameObject sound;
	public GameObject particle3;
	public GameObject particle2;
	public GameObject particle1;
	public GameObject particle0;
	public GameObject whsound3;
	public GameObject whsound2;
	public GameObject whsound1;
	public GameObject whsound0;
	/// <summary>
	/// A skid starts when either absolute slip reaches its threshold; with both at 0.5, forward
	/// slip 0.2 and sideways slip 0.6 counts as skidding.
	/// </summary>
	public float skidAtF = 0.5f;
	public float skidAtS = 0.5f;
			
	public float markWidth = 0.1f;
	
	/// <summary>
	/// Trailing edge of the previous mark quad, so the next quad starts exactly where it ended.
	/// </summary>
	private Vector3[] lastPos = new Vector3[2];
	public float realsp=0;
	public float whsp;
	public WheelCollider wheel;
	public float center_smezchenie;
	/// <summary>
	/// 0 means the next mark begins a new strip and 1 means it continues from lastPos; Update
	/// resets it whenever skidding stops.
	/// </summary>
	private int skidding;
	public Material[] skidMaterial;
	public int matInd;
	public bool GetGroundh;
	public bool skidwh;
	
	private Rigidbody SKRrigidbody;
	private wheels SKRwheels;
	private WheelCollider SKRwheelcollider;
	private engine SKRengine;
	private ParticleSystem SKRparticlesystem0;
	private ParticleSystem SKRparticlesystem1;
	private ParticleSystem SKRparticlesystem2;
	private ParticleSystem SKRparticlesystem3;
	private AudioSource SKRaudiosource0;
	private AudioSource SKRaudiosource1;
	private AudioSource SKRaudiosource2;
	private AudioSource SKRaudiosource3;
	
	void Awake(){
		sound.SetActive(false);
		particle3.GetComponent<ParticleSystem>().emissionRate=0;
		particle2.GetComponent<ParticleSystem>().emissionRate=0;
		particle1.GetComponent<ParticleSystem>().emissionRate=0;
		particle0.GetComponent<ParticleSystem>().emissionRate=0;
		
		whsound3.SetActive(false);
		whsound2.SetActive(false);
		whsound1.SetActive(false);
		whsound0.SetActive(false);
	}
	
	/// <summary>
	/// Expects a Rigidbody and an engine on the parent, and a wheels component and WheelCollider on
	/// this object.
	/// </summary>
	void Start (){
		SKRrigidbody=transform.parent.GetComponent<Rigidbody>();
		
		SKRwheels=transform.GetComponent<wheels>();
		SKRwheelcollider=transform.GetComponent<WheelCollider>();
		SKRengine=transform.parent.GetComponent<engine>();
		
		
		SKRparticlesystem0=particle0.GetComponent<ParticleSystem>();	
		SKRparticlesystem1=particle1.GetComponent<ParticleSystem>();	
		SKRparticlesystem2=particle2.GetComponent<ParticleSystem>();	
		SKRparticlesystem3=particle3.GetComponent<ParticleSystem>();	

		SKRaudiosource0=whsound0.GetComponent<AudioSource>();	
		SKRaudiosource1=whsound1.GetComponent<AudioSource>();	
		SKRaudiosource2=whsound2.GetComponent<AudioSource>();	
		SKRaudiosource3=whsound3.GetComponent<AudioSource>();	
	}
	void Update () {
		
		// Body speed converted from metres per second to km/h.
		realsp=SKRrigidbody.velocity.magnitude*3.6f;
		whsp=SKRwheels.whSpeed;
		matInd=SKRwheels.materialInd;
		GetGroundh=SKRwheels.GetGround;
		
		WheelHit wheelHit;
		SKRwheelcollider.GetGroundHit(out wheelHit);
		currentFrictionValue = Mathf.Abs(wheelHit.forwardSlip);
		currentSidewaysValue = Mathf.Abs(wheelHit.sidewaysSlip); 

		
		
		// Both surface branches set the same state, so only the slip thresholds decide skidwh.
		if( skidAtF <= currentFrictionValue || skidAtS <= currentSidewaysValue ) { 
			if(matInd==3){
				skidwh=true;
				if(SKRwheels.privod){
					SKRengine.privwhskid=true;
				}
			}
			else{
				skidwh=true;
				if(SKRwheels.privod){
					SKRengine.privwhskid=true;
				}
			}
		} 
		else {
			skidwh=false;
			// Every privod wheel writes the shared privwhskid each frame, so its value comes from
			// whichever such wheel updated last.
			if(SKRwheels.privod){
				SKRengine.privwhskid=false;
			}
		} 
		if(skidwh &&matInd==3){
			sound.SetActive(true);
			// Emission grows with the square of total slip: 0.6 plus 0.4 gives 10, and a total of
			// 2 gives 40.
			SKRparticlesystem3.emissionRate=(currentFrictionValue+currentSidewaysValue)*(currentFrictionValue+currentSidewaysValue) *10;
		}
		else{
			sound.SetActive(false);
			SKRparticlesystem3.emissionRate=0f;
			SKRparticlesystem3.startSpeed=0f;
		}
		if(matInd==3 && GetGroundh){
			whsound3.SetActive(true);
			// Volume and pitch follow wheel speed: whsp 40 gives volume 0.5 and pitch 1.5.
			SKRaudiosource3.volume=(whsp/80);
			SKRaudiosource3.pitch=1+(whsp/80);
		}
		else{
			whsound3.SetActive(false);
		}
		if(matInd==1 && GetGroundh){
			if(skidwh){
				// Skidding throws particles by wheel speed, e.g. whsp 20 gives rate 30 and start
				// speed 4; plain rolling emits at the body speed in km/h.
				SKRparticlesystem1.emissionRate=10*(1+ (whsp/10));
				SKRparticlesystem1.startSpeed=whsp/5;
			}
			else{
				SKRparticlesystem1.emissionRate=realsp*1;
				SKRparticlesystem1.startSpeed=0;
			}
		}
		else{
			SKRparticlesystem1.emissionRate=0;
			SKRparticlesystem1.startSpeed=0;
		}
		if(matInd==1 && GetGroundh){
			whsound1.SetActive(true);
			if(whsp>3){
				// Volume is symmetric in direction: whsp 50 or -50 gives 0.6, while exactly 3 or
				// -3 matches no branch and keeps the previous volume.
				SKRaudiosource1.volume=(0.2f+0.8f* whsp/100f);
			}
			if(whsp<-3){
				SKRaudiosource1.volume=(0.2f-0.8f* whsp/100f);
			}
			if((whsp>-3) && (whsp<3)){
				SKRaudiosource1.volume=0;
			}
			SKRaudiosource1.pitch=1+(whsp/80);
		}
		else{
			whsound1.SetActive(false);
		}
		// Surfaces 0 and 2 repeat the particle and sound rules of surface 1 with their own
		// systems.
		if(matInd==0 && GetGroundh){
			if(skidwh){
				SKRparticlesystem0.emissionRate=10*(1+ (whsp/10));
				SKRparticlesystem0.startSpeed=whsp/5;
			}
			else{
				SKRparticlesystem0.emissionRate=realsp*1;
				SKRparticlesystem0.startSpeed=0;
			}
		}
		else{
			SKRparticlesystem0.emissionRate=0;
			SKRparticlesystem0.startSpeed=0;
		}
		if(matInd==0 && GetGroundh){
			whsound0.SetActive(true);
			if(whsp>3){
				SKRaudiosource0.volume=(0.2f+0.8f* whsp/100f);
			}
			if(whsp<-3){
				SKRaudiosource0.volume=(0.2f-0.8f* whsp/100f);
			}
			if((whsp>-3) && (whsp<3)){
				SKRaudiosource0.volume=0;
			}
			SKRaudiosource0.pitch=1+(whsp/80);
		}
		else{
			whsound0.SetActive(false);
		}
		if(matInd==2 && GetGroundh){
			if(skidwh){
				SKRparticlesystem2.emissionRate=10*(1+ (whsp/10));
				SKRparticlesystem2.startSpeed=whsp/5;
			}
			else{
				SKRparticlesystem2.emissionRate=realsp*1;
				SKRparticlesystem2.startSpeed=0;
			}
		}
		else{
			SKRparticlesystem2.emissionRate=0;
			SKRparticlesystem2.startSpeed=0;
		}
		if(matInd==2 && GetGroundh){
			whsound2.SetActive(true);
			if(whsp>3){
				SKRaudiosource2.volume=(0.2f+0.8f* whsp/100f);
			}
			if(whsp<-3){
				SKRaudiosource2.volume=(0.2f-0.8f* whsp/100f);
			}
			if((whsp>-3) && (whsp<3)){
				SKRaudiosource2.volume=0;
			}
			SKRaudiosource2.pitch=1+(whsp/80);
		}
		else{
			whsound2.SetActive(false);
		}

		
		// Adds one quad per frame while skidding; resetting skidding makes the next skid start a
		// fresh strip.
		if(skidwh) {
			SkidMesh();
		}
		else {
			skidding=0;
		} 		
	}
		
	/// <summary>
	/// Builds a new Mark object holding one quad under the contact point. Each edge is offset along
	/// this object's rotated x axis by plus and minus markWidth, shifted by center_smezchenie, and
	/// raised 0.01 so it sits above the ground.
	/// </summary>
	void SkidMesh () {
		WheelHit wheelHit;
		SKRwheelcollider.GetGroundHit(out wheelHit);
		GameObject Mark = new GameObject( "Mark" );
		MeshFilter meshFilter = (MeshFilter)Mark.AddComponent(typeof(MeshFilter));
		Mark.AddComponent(typeof(MeshRenderer));
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[4];
		// On the first frame vertices 0 and 3 coincide, as do 1 and 2, so the quad has no area and
		// only seeds lastPos.
		if(skidding==0) {
		
		vertices[0]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(markWidth+center_smezchenie, 0.01f, 0);
		vertices[1]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(-markWidth+center_smezchenie, 0.01f, 0);
		vertices[2]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(-markWidth+center_smezchenie, 0.01f, 0);
		vertices[3]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(markWidth+center_smezchenie, 0.01f, 0);
		
		lastPos[0]=vertices[2];
		lastPos[1]=vertices[3];	

			skidding=1;
		}
		else {
		// Reuses the previous edge in swapped order so the quad spans from the last edge to the
		// current one without a gap.
		vertices[1]=lastPos[0];
		vertices[0]=lastPos[1];
		
		vertices[2]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(-markWidth+center_smezchenie, 0.01f, 0);
		vertices[3]=wheelHit.point+Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z) * new Vector3(markWidth+center_smezchenie, 0.01f, 0);
		lastPos[0]=vertices[2];
		lastPos[1]=vertices[3];	
		}
		int[] triangles = new int[6];
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		triangles[3] = 2;
		triangles[4] = 3;
		triangles[5] = 0;
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.RecalculateNormals ();

		Vector2[] uvs = new Vector2[4];
		// V runs from 0 on the previous edge to 1 on the current edge, so the texture stretches
		// along each segment.
		uvs[0] = new Vector2( 1, 0);
		uvs[1] = new Vector2( 0, 0);
		uvs[2] = new Vector2( 0, 1);
		uvs[3] = new Vector2( 1, 1);
		mesh.uv = uvs;

		meshFilter.mesh = mesh;
		
		// skidMaterial is indexed by surface, so it needs an entry for every surface index a skid
		// can occur on.
		Mark.GetComponent<Renderer>().material=skidMaterial[matInd];
		Mark.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		Mark.GetComponent<Renderer>().useLightProbes = false; 
		
		
		// Each mark piece lives 5 seconds, and its mesh with it.
		Destroy(Mark, 5);
		Destroy(mesh, 5);
	}
}
