// The game's level list, built as the missing scenes would hold it: the game's own components wired
// as the inspector would wire them, blank placeholders for the art, each object named after the
// field that refers to it. The city is laid out around the start of a new save.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

/// <summary>
/// Each builder creates its objects fresh and at the root unless a parent is given. Nothing here
/// loads assets, so every material, texture and clip is a new object made on the spot.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The city root and the minimap's origin are both derived from this point, so moving it moves
	/// the whole city and the map's origin together.
	/// </summary>
	public static readonly Vector3 start = new Vector3(-404.5f, 0, -1396.9f);

	/// <summary>
	/// Slot numbers are the level numbers. Program calls this before Host.Load(0), and CarColor
	/// shows its menu only while Application.loadedLevel is 1, the garage registered here.
	/// </summary>
	public static void Register()
	{
		Host.levels[0] = Splash;
		Host.levels[1] = Garage;
		Host.levels[2] = City;
	}

	// The one helper for placeholders and plain objects: a named object under parent at a local
	// position, with the given components.
	static GameObject Obj(string name, Transform parent, float x, float y, float z, params Type[] types)
	{
		// The GameObject constructor adds each listed component, so callers fetch them back with
		// GetComponent rather than adding them again.
		GameObject g = new GameObject(name, types);
		// worldPositionStays false makes the next line's position relative to parent. With a null
		// parent the object stays at the root and the position is a world one.
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static GameObject Obj(string name, Transform parent, params Type[] types) => Obj(name, parent, 0, 0, 0, types);
	static Text Label(string name, Transform parent) => Obj(name, parent, typeof(Text)).GetComponent<Text>();

	// Every texture field of the script gets a blank texture, and every Text field a text under
	// parent, named after the field.
	static T Fill<T>(T script, Transform parent = null) where T : Component
	{
		// GetFields lists only public fields, and the tests below match the exact field types.
		// Private fields, arrays and other types are left for the caller to set. Reflection runs
		// over T, the type the caller asked for.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(1, 1) { name = f.Name });
			// With no parent the text is created at the root. CityCar passes the car's canvas, so
			// the engine and crush texts sit under the car.
			if (f.FieldType == typeof(Text)) f.SetValue(script, Label(f.Name, parent));
		}
		return script;
	}
	/// <summary>
	/// Play's click command finds a button by name and invokes onClick, which reaches the method
	/// bound here.
	/// </summary>
	static Button Click(string name, Transform parent, UnityEngine.Events.UnityAction call)
	{
		Button b = Obj(name, parent, typeof(Button)).GetComponent<Button>();
		b.onClick.AddListener(call);
		return b;
	}
	/// <summary>
	/// Only the centre's height is set. For example, the car's box with cy 0.8 and height 1.4 spans
	/// 0.1 to 1.5 above the car's origin.
	/// </summary>
	static BoxCollider Box(GameObject g, float cy, float sx, float sy, float sz, bool trigger)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.center = new Vector3(0, cy, 0);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}
	static void Paint(GameObject g, params string[] materials)
	{
		// Slot order follows the argument order. CityCar relies on this when it reaches the third
		// slot of the body for chrome.
		Material[] m = new Material[materials.Length];
		for (int i = 0; i < m.Length; i++) m[i] = new Material(materials[i]);
		g.AddComponent<MeshRenderer>().sharedMaterials = m;
	}

	// The scripts that every menu level has.
	static void Common(GameObject g)
	{
		// Fill is given no parent, so these scripts' texts sit at the root.
		Fill(g.AddComponent<languages>());
		Fill(g.AddComponent<loadskr>());
		g.AddComponent<timeAd>();
		g.AddComponent<Admanager>();
		g.AddComponent<seefps>();
	}

	/// <summary>
	/// CarColor must share the object with spawn, since CarColor.Read paints
	/// GetComponent&lt;spawn&gt;().lastcar. These four colours form the palette CarColor steps
	/// through with wrap-around: stepping back from index 0 gives (0 - 1 + 4) % 4 = 3, the dark
	/// one.
	/// </summary>
	static GameObject Spawner(GameObject cam, GUISkin skin, params GameObject[] cars)
	{
		GameObject g = new GameObject("spawner");
		spawn s = g.AddComponent<spawn>();
		s.cam = cam;
		s.car = cars;
		CarColor c = g.AddComponent<CarColor>();
		c.customSkin = skin;
		c.colors = new[] { new Color(1, 1, 1), new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.8f), new Color(0.1f, 0.1f, 0.1f) };
		return g;
	}

	static void Splash()
	{
		GameObject g = new GameObject("start");
		// The settings are read on the splash, so the picture is drawn in the saved language.
		g.AddComponent<menuoptions>().customSkin = new GUISkin();
		// start's texture and Text fields are filled with no parent, so its texts land at the
		// root.
		Fill(g.AddComponent<start>());
	}

	static void Garage()
	{
		// One skin object is handed to CarColor, movenumbcar, menu and menuoptions alike.
		GUISkin skin = new GUISkin();
		GameObject cam = new GameObject("cam", typeof(Camera));
		// Both cars are built before the spawner receives them. This camera carries only a Camera,
		// unlike the city's.
		GameObject spawner = Spawner(cam, skin, GarageCar("car1"), GarageCar("car2"));
		spawner.AddComponent<movenumbcar>().customSkin = skin;
		GameObject game = new GameObject("game");
		Common(game);
		game.AddComponent<menu>().customSkin = skin;
		menuoptions o = game.AddComponent<menuoptions>();
		o.customSkin = skin;
		// Only this menuoptions sets garage; the splash's leaves it at its default.
		o.garage = true;
		Fill(game.AddComponent<controlGar>());
	}

	/// <summary>
	/// The garage car has no physics: no Rigidbody, collider or wheels, only a painted body and the
	/// light objects given to lightsGar. Each _off object is plain, while its partner carries a
	/// Light.
	/// </summary>
	static GameObject GarageCar(string name)
	{
		GameObject car = new GameObject(name);
		GameObject body = Obj("body", car.transform);
		Paint(body, "color1", "color2", "glass");
		lightsGar l = body.AddComponent<lightsGar>();
		Transform b = body.transform;
		l.light_off = Obj("light_off", b);
		l.light = Obj("light", b, typeof(Light));
		l.light2 = Obj("light2", b, typeof(Light));
		l.povoL_off = Obj("povoL_off", b);
		l.povoL = Obj("povoL", b, typeof(Light));
		l.povoR_off = Obj("povoR_off", b);
		l.povoR = Obj("povoR", b, typeof(Light));
		return Host.Prefab(car);
	}

	static void City()
	{
		// Shared by the spawner's CarColor and by menupause.
		GUISkin skin = new GUISkin();
		Transform city = new GameObject("city").transform;
		// Everything built under city takes positions relative to it, so the road's z of 100 lies
		// 100 m along +z from start in world space.
		city.position = start;

		// The spawner comes first, so the car is there before the camera's scripts look for it.
		GameObject cam = new GameObject("cam");
		// One spark object serves both cars: each car's crush gets it as PartPrefab, and its
		// TimeDestroy is given a time of 1.
		GameObject spark = new GameObject("PartPrefab", typeof(ParticleSystem));
		spark.AddComponent<TimeDestroy>().time = 1;
		Host.Prefab(spark);
		// The third argument sets engine.autogear: true for car1, false for car2.
		Spawner(cam, skin, CityCar("car1", spark, true), CityCar("car2", spark, false));

		// Camera.main finds a camera by this tag.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CamCar>();
		minimap map = cam.AddComponent<minimap>();
		menupause pause = cam.AddComponent<menupause>();
		cam.AddComponent<save_progress>();
		// control is filled without a parent, so its texts are at the root.
		control c = Fill(cam.AddComponent<control>());
		pause.customSkin = skin;
		// menupause and control are handed the same minimap instance.
		pause.go_minimap = map;
		c.go_minimap = map;
		c.LowPassFilterFactor = 0.2f;

		GameObject game = new GameObject("game");
		Common(game);
		// The canvas is a root object, not under city, so the panels and map pieces below carry no
		// offset from start.
		Transform canvas = new GameObject("canvas").transform;
		game.AddComponent<Money>().TextMoney = Label("TextMoney", canvas);
		Times times = game.AddComponent<Times>();
		// The sun is 100 m above the city origin.
		times.sun = Obj("sun", city, 0, 100, 0, typeof(Light));
		times.skymat = new Material("sky");
		waterqual water = game.AddComponent<waterqual>();
		// a1 and a2 stand at the same point, 200 m along -x from start. Only a2 carries a Water
		// component.
		water.a1 = Obj("a1", city, -200, 0, 0);
		water.a2 = Obj("a2", city, -200, 0, 0, typeof(Water));
		pause.pausepanel = Obj("pausepanel", canvas);
		pause.pausepanel.SetActive(false);

		// The map: a mask in the corner, the map image under it, the icons and the route on top.
		map.CanvMask = Obj("CanvMask", canvas, typeof(RectTransform)).GetComponent<RectTransform>();
		// The map image is a child of the mask, so it moves with it. Its RectTransform and
		// RawImage both go to minimap.
		GameObject image = Obj("CanvRectTransf", map.CanvMask, typeof(RectTransform), typeof(RawImage));
		map.CanvRectTransf = image.GetComponent<RectTransform>();
		map.CanvRawImg = image.GetComponent<RawImage>();
		map.sizex = map.sizey = 2000;
		// With start at (-404.5, 0, -1396.9), nullpos is (-1404.5, 0, -2396.9): half of the 2000
		// size back on each axis.
		map.nullpos = start - new Vector3(1000, 0, 1000);

		// Warehouses creates a five-slot array with slots 3 and 4 empty. Stations fills them, so
		// it must run after Warehouses, and both must run before points.pos takes the array.
		Warehouses(city, cam, canvas, map, out Transform[] icons);
		Stations(city, canvas, pause, ref icons);
		minimap_points points = game.AddComponent<minimap_points>();
		points.baseskript = map;
		points.father = Obj("father", map.CanvRectTransf);
		points.Icons = new[] { Icon("iconSklad"), Icon("iconZapravka"), Icon("iconSTO") };
		points.pos = icons;
		// This lines up entry by entry with pos and follows the order of Icons: 0 for the three
		// Sklad transforms, 1 for Zapravka, 2 for STO.
		points.numbicon = new short[] { 0, 0, 0, 1, 2 };
		// One slot per position, left empty here.
		points.objicons = new RectTransform[icons.Length];
		points.mapsize = 600;
		// The same nullpos is given to the GPS in Warehouses.
		points.nullpos = new Vector3(-150, -150, 0);
		points.player_icon = Obj("player_icon", map.CanvRectTransf, typeof(RectTransform)).GetComponent<RectTransform>();

		Ground(city);
		Traffic(city, cam);
		Effects(city);
	}

	static GameObject Icon(string name) => Host.Prefab(new GameObject(name, typeof(RectTransform)));

	static GameObject CityCar(string name, GameObject spark, bool autogear)
	{
		GameObject car = new GameObject(name, typeof(Rigidbody));
		// Play finds the player's car by this tag. Its crash command takes the BoxCollider added
		// below as the car's side of the contact.
		car.tag = "Player";
		car.GetComponent<Rigidbody>().mass = 1500;
		Box(car, 0.8f, 2, 1.4f, 4.5f, false);
		car.AddComponent<realspeed>();
		Transform t = car.transform;
		GameObject canvas = Obj("CarCanvas", t);
		Transform hud = canvas.transform;
		// The dashboard texts of engine and crush are created under the car's canvas.
		engine e = Fill(car.AddComponent<engine>(), hud);
		// lights gets no Fill, so only the objects assigned below are set on it.
		lights l = car.AddComponent<lights>();
		crush c = Fill(car.AddComponent<crush>(), hud);
		car.AddComponent<AudioSource>();
		e.autogear = autogear;
		e.gearRatio = new[] { 3.5f, 0, 3.5f, 2.2f, 1.5f, 1.1f };
		// The com object sits 0.4 m above the car's origin, below the box centre at 0.8.
		e.com = Obj("com", t, 0, 0.4f, 0);
		e.audio1 = Obj("audio1", t, typeof(AudioSource));
		e.campos = Obj("campos", t, -0.4f, 1.4f, 0.3f);
		e.rul = Obj("rul", t, -0.4f, 1, 0.8f);
		e.pribTh = Obj("pribTh", t);
		e.pribSp = Obj("pribSp", t);
		e.pribBnz = Obj("pribBnz", t);
		e.stop_off = Obj("stop_off", t);
		e.stop = Obj("stop", t, typeof(Light));
		e.zads_off = Obj("zads_off", t);
		e.zads = Obj("zads", t, typeof(Light));
		e.ruchn = Obj("ruchn", t);
		e.otrazh = Obj("otrazh", t);
		// Mirror places camL on the left at x -1 and camR at x 1.
		e.camL = Mirror("camL", t);
		e.camR = Mirror("camR", t);
		l.light_off = Obj("light_off", t);
		l.light = Obj("light", t, typeof(Light));
		l.light2 = Obj("light2", t, typeof(Light));
		l.lightBlizh = Obj("lightBlizh", t, typeof(Light));
		l.lightDaln = Obj("lightDaln", t, typeof(Light));
		l.povoL_off = Obj("povoL_off", t);
		l.povoL = Obj("povoL", t, typeof(Light));
		l.povoR_off = Obj("povoR_off", t);
		l.povoR = Obj("povoR", t, typeof(Light));
		// crush gets the shared spark and a blank clip named crash.
		c.PartPrefab = spark;
		c.crash = new AudioClip { name = "crash" };

		// The dashboard on the car's canvas, with its texts.
		e.CarCanvas = canvas;
		e.bnzlamp = Obj("bnzlamp", hud);
		c.hplamp = Obj("hplamp", hud);
		// These buttons are named GearUp and GearDown and call the engine's methods, so Play's
		// "click GearUp" reaches engine.GearUp.
		Click("GearUp", hud, e.GearUp);
		Click("GearDown", hud, e.GearDown);

		// Rear wheels drive, front wheels steer, all brake, the rear ones hold the handbrake.
		Material[] marks = { new Material("skidgrass"), new Material("skidsand"), new Material("skidobochina"), new Material("skidroad") };
		// front is true for the pair at z 1.4, so Wheel makes them steer. The pair at -1.4 drive
		// and hold the handbrake.
		Wheel("wheelFL", t, -0.8f, 1.4f, true, marks);
		Wheel("wheelFR", t, 0.8f, 1.4f, true, marks);
		Wheel("wheelRL", t, -0.8f, -1.4f, false, marks);
		Wheel("wheelRR", t, 0.8f, -1.4f, false, marks);

		// The exhaust sits just behind the car's box, which ends at z -2.25.
		GameObject exhaust = Obj("glushit", t, 0.5f, 0.3f, -2.3f);
		exhaust.AddComponent<glushit>().part = Obj("part", exhaust.transform, typeof(ParticleSystem));
		GameObject body = Obj("body", t);
		Paint(body, "color1", "color2", "chrome");
		// Slot 2 is chrome because of the order given to Paint; its _Cube texture is cleared. The
		// next component is looked up by name in Assembly-CSharp rather than named as a type.
		body.GetComponent<MeshRenderer>().sharedMaterials[2].SetTexture("_Cube", null);
		body.AddComponent(Type.GetType("RenderCubemapReflection, Assembly-CSharp"));
		return Host.Prefab(car);
	}

	static GameObject Mirror(string name, Transform car)
	{
		// Only the name camL goes left; any other name, camR included, goes to x 1. Each mirror
		// camera sits 1.2 m up and 0.9 m forward and gets a zarkala with count 2.
		GameObject g = Obj(name, car, name == "camL" ? -1 : 1, 1.2f, 0.9f, typeof(Camera));
		g.AddComponent<zarkala>().count = 2;
		return g;
	}

	static void Wheel(string name, Transform car, float x, float z, bool front, Material[] marks)
	{
		// Each wheel sits 0.3 m above the car's origin at the x and z given.
		GameObject g = Obj(name, car, x, 0.3f, z, typeof(WheelCollider));
		WheelCollider col = g.GetComponent<WheelCollider>();
		col.radius = 0.35f;
		col.suspensionDistance = 0.15f;
		wheels w = g.AddComponent<wheels>();
		w.wheelcol = col;
		w.wheeltrans = Obj("wheeltrans", g.transform).transform;
		w.wheeltormdisc = Obj("wheeltormdisc", g.transform).transform;
		w.povorot = front;
		w.privod = !front;
		w.tormoz = true;
		w.ruchn = !front;
		// rightleft is true on the right side, x > 0. A wheel at x 0 would count as left.
		w.rightleft = x > 0;
		skid s = g.AddComponent<skid>();
		Transform t = g.transform;
		s.wheel = col;
		// All four wheels share one marks array, so replacing one of its materials affects every
		// wheel.
		s.skidMaterial = marks;
		s.sound = Obj("sound", t, typeof(AudioSource));
		s.particle0 = Obj("particle0", t, typeof(ParticleSystem));
		s.particle1 = Obj("particle1", t, typeof(ParticleSystem));
		s.particle2 = Obj("particle2", t, typeof(ParticleSystem));
		s.particle3 = Obj("particle3", t, typeof(ParticleSystem));
		s.whsound0 = Obj("whsound0", t, typeof(AudioSource));
		s.whsound1 = Obj("whsound1", t, typeof(AudioSource));
		s.whsound2 = Obj("whsound2", t, typeof(AudioSource));
		s.whsound3 = Obj("whsound3", t, typeof(AudioSource));
	}

	// Warehouses A and B (point 1) on the right of the road, C (point 2) far up on the left; the
	// order and end panels; the GPS with its checkpoints along the road.
	static void Warehouses(Transform city, GameObject cam, Transform canvas, minimap map, out Transform[] icons)
	{
		// Positions below are relative to city, and the group offsets add to them: SkladA ends up
		// at x 15, z 30 from start.
		GameObject g = Obj("Sklads", city);
		Sklads s = g.AddComponent<Sklads>();
		s.cam = cam;
		Transform group1 = Obj("Sklady1", g.transform, 15, 0, 0).transform;
		Transform group2 = Obj("Sklady2", g.transform, -15, 0, 0).transform;
		// A and B share npunkt 1, with nokno 1 and 2. C has npunkt 2 and nokno 1, at z 200. Slots
		// 3 and 4 stay null for Stations to fill.
		icons = new[] { Sklad("SkladA", group1, 30, 1, 1), Sklad("SkladB", group1, 45, 1, 2), Sklad("SkladC", group2, 200, 2, 1), null, null };

		s.openbutton = Obj("openbutton", canvas);
		// The texts of openskladmenu go inside the panel, beside the AccessZakaz button. The panel
		// starts hidden.
		openskladmenu open = Fill(s.openbutton.AddComponent<openskladmenu>(), s.openbutton.transform);
		open.based = s;
		Click("AccessZakaz", s.openbutton.transform, open.AccessZakaz);
		s.openbutton.SetActive(false);

		s.openEndZakazMenu = Obj("openEndZakazMenu", canvas);
		// The end panel is built the same way, with its EndZakaz button, and also starts hidden.
		endzakazmenu end = Fill(s.openEndZakazMenu.AddComponent<endzakazmenu>(), s.openEndZakazMenu.transform);
		end.based = s;
		Click("EndZakaz", s.openEndZakazMenu.transform, end.EndZakaz);
		s.openEndZakazMenu.SetActive(false);

		// The GPS sits on an object named minimap under city and is reachable from Sklads through
		// s.minimap. Its pieces are parented to the map image created in City.
		minimap_gps gps = Obj("minimap", city).AddComponent<minimap_gps>();
		s.minimap = gps;
		gps.baseskript = map;
		gps.gpsway = Icon("gpsway");
		gps.father_gpsway = Obj("father_gpsway", map.CanvRectTransf);
		gps.arrgpsway = new RectTransform[0];
		gps.pntTarget = Obj("pntTarget", map.CanvRectTransf, typeof(RectTransform)).GetComponent<RectTransform>();
		gps.targetrealpos = new Vector3(1000000, 1000000, 1000000);
		gps.nullpos = new Vector3(-150, -150, 0);
		// Checkpoints run along x 0 at these z offsets from start, from -40 to 200.
		float[] road = { -40, 0, 30, 60, 90, 130, 170, 200 };
		minimap_checkpoints[] k = new minimap_checkpoints[road.Length];
		for (int i = 0; i < k.Length; i++)
			k[i] = Obj("checkpoint", city, 0, 0, road[i], typeof(MeshRenderer)).AddComponent<minimap_checkpoints>();
		// Neighbours link both ways into a chain. With eight points, k[0] links to k[1] only, k[7]
		// to k[6] only, and k[3] to k[2] and k[4]. The first case reads k[1], so road needs at
		// least two entries.
		for (int i = 0; i < k.Length; i++)
			k[i].next = i == 0 ? new[] { k[1] } : i == k.Length - 1 ? new[] { k[i - 1] } : new[] { k[i - 1], k[i + 1] };
	}

	/// <summary>
	/// The trigger box is 8 wide, 4 high and 10 long, with its centre raised 2 so its bottom is at
	/// the object's origin. ntown is 0 for every Sklad.
	/// </summary>
	static Transform Sklad(string name, Transform group, float z, int npunkt, int nokno)
	{
		GameObject g = Obj(name, group, 0, 0, z);
		g.tag = "Sklad";
		Box(g, 2, 8, 4, 10, true);
		Sklad s = g.AddComponent<Sklad>();
		s.ntown = 0;
		s.npunkt = npunkt;
		s.nokno = nokno;
		return g.transform;
	}

	// The fuel station and the service on the right of the road, each with its panel; the tow
	// truck leaves the car at the service.
	static void Stations(Transform city, Transform canvas, menupause pause, ref Transform[] icons)
	{
		// Zapravka stands at x 15, z 70 and STO at z 90 from start. Each has a trigger box and a
		// panel on the canvas that starts hidden.
		GameObject fuel = Obj("Zapravka", city, 15, 0, 70);
		Box(fuel, 2, 10, 4, 10, true);
		Zapravka z = fuel.AddComponent<Zapravka>();
		z.Buttons = Obj("Buttons", canvas);
		ZapravkaButton zb = z.Buttons.AddComponent<ZapravkaButton>();
		Click("ZapravlBenz", z.Buttons.transform, zb.ZapravlBenz);
		z.Buttons.SetActive(false);

		GameObject service = Obj("STO", city, 15, 0, 90);
		Box(service, 2, 10, 4, 10, true);
		STO s = service.AddComponent<STO>();
		s.Buttons = Obj("Buttons", canvas);
		STOButton sb = s.Buttons.AddComponent<STOButton>();
		Click("STOwork", s.Buttons.transform, sb.STOwork);
		s.Buttons.SetActive(false);
		// The repair point shares STO's x and z, 0.2 m up, and menupause gets its transform.
		pause.RepairStation = Obj("RepairStation", city, 15, 0.2f, 90).transform;
		// These fill the two empty slots left by Warehouses.
		icons[3] = fuel.transform;
		icons[4] = service.transform;
	}

	// Asphalt under the streets, patches of grass, sand and shoulder beside them, a terrain south
	// of the start with grass, sand and shoulder from west to east, a house and a barrier.
	static void Ground(Transform city)
	{
		// The box centre sits at -0.4 with height 1, so the road's top is at 0.1. It is 120 m
		// across and runs from z -50 to 250.
		GameObject road = Obj("road", city, 0, -0.4f, 100);
		Box(road, 0, 120, 1, 300, false);
		Paint(road, "asphalt");
		string[] patches = { "grass", "sand", "obochina01" };
		for (int i = 0; i < patches.Length; i++)
		{
			// Patches sit at x 30 and z 0, 15 and 30, each 10 m square, so they are 5 m apart.
			// Their y of -0.39 puts their tops at 0.11, 1 cm above the road.
			GameObject p = Obj(patches[i], city, 30, -0.39f, i * 15);
			Box(p, 0, 10, 1, 10, false);
			Paint(p, patches[i]);
		}

		GameObject ground = Obj("terrain", city, -60, 0, -250, typeof(Terrain));
		TerrainData data = new TerrainData { size = new Vector3(120, 50, 200), alphamapResolution = 3 };
		// The alphamap is indexed [y, x, layer] with three layers, and every cell's weights add to
		// 1. Column x favours layer x: for x = 0 layers 0, 1, 2 get 0.6, 0.3, 0.1; for x = 2 they
		// get 0.3, 0.1, 0.6. All rows are alike.
		float[,,] map = new float[3, 3, 3];
		for (int y = 0; y < 3; y++)
			for (int x = 0; x < 3; x++)
			{
				map[y, x, x] = 0.6f;
				map[y, x, (x + 1) % 3] = 0.3f;
				map[y, x, (x + 2) % 3] = 0.1f;
			}
		data.SetAlphamaps(0, 0, map);
		ground.GetComponent<Terrain>().terrainData = data;
		ground.AddComponent<Terr>();
		// Box puts the collider's centre on the object's origin, but a terrain's origin is its
		// corner. The next line moves the centre to the middle of the 120 by 200 area.
		BoxCollider box = Box(ground, -0.4f, 120, 1, 200, false);
		box.center = new Vector3(60, -0.4f, 100);

		// The house is solid, not a trigger.
		Box(Obj("house", city, -30, 0, 50), 2, 10, 4, 10, false);
		GameObject barrier = Obj("barrier", city, 40, 0, 50);
		barrier.tag = "barier";
		Box(barrier, 0.5f, 10, 1, 1, false);
	}

	// Two lanes of waypoints round an ellipse 125 to 255 m from the start, a traffic light on it,
	// the junction rules at the top of the road with the triggers the player drives through, and a
	// slow zone at the bottom of the ellipse.
	static void Traffic(Transform city, GameObject cam)
	{
		// lane1 runs one way round the ellipse and lane2 the other. Both start at angle 0 on the
		// +x side: lane1[0] at x 125 and lane2[0] at x 130, so the light at x 127 stands between
		// them.
		pointNext[] lane1 = Lane(city, "Point1", 125, 250, 1), lane2 = Lane(city, "Point2", 130, 255, -1);
		GameObject light = Obj("Svetofor", city, 127, 0, 0);
		Svetofor sv = light.AddComponent<Svetofor>();
		sv.o1 = new[] { Obj("green1", light.transform, typeof(Light)) };
		sv.o2 = new[] { Obj("yellow1", light.transform, typeof(Light)) };
		sv.o3 = new[] { Obj("green2", light.transform, typeof(Light)) };
		sv.o4 = new[] { Obj("yellow2", light.transform, typeof(Light)) };
		// sv gets the first point of each lane.
		sv.pnt1 = new[] { lane1[0] };
		sv.pnt2 = new[] { lane2[0] };

		// The player triggers sit at z 235, at x 0 and 30, near the top of the ellipse where
		// lane1[3] lies at z 250.
		bot_playertrigger left = Obj("player_trigger", city, 0, 2, 235, typeof(bot_playertrigger)).GetComponent<bot_playertrigger>();
		Box(left.gameObject, 0, 10, 4, 10, true);
		bot_playertrigger right = Obj("right_player_trigger", city, 30, 2, 235, typeof(bot_playertrigger)).GetComponent<bot_playertrigger>();
		Box(right.gameObject, 0, 10, 4, 10, true);
		// Every junction point leads on, through nextL, to lane1[3] at (0, 0, 250).
		bot_ifzanyat ifz = Junction(city, "ifzanyat", -20, lane1[3]).AddComponent<bot_ifzanyat>();
		ifz.ifzanyatstop = new[] { lane2[3] };
		bot_turnleft tl = Junction(city, "turnleft", -10, lane1[3]).AddComponent<bot_turnleft>();
		tl.vstr_left_start = lane2[2];
		tl.vstr_left_end = lane2[3];
		tl.vstr_right_start = lane1[2];
		tl.vstr_right_end = lane1[3];
		tl.vstr_turn = lane2[4];
		tl.player_trigger = left;
		bot_turnleft1x1 tl1 = Junction(city, "turnleft1x1", 0, lane1[3]).AddComponent<bot_turnleft1x1>();
		tl1.vstr_start = lane2[2];
		tl1.vstr_end = lane2[3];
		tl1.vstr_turn = lane2[4];
		tl1.player_trigger = left;
		bot_turnright1x1 tr = Junction(city, "turnright1x1", 10, lane1[3]).AddComponent<bot_turnright1x1>();
		tr.vstr_start = lane2[2];
		tr.vstr_end = lane2[3];
		tr.player_trigger = left;
		bot_turn_ustup_1x1 ustup = Junction(city, "turn_ustup_1x1", 20, lane1[3]).AddComponent<bot_turn_ustup_1x1>();
		ustup.ifzanyatstop = new[] { lane1[2], lane2[2] };
		ustup.left_player_trigger = left;
		ustup.right_player_trigger = right;
		// Bots on the lane choose at its third point between going on and turning off to the junction.
		lane1[2].nextL = tl.GetComponent<pointNext>();
		lane1[2].nextR = tr.GetComponent<pointNext>();

		// Its 20 m trigger box covers the bottom points of both lanes: lane1 at z -250 and lane2
		// at z -255.
		GameObject slow = Obj("SpeedSektor", city, 0, 2, -250, typeof(bot_SpeedSektor));
		Box(slow, 0, 20, 6, 20, true);

		bot_spawn spawner = Obj("bot_spawn", city).AddComponent<bot_spawn>();
		spawner.Player = cam;
		// One bot prefab and one count, in matching order.
		spawner.PrefBot = new[] { Bot() };
		spawner.BotCountRare = new[] { 1 };
	}

	// The traffic's car: brakes, signals and steering from bot_AI through bot_engine to its wheels.
	static GameObject Bot()
	{
		// The bot uses the same box as the player's car but is tagged AI.
		GameObject bot = new GameObject("bot", typeof(Rigidbody));
		bot.tag = "AI";
		Box(bot, 0.8f, 2, 1.4f, 4.5f, false);
		bot.AddComponent<realspeed>();
		bot_AI ai = bot.AddComponent<bot_AI>();
		bot_engine be = bot.AddComponent<bot_engine>();
		random_color rc = bot.AddComponent<random_color>();
		Transform b = bot.transform;
		ai.PovorL = Obj("PovorL", b, typeof(Light));
		ai.PovorR = Obj("PovorR", b, typeof(Light));
		ai.heigh = 0.8f;
		ai.frontSensorStartPoint = 2.5f;
		ai.frontSensorSideDist = 0.8f;
		ai.sensorLength = 15;
		be.com = Obj("com", b, 0, 0.4f, 0);
		be.audio1 = Obj("audio1", b, typeof(AudioSource));
		be.stopsign = Obj("stopsign", b, typeof(Light));
		GameObject body = Obj("body", b);
		Paint(body, "botpaint");
		rc.body = new[] { body };
		rc.col = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.6f, 0.2f), new Color(0.9f, 0.9f, 0.9f) };
		// The wheels follow the player's car layout: the front pair (z > 0) steers, the rear pair
		// drives, and all four brake.
		foreach ((string n, float x, float z) in new[] { ("wheelFL", -0.8f, 1.4f), ("wheelFR", 0.8f, 1.4f), ("wheelRL", -0.8f, -1.4f), ("wheelRR", 0.8f, -1.4f) })
		{
			GameObject w = Obj(n, b, x, 0.3f, z, typeof(WheelCollider));
			bot_wheels bw = w.AddComponent<bot_wheels>();
			bw.wheelcol = w.GetComponent<WheelCollider>();
			bw.wheelcol.radius = 0.35f;
			bw.wheeltrans = Obj("wheeltrans", w.transform).transform;
			bw.povorot = z > 0;
			bw.privod = z < 0;
			bw.tormoz = true;
			bw.rightleft = x > 0;
		}
		return Host.Prefab(bot);
	}

	static pointNext[] Lane(Transform city, string tag, float rx, float rz, int direction)
	{
		// Twelve points, 30 degrees apart.
		pointNext[] lane = new pointNext[12];
		for (int i = 0; i < lane.Length; i++)
		{
			// direction flips the sign of the angle. With direction 1, point 3 is at a = π/2, so
			// lane1[3] lands at (0, 0, 250); with -1, lane2[3] is at -π/2, which is (0, 0, -255).
			float a = direction * i * Mathf.PI * 2 / lane.Length;
			GameObject g = Obj(tag, city, rx * (float)Math.Cos(a), 0, rz * (float)Math.Sin(a), typeof(MeshRenderer));
			// Each point is tagged with the lane's name.
			g.tag = tag;
			lane[i] = g.AddComponent<pointNext>();
		}
		for (int i = 0; i < lane.Length; i++)
		{
			// The modulo closes the loop: point 11 leads back to point 0.
			lane[i].nextP = lane[(i + 1) % lane.Length];
			// Each point faces its next one. This uses world positions, which works because all
			// points share the city parent.
			lane[i].transform.rotation = Quaternion.LookRotation(lane[(i + 1) % lane.Length].transform.position - lane[i].transform.position);
		}
		return lane;
	}

	/// <summary>
	/// All junction points stand in a row at z 228, at the x given.
	/// </summary>
	static GameObject Junction(Transform city, string name, float x, pointNext next)
	{
		GameObject g = Obj(name, city, x, 0, 228, typeof(MeshRenderer));
		g.tag = "Point";
		g.AddComponent<pointNext>().nextL = next;
		return g;
	}

	// A street lamp, the poles that remake puts in place of the stolb markers, a pulsing marker and
	// a cargo body.
	static void Effects(Transform city)
	{
		Obj("lightsSkr", city, 8, 5, 10, typeof(LensFlare), typeof(lightsSkr));
		// The pole template is made at the root, not under city. It holds a light 6 m up and a
		// solid box from 0 to 6 m. Play's crash command sends OnJointBreak to whatever its ray
		// hits, such as this box.
		GameObject pole = new GameObject("stolb");
		pole.AddComponent<StolbBrok>().light = Obj("light", pole.transform, 0, 6, 0, typeof(Light));
		Box(pole, 3, 0.4f, 6, 0.4f, false);
		Obj("remake", city).AddComponent<remake>().a = Host.Prefab(pole);
		// These are markers only: plain objects tagged stolb.
		Obj("stolb1", city, 8, 0, 20).tag = "stolb";
		Obj("stolb2", city, 8, 0, 40).tag = "stolb";
		trigger_light marker = Obj("marker", city, 15, 3, 30).AddComponent<trigger_light>();
		marker.Mat = new Material("marker");
		marker.Col = new Color(1, 0.8f, 0);
		// pointgruz is the cargo's own Rigidbody. The 800 goes to Gruz.massgruz, and the
		// Rigidbody's own mass is left unchanged.
		Gruz cargo = Obj("cargo", city, -20, 0.5f, 0, typeof(Rigidbody)).AddComponent<Gruz>();
		cargo.massgruz = 800;
		cargo.pointgruz = cargo.GetComponent<Rigidbody>();
	}
}
