/*
 * Swaps the player car whenever the static numbcar differs from lastnumbcar, and lastnumbcar
 * starting at -1 makes the first Update spawn one. The old car is destroyed and car[numbcar] is
 * placed at this spawner in level 1, or at the save_progress pose in other levels. CamCar then
 * follows the new car in levels 2 and 3, and CarColor.Instance.Read is called.
 */
using UnityEngine;

public class spawn : MonoBehaviour {
    public GameObject spawnpoint;
	public GameObject cam;
	public GameObject[] car;
	private GameObject clone;
	public GameObject lastcar;
	public static int numbcar=0;
	public int lastnumbcar=-1;
	void Start () {
	
	}
	
	void Update () {
		if(lastnumbcar!=numbcar){
			
			Destroy(lastcar);
			if(Application.loadedLevel==1){
				clone = Instantiate(car[numbcar], transform.position, transform.rotation);
			}
			else{
				clone = Instantiate(car[numbcar], 
					new Vector3(save_progress.posx,save_progress.posy,save_progress.posz), Quaternion.Euler(save_progress.rotx,save_progress.roty,save_progress.rotz));
			}
			if(Application.loadedLevel==2 || Application.loadedLevel==3){
				cam.transform.GetComponent<CamCar>().car=clone.transform;
			}
			lastcar=clone;
			lastnumbcar=numbcar;
			CarColor.Instance.Read();
		}
	}
}
