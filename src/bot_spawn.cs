/*
 * Keeps two separate sets of bots near the player. Each set is tied to spawn points tagged
 * "Point1" or "Point2". Start sizes the sets from menuoptions.bots, collects and hides the points,
 * shuffles them and creates bots parked at height 9999. Update serves one set per frame in turn.
 * Any bot beyond distmax is switched off, parked and removed from its waypoint's zanyat. The first
 * far bot found gets one respawn attempt.
 */
using UnityEngine;

public class bot_spawn : MonoBehaviour {

	public GameObject Player;
	public GameObject[] PrefBot;
	public int[] BotCountRare;
	public GameObject[] Bots1;
	public GameObject[] Bots2;
	public int distmin = 50;
	public int distmax = 100;
	public pointNext[] spawnPoints1;
	public pointNext[] spawnPoints2;
	int i;
	public int numb;
	public int activebots1;
	public int activebots2;
    bool ochered;
    Vector3 distV;
	// Use this for initialization
	void Start () {
		// Settings 0, 1 and 2 give 3, 5 or 8 bots per set with wider spawn rings. Any other value
		// keeps the numb, distmin and distmax set in the inspector.
		if (menuoptions.bots == 0) {numb = 3; distmin = 100; distmax = 150;}
		if (menuoptions.bots == 1) {numb = 5; distmin = 100; distmax = 200;}
		if (menuoptions.bots == 2) {numb = 8; distmin = 150; distmax = 300;}
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag ("Point1");
		spawnPoints1 = new pointNext[gos.Length];
		for (int i = 0; i < spawnPoints1.Length; i++) {
			spawnPoints1 [i] = gos [i].GetComponent<pointNext> ();
		}
		gos = GameObject.FindGameObjectsWithTag ("Point2");
		spawnPoints2 = new pointNext[gos.Length];
		for (int i = 0; i < spawnPoints2.Length; i++) {
			spawnPoints2 [i] = gos [i].GetComponent<pointNext> ();
		}
		// This hides the markers of every Point1, Point2 and Point object, so each of them needs a
		// MeshRenderer.
		for (int i = 0; i < spawnPoints1.Length; i++) {
			spawnPoints1 [i].GetComponent<MeshRenderer> ().enabled = false;
		}
		for (int i = 0; i < spawnPoints2.Length; i++) {
			spawnPoints2 [i].GetComponent<MeshRenderer> ().enabled = false;
		}
		gos = GameObject.FindGameObjectsWithTag ("Point");	
		for (int i = 0; i < gos.Length; i++) {
			gos [i].GetComponent<MeshRenderer> ().enabled = false;
		}
		// Shuffles the points by swapping random pairs as many times as there are points. A pair
		// with the same index leaves the order unchanged.
		for (int i = 0; i < spawnPoints1.Length; i++) {
			int rnd = Random.Range (0, spawnPoints1.Length);
			int rnd2 = Random.Range (0, spawnPoints1.Length);
			pointNext j = spawnPoints1[rnd];
			spawnPoints1[rnd] = spawnPoints1[rnd2];
			spawnPoints1[rnd2] = j;
		}
		for (int i = 0; i < spawnPoints2.Length; i++) {
			int rnd = Random.Range (0, spawnPoints2.Length);
			int rnd2 = Random.Range (0, spawnPoints2.Length);
			pointNext j = spawnPoints2[rnd];
			spawnPoints2[rnd] = spawnPoints2[rnd2];
			spawnPoints2[rnd2] = j;
		}
		// Picks prefabs by weight. For weights {5, 1} the sum is 6: a roll of 0 to 4 picks prefab
		// 0 and a roll of 5 picks prefab 1. rnd is then reused as the prefab index.
		int BotCountRareSum = 0;
		for (int i = 0; i < BotCountRare.Length; i++) {
			BotCountRareSum += BotCountRare [i];
		}
		Bots1 = new GameObject[numb];
		for (int i = 0; i < numb; i++) {
			int rnd = Random.Range (0, BotCountRareSum);
			int rnd3 = 0;
			for (int j = 0; j < BotCountRare.Length; j++) {
				if (rnd < rnd3 + BotCountRare [j]) {
					rnd = j;
					break;
				}
				rnd3 += BotCountRare [j];
			}
			// Bots start parked far above the map, so the first pass in Update finds them beyond
			// distmax, switches them off and starts spawning.
			GameObject bot = Instantiate (PrefBot[rnd], new Vector3(0f, 9999f, 0f), transform.rotation);
			Bots1 [i] = bot;
		}
		activebots1 = numb;
		Bots2 = new GameObject[numb];
		for (int i = 0; i < numb; i++) {
			int rnd = Random.Range (0, BotCountRareSum);
			int rnd3 = 0;
			for (int j = 0; j < BotCountRare.Length; j++) {
				if (rnd < rnd3 + BotCountRare [j]) {
					rnd = j;
					break;
				}
				rnd3 += BotCountRare [j];
			}
			GameObject bot = Instantiate (PrefBot[rnd], new Vector3(0f, 9999f, 0f), transform.rotation);
			Bots2 [i] = bot;
		}
		activebots2 = numb;
	}
	
	// Update is called once per frame
	void Update () {
		bool nowasspawn = true;
        // Flipping ochered each frame makes the two sets take turns, so each set is handled every
        // other frame.
        ochered = !ochered; //true = меняем 1 респ, false = меняем 2 респ
        if (ochered)
        {
            for (i = 0; i < numb; i++)
            {
                distV = Bots1[i].transform.position - Player.transform.position;
                // Releasing zanyat before clearing target stops the intersection scripts from
                // waiting on a bot that is gone. Parked bots stay beyond distmax, so they are
                // tried again on later passes.
                if (distV.magnitude > distmax)
                {
                    if (Bots1[i].activeSelf == true)
                    {
                        Bots1[i].SetActive(false);
                        activebots1--;
                        if (Bots1[i].GetComponent<bot_AI>().target != null)
                        {
                            Bots1[i].GetComponent<bot_AI>().target.zanyat--;
                        }
                        Bots1[i].GetComponent<bot_AI>().target = null;
                        Bots1[i].transform.position = new Vector3(0f, 9999f, 0f);
                    }
                    // nowasspawn lets only the first far bot in a pass try one random point,
                    // whether or not that point is accepted.
                    if (nowasspawn)
                    {
                        pointNext point = spawnPoints1[Random.Range(0, spawnPoints1.Length)];
                        bool t = false;
                        // The 5-unit check covers every bot in this set, parked ones included.
                        for (int j = 0; j < numb; j++)
                        {
                            if ((point.pos - Bots1[j].transform.position).magnitude < 5f)
                            {
                                t = true;
                                break;
                            }
                        }
                        float dist = (point.pos - Player.transform.position).magnitude;
                        // A point is used only inside the ring around the player. With distmin 100
                        // and distmax 150, a point 120 away is accepted and one 160 away is
                        // rejected.
                        if (dist > distmin && dist < distmax && t == false)
                        {
                            Bots1[i].transform.position = point.pos;
                            Bots1[i].transform.rotation = point.rot;
                            // The target is set and its zanyat raised before the bot is switched
                            // on, so the point counts as taken at once.
                            Bots1[i].GetComponent<bot_AI>().target = point;
                            Bots1[i].GetComponent<bot_AI>().target.zanyat++;
                            Bots1[i].SetActive(true);
                            activebots1++;
                        }
                        nowasspawn = false;
                    }
                }
            }
        }
        else {
            // Set 2 repeats the same steps with Bots2, spawnPoints2 and activebots2.
            for (i = 0; i < numb; i++)
            {
                distV = Bots2[i].transform.position - Player.transform.position;
                if (distV.magnitude > distmax)
                {
                    if (Bots2[i].activeSelf == true)
                    {
                        Bots2[i].SetActive(false);
                        activebots2--;
                        if (Bots2[i].GetComponent<bot_AI>().target != null)
                        {
                            Bots2[i].GetComponent<bot_AI>().target.zanyat--;
                        }
                        Bots2[i].GetComponent<bot_AI>().target = null;
                        Bots2[i].transform.position = new Vector3(0f, 9999f, 0f);
                    }
                    if (nowasspawn)
                    {
                        pointNext point = spawnPoints2[Random.Range(0, spawnPoints2.Length)];
                        bool t = false;
                        for (int j = 0; j < numb; j++)
                        {
                            if ((point.pos - Bots2[j].transform.position).magnitude < 5f)
                            {
                                t = true;
                                break;
                            }
                        }
                        float dist = (point.pos - Player.transform.position).magnitude;
                        if (dist > distmin && dist < distmax && t == false)
                        {
                            Bots2[i].transform.position = point.pos;
                            Bots2[i].transform.rotation = point.rot;
                            Bots2[i].GetComponent<bot_AI>().target = point;
                            Bots2[i].GetComponent<bot_AI>().target.zanyat++;
                            Bots2[i].SetActive(true);
                            activebots2++;
                        }
                        nowasspawn = false;
                    }
                }
            }
        }
    }
}
