/*
 * Drives one bot along a graph of pointNext waypoints. Each frame it writes Horizon (steering, -1
 * to 1) and Vertic (throttle or brake), which bot_engine reads. When the bot is close to its
 * target and the target is not stopped, it moves on to a next waypoint and moves the zanyat count
 * with it. It limits speed by the nearest hit from three forward rays and by the distance to a
 * stopped target. While povor is non-zero it also blinks the turn indicator objects.
 */
using UnityEngine;


public class bot_AI : MonoBehaviour {

	public float maxSpeed  = 60.0f;
	public float distFromPoint  = 10.0f;
	public float Vertic;
	public float Horizon;
	public float sensorLength = 5.0f;
	public float frontSensorStartPoint = 5.0f;
	public float frontSensorSideDist = 5.0f;
	public float frontSensorAngle = 30;
	public float sidewaySensorLength = 5.0f;
	public float sidewaySensorStartPoint = 5.0f;
	public bool stop;
	public bool prepyatstvie;
	public float Distprepyatstvie;
	public pointNext target;
	public pointNext lasttarget;
	public float heigh;
	public RaycastHit hit;
	public float avoidSenstivity;
	public short viborpovor;
	public int povor;
	public GameObject PovorL;
	public GameObject PovorR;
	public float migtime1 = 0.5f;
	public float migtime2 = 0.5f;
	public bool povormig;
	public float povmigotch;
    realspeed SKRrealspeed;
    Rigidbody SKRrigidbody;
    bot_engine SKRbot_engine;
	public float defaultVer;

    void Start () {
		// Integer Random.Range excludes the maximum, so viborpovor starts at 0, 1 or 2. This picks
		// which exit is preferred at the next branch: 0 prefers left, 1 straight, 2 right. It
		// rises by one per waypoint and wraps at 3.
		viborpovor = (short)Random.Range (0, 3);
		// Gives one of 0.5, 0.6, 0.7, 0.8 or 0.9, which caps the throttle so bots accelerate
		// differently.
		defaultVer = 0.5f + Random.Range (0, 5) * 0.1f;
		SKRrealspeed = GetComponent<realspeed>();
		SKRrigidbody = GetComponent<Rigidbody>();
		SKRbot_engine = GetComponent<bot_engine>();
	}
	
	// Update is called once per frame
	void Update () {
        if (target != null)
        {
			if (viborpovor > 2) {viborpovor = 0;}
			// The target is taken at the bot's own height, so only the horizontal offset shapes
			// the steering.
			Vector3 ar = transform.InverseTransformPoint (target.pos.x, transform.position.y, target.pos.z);
			if (ar.z > 0) {
				// With the target ahead, steering is the sideways share of the offset times 1.2,
				// then clamped. For example, ar (3, 0, 4) gives 3/5 × 1.2 = 0.72. With the target
				// behind, steering goes to full lock toward its side.
				Horizon = ar.x / ar.magnitude * 1.2f;
				if (Horizon > 1) {Horizon = 1;}
				if (Horizon < -1) {Horizon = -1;}
			} else {
				if (ar.x > 0) {Horizon = 1;}
				else {Horizon = -1;}
			}
            if (ar.magnitude <= distFromPoint && !target.stop)
            {
				// zanyat counts the bots heading to a point: it drops on the point being left and
				// rises on the new one. The intersection scripts read it to set stop. If a point
				// has no next link, the target stays the same and its count returns to the same
				// value.
				target.zanyat = (short)(target.zanyat - 1);
				if (viborpovor == 0) {
					if (target.nextL != null) {target = target.nextL; povor = 1;} else
						if (target.nextP != null) {target = target.nextP; povor = 0;} else
							if (target.nextR != null) {target = target.nextR; povor = 2;}
				}
				else if (viborpovor == 1) {
					if (target.nextP != null) {target = target.nextP; povor = 0;} else
						if (target.nextR != null) {target = target.nextR; povor = 2;} else
							if (target.nextL != null) {target = target.nextL; povor = 1;}
				} else {
					if (target.nextR != null) {target = target.nextR; povor = 2;} else
						if (target.nextL != null) {target = target.nextL; povor = 1;} else
							if (target.nextP != null) {target = target.nextP; povor = 0;}
				}
                viborpovor = (short)(viborpovor + 1);
				target.zanyat = (short)(target.zanyat + 1);
				maxSpeed = target.maxspeed;
            }
		stop = false;
		Sensors ();
		// s1 and s2 are speed limits, and 999 means no limit. An obstacle nearer than 2 gives 0;
		// otherwise the limit is 2.5 per unit, so an obstacle at 4 gives 10.
		float s1 = 999;
		if (prepyatstvie) {
			if (Distprepyatstvie < 2) {
				s1 = 0;
			} else {
				s1 = Distprepyatstvie*2.5f;
			}
		}
		float s2 = 999;
		// A stopped target gives 0 inside 2 units and otherwise 2 per unit of distance, so the bot
		// slows to a halt at the point.
		if (target.stop) {
			if (ar.magnitude < 2) {
				s2 = 0;
			} else {
				s2 = ar.magnitude*2f;
			}
		}
		// The tighter of the two limits wins and is then capped by the target's own maxspeed.
		maxSpeed = Mathf.Min(s1, s2);
		if (maxSpeed > target.maxspeed) {
			maxSpeed = target.maxspeed;
		}
		// Below the limit, throttle grows with the shortfall and is capped at defaultVer. For
		// example, limit 30, Speed 20 and defaultVer 0.7 give 10 × 0.1 × 0.7 = 0.7. From 1.0 to
		// 1.1 times the limit, Vertic is 0. From 1.1 to 1.2 times it is a tiny negative, which
		// bot_engine turns into almost no brake. From 1.2 times and up it brakes in proportion to
		// the excess, clamped at -1.
		if (SKRrealspeed.Speed < maxSpeed*1) {
			Vertic = (maxSpeed - SKRrealspeed.Speed)*0.1f*defaultVer;
			if (Vertic > defaultVer) {Vertic = defaultVer;}
		}
		if (SKRrealspeed.Speed >= maxSpeed*1) {
			Vertic = 0;
		}
		if (SKRrealspeed.Speed >= maxSpeed*1.1f) {
			Vertic = -0.0000000000001f;
		}
		if (SKRrealspeed.Speed >= maxSpeed*1.2f) {
			Vertic = (maxSpeed - SKRrealspeed.Speed)*0.1f;
			if (Vertic < -1) {Vertic = -1;}
		}
		// A limit of 0 means a hold. Vertic opposes the sign of spe, and it is 0 when spe lies
		// between -1 and 1; bot_engine turns 0 with spe 0 into full brake.
		if (maxSpeed == 0) {stop = true;}
		if (stop) {
			if (SKRrealspeed.spe >= 1) {
				Vertic = -1;
			} else if (SKRrealspeed.spe <= -1) {
				Vertic = 1;
			} else {
				Vertic = 0;
			}
		}
		// povmigotch counts down. When it runs out, povormig flips and the countdown reloads with
		// migtime1 for on or migtime2 for off. A povor of 1 lights left, 2 lights right and 3
		// lights both.
		if (povor != 0) {
			if (povmigotch <= 0) {
				povormig = !povormig;
				if (povormig) {
					povmigotch = migtime1;
				} else {
					povmigotch = migtime2;
				}
			}
			povmigotch -= Time.deltaTime;
		} else {
			povormig = false;
			povmigotch = 0;
		}
		if (povor == 1 || povor == 3) {if (povormig) {PovorL.SetActive (true);} else {PovorL.SetActive (false);}} else {PovorL.SetActive (false);}
		if (povor == 2 || povor == 3) {if (povormig) {PovorR.SetActive (true);} else {PovorR.SetActive (false);}} else {PovorR.SetActive (false);}
        }
	}

    private void Sensors()
    {
		Vector3 vector3;
        // The rays point along forward turned by Horizon × 45 degrees about up, so they look into
        // the turn; Horizon 1 gives 45 degrees.
        Vector3 direction = Quaternion.AngleAxis(Horizon * 45, transform.up) * transform.forward;
        avoidSenstivity = 0;
        prepyatstvie = false;
		Distprepyatstvie = 999;

		vector3 = transform.position;
		vector3.y += heigh;
		vector3 += transform.forward * frontSensorStartPoint;
        if (Physics.Raycast(vector3, direction, out hit, sensorLength))
        {
            if (hit.transform.tag != "barier")
            {
				prepyatstvie = true;
				if (hit.distance < Distprepyatstvie) {Distprepyatstvie = hit.distance;}
            }
        }

        vector3 += transform.right * frontSensorSideDist;
		if (Physics.Raycast(vector3, direction, out hit, sensorLength))
        {
            if (hit.transform.tag != "barier")
            {
				prepyatstvie = true;
				if (hit.distance < Distprepyatstvie) {Distprepyatstvie = hit.distance;}
            }
        }

        vector3 -= 2 * transform.right * frontSensorSideDist;
		if (Physics.Raycast(vector3, direction, out hit, sensorLength))
        {
            if (hit.transform.tag != "barier")
            {
				prepyatstvie = true;
				if (hit.distance < Distprepyatstvie) {Distprepyatstvie = hit.distance;}
            }
        }
    }
}
