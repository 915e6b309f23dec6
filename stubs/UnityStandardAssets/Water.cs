// Stand-in for the engine's standard-assets water component (Unity): only the mode that
// waterqual.cs sets; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.Water
{
	public class Water : MonoBehaviour
	{
		public enum WaterMode { Simple = 0, Reflective = 1, Refractive = 2 }

		public WaterMode waterMode = WaterMode.Refractive;
	}
}
