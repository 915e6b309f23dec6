// The player's commands, one a line, as the start program reads them from standard input: input
// for the next frames, the car moved and hit where the engine's physics would do it, and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// A frame with the finger down, then one with it lifted, so that the screen shows the result.
	static void Tap(float x, float y)
	{
		Input.touchList.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
		Host.Frame();
		Input.touchList.Clear();
		Host.Frame();
	}

	static void Touches(params Touch[] touches)
	{
		Input.touchList.AddRange(touches);
		Host.Frame();
		Input.touchList.Clear();
	}

	static Touch Finger(float x, float y, float dx, float dy, TouchPhase phase) =>
		new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };

	static GameObject Car() => GameObject.FindGameObjectWithTag("Player");

	public static void Command(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		string rest = line.Trim().Substring(a[0].Length).Trim();
		switch (a[0])
		{
			case "wait":
				Host.Run(int.Parse(a[1]));
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(a[1]);
				Input.keys.Add(key);
				Host.Run(int.Parse(a[2]));
				Input.keys.Remove(key);
				break;
			case "tap":
				Tap(F(a[1]), F(a[2]));
				break;
			case "press":
				GUICall[] on = GUI.calls.Where(c => c.text == rest && (c.kind == "Button" || c.kind == "DrawTexture")).ToArray();
				if (on.Length == 0)
				{
					Console.WriteLine("not on the screen: " + rest);
					break;
				}
				Tap(on[0].rect.center.x, Screen.height - on[0].rect.center.y);
				break;
			case "drag":
				Touches(Finger(F(a[1]), F(a[2]), F(a[3]), F(a[4]), TouchPhase.Moved));
				break;
			case "pinch":
				// Two fingers land D1 apart about the middle of the screen, then move to D2 apart.
				float x = Screen.width / 2, y = Screen.height / 2, d1 = F(a[1]) / 2, d2 = F(a[2]) / 2;
				Touches(Finger(x - d1, y, 0, 0, TouchPhase.Began), Finger(x + d1, y, 0, 0, TouchPhase.Began));
				Touches(Finger(x - d2, y, d1 - d2, 0, TouchPhase.Moved), Finger(x + d2, y, d2 - d1, 0, TouchPhase.Moved));
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(a[1]), Input.acceleration.y, Input.acceleration.z);
				break;
			case "click":
				Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == rest && b.enabled);
				if (button == null) Console.WriteLine("no button " + rest);
				else button.onClick.Invoke();
				break;
			case "move":
				Car().transform.position = new Vector3(F(a[1]), F(a[2]), F(a[3]));
				break;
			case "speed":
				Car().GetComponent<Rigidbody>().velocity = Car().transform.forward * F(a[1]);
				break;
			case "slip":
				foreach (WheelCollider w in Car().GetComponentsInChildren<WheelCollider>())
				{
					w.forwardSlip = F(a[1]);
					w.sidewaysSlip = F(a[2]);
				}
				break;
			case "crash":
				Crash(F(a[1]));
				break;
			case "show":
				Console.Write(Show());
				break;
			case "look":
				GameObject[] found = Host.Scene().Where(g => g.name.StartsWith(rest)).ToArray();
				if (found.Length == 0) Console.WriteLine("nothing named " + rest);
				foreach (GameObject g in found) Look(g.transform, "");
				break;
			case "quit":
				Host.quit = true;
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	// A head-on hit with what lies ahead of the car, as the physics would report it.
	static void Crash(float v)
	{
		Transform car = Car().transform;
		if (!Physics.Raycast(car.position + Vector3.up * 0.8f, car.forward, out RaycastHit hit, 20))
		{
			Console.WriteLine("nothing ahead to hit");
			return;
		}
		ContactPoint contact = new ContactPoint { point = hit.point, normal = -car.forward, thisCollider = car.GetComponent<BoxCollider>(), otherCollider = hit.collider };
		car.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = -car.forward * v, contacts = new[] { contact } });
		// A joint on what was hit, such as a pole's, breaks.
		hit.collider.gameObject.SendMessage("OnJointBreak", v);
	}

	// What the engine would draw of an object and its children: each one's engine components with
	// their plain values, and a renderer's shared materials (its materials would make copies).
	static void Look(Transform t, string indent)
	{
		Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? " active " : " inactive ") + t.position + " heading " + Value(t.eulerAngles.y));
		foreach (Component c in t.gameObject.GetComponents(typeof(Component)).Where(c => c.GetType().Namespace?.StartsWith("Unity") == true))
		{
			List<string> values = new List<string>();
			foreach (MemberInfo m in c.GetType().GetMembers().Where(m => m.DeclaringType.IsSubclassOf(typeof(Component))))
				if (m is FieldInfo f && Plain(f.FieldType)) values.Add(f.Name + "=" + Value(f.GetValue(c)));
				else if (m is PropertyInfo p && Plain(p.PropertyType) && p.GetIndexParameters().Length == 0) values.Add(p.Name + "=" + Value(p.GetValue(c)));
			if (c is Renderer r) values.AddRange(r.sharedMaterials.Select(m => "material " + m?.name + "=" + m?.color));
			Console.WriteLine(indent + "  " + c.GetType().Name + " " + string.Join(" ", values));
		}
		foreach (Transform child in Enumerable.Range(0, t.childCount).Select(t.GetChild)) Look(child, indent + "  ");
	}
	static bool Plain(Type type) => type.IsValueType || type == typeof(string);
	// A struct of the engine's that doesn't print itself, such as a WheelFrictionCurve, prints its fields.
	static string Value(object v) => v is ValueType && v.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(ValueType)
		? "{" + string.Join(" ", v.GetType().GetFields().Select(f => f.Name + "=" + Value(f.GetValue(v)))) + "}"
		: Convert.ToString(v, CultureInfo.InvariantCulture);

	public static string Show()
	{
		StringBuilder s = new StringBuilder("level " + Application.loadedLevel + "\n");
		foreach (GUICall c in GUI.calls) s.Append(c).Append('\n');
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) s.Append("text " + t.name + ": " + t.text + "\n");
		foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>()) s.Append("button " + b.name + "\n");
		return s.ToString();
	}
}
