/*
 * Destroys the assigned light object when a joint on this object breaks.
 */
using UnityEngine;

public class StolbBrok : MonoBehaviour {
	public GameObject light;

	void OnJointBreak(){
			Destroy (light);		
	}
}
