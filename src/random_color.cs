/*
 * At Start, picks one random colour from col and sets it on the first material of every body
 * object, then removes only this component.
 */
using UnityEngine;

public class random_color : MonoBehaviour {

	public GameObject[] body;

	public Color[] col;

	// Use this for initialization
	void Start () {
		Color c1;
		c1 = col [Random.Range (0, col.Length)];
		for (int i = 0; i < body.Length; i++) {
			Material mat = body [i].GetComponent<MeshRenderer> ().materials [0];
			mat.color = c1;
			body [i].GetComponent<MeshRenderer> ().materials[0]=mat;
		}
		Destroy (this);
	}
	
}
