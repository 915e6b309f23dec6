/*
 * Keeps a cubemap reflection current for materials on this object and its children. UpdateCubemap
 * creates a hidden camera and a cubemap RenderTexture when they are missing, binds the texture to
 * child shared materials that have a _Cube property, and renders the faces in faceMask. OnDisable
 * destroys both objects. LateUpdate applies the menuoptions.reflect preset, then renders either
 * one face per frame or all six on a timer.
 */
using UnityEngine; 
[ExecuteInEditMode] 
class RenderCubemapReflection : MonoBehaviour { 
	public int cubemapSize=128; 
	public bool oneFacePerFrame=true; 
	public float nearClip=0.01f; 
	public float farClip=500; 
	public LayerMask layerMask; 
	public float time = 0.01f;
	private Camera cam; 
	private RenderTexture rtex; 
	private GameObject go; 
	void Start() { 
		// 63 sets bits 0 to 5, so all six faces are rendered once at start.
		UpdateCubemap(63); 
	} 
	
	private float timer;
	private int faceToRender;
	private int faceMask;
	private int qualit=-1;


	void LateUpdate() { 
		// Runs once per change of menuoptions.reflect; qualit starting at -1 makes the first frame
		// apply a preset, and values outside 0 to 4 change no settings.
		if(qualit!=menuoptions.reflect){
			qualit=menuoptions.reflect;
			if(qualit==0){
				this.transform.GetComponent<RenderCubemapReflection>().cubemapSize=64;
				this.transform.GetComponent<RenderCubemapReflection>().farClip=50;
				this.transform.GetComponent<RenderCubemapReflection>().oneFacePerFrame=true;
				this.transform.GetComponent<RenderCubemapReflection>().time=10000;
			}
			if(qualit==1){
				this.transform.GetComponent<RenderCubemapReflection>().cubemapSize=128;
				this.transform.GetComponent<RenderCubemapReflection>().farClip=100;
				this.transform.GetComponent<RenderCubemapReflection>().oneFacePerFrame=true;
				this.transform.GetComponent<RenderCubemapReflection>().time=10000;
			
			}
			if(qualit==2){
				this.transform.GetComponent<RenderCubemapReflection>().cubemapSize=128;
				this.transform.GetComponent<RenderCubemapReflection>().farClip=75;
				this.transform.GetComponent<RenderCubemapReflection>().oneFacePerFrame=true;
				this.transform.GetComponent<RenderCubemapReflection>().time=0.001f;
			
			}
			if(qualit==3){
				this.transform.GetComponent<RenderCubemapReflection>().cubemapSize=256;
				this.transform.GetComponent<RenderCubemapReflection>().farClip=110;
				this.transform.GetComponent<RenderCubemapReflection>().oneFacePerFrame=true;
				this.transform.GetComponent<RenderCubemapReflection>().time=0.001f;
			
			}
			if(qualit==4){
				this.transform.GetComponent<RenderCubemapReflection>().cubemapSize=512;
				this.transform.GetComponent<RenderCubemapReflection>().farClip=150;
				this.transform.GetComponent<RenderCubemapReflection>().oneFacePerFrame=true;
				this.transform.GetComponent<RenderCubemapReflection>().time=0.001f;
			
			}
			
			// Disabling runs OnDisable, which destroys the camera and texture, so the next
			// UpdateCubemap rebuilds them with the new size and far clip.
			this.transform.GetComponent<RenderCubemapReflection>().enabled=false;
			this.transform.GetComponent<RenderCubemapReflection>().enabled=true;
			timer=0;
		}
		
		
		if (oneFacePerFrame) { 
			// Cycles faces 0 to 5, so the whole cubemap refreshes every six frames; frame 14 gives
			// face 2 and mask 4.
			faceToRender = Time.frameCount % 6; 
			faceMask = 1 << faceToRender; 
			UpdateCubemap(faceMask); 
		} 
		else {
			// Timer mode renders all six faces, then waits time seconds before the next full
			// render.
			if(timer<0){
				UpdateCubemap(63);
				timer=time;
			}
			else{
				timer-=Time.deltaTime;
			}
		}
	} 
	
	void UpdateCubemap(int faceMask) { 
		if (!cam) { 
			go = new GameObject( "CubemapCamera", typeof(Camera) ); 
			go.hideFlags = HideFlags.HideAndDontSave; 
			go.transform.position = transform.position; 
			go.transform.rotation = Quaternion.identity; 
			cam = go.GetComponent<Camera> (); 
			cam.cullingMask = layerMask; 

			cam.nearClipPlane = nearClip; 
			cam.farClipPlane = farClip;
			cam.enabled = false; 
		} 
		if (!rtex) { 
			rtex = new RenderTexture(cubemapSize, cubemapSize, 16); 
			rtex.isPowerOfTwo = true; 
			rtex.isCubemap = true; 
			rtex.hideFlags = HideFlags.HideAndDontSave; 
			// Binding happens only when the texture is created, and because these are shared
			// materials every object using them sees this cubemap.
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
                    foreach (Material m in r.sharedMaterials) {
                        if (m.HasProperty("_Cube")) { // to explicitly update a certain shader
			    m.SetTexture("_Cube", rtex); // bind cubemap to material 
                        }
                    }
                } 

		} 
		cam.transform.position = transform.position; 
		cam.RenderToCubemap(rtex, faceMask); 
	} 
	
	void OnDisable() { 
		// DestroyImmediate is used because HideAndDontSave objects are not cleaned up
		// automatically and this component also runs in edit mode.
		DestroyImmediate(go); 
		DestroyImmediate(rtex); 
	} 
} 
