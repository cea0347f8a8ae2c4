// Stand-in for the Unity engine: its value types, static helpers and the plain components that the scripts use.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>
	/// Plain model: a rotation is its Euler angles in degrees.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public enum Space { World, Self }

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * (t < 0 ? 0 : t > 1 ? 1 : t);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static System.Random s_random = new System.Random ();

		public static float Range (float min, float max) { return min + (float)s_random.NextDouble () * (max - min); }

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max) { return s_random.Next (min, max); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> s_values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return s_values.TryGetValue (key, out object value) && value is int number ? number : defaultValue; }
		public static void SetInt (string key, int value) { s_values[key] = value; }
		public static string GetString (string key, string defaultValue) { return s_values.TryGetValue (key, out object value) && value is string text ? text : defaultValue; }
		public static void SetString (string key, string value) { s_values[key] = value; }
		public static void DeleteAll () { s_values.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute (string header) { }
	}

	public class WaitForSeconds {
		internal float m_seconds;

		public WaitForSeconds (float seconds) { m_seconds = seconds; }
	}

	public class Rigidbody : Component {
		public float drag;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class CharacterJoint : Component {
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	/// <summary>
	/// Its values are copied on each write, so that an instantiated copy never shares them with its original.
	/// </summary>
	public class Animator : Component {
		Dictionary<string, int> m_integers;

		public void SetInteger (string name, int value) {
			m_integers = new Dictionary<string, int> (m_integers ?? new Dictionary<string, int> ()) { [name] = value };
		}

		public int GetInteger (string name) { return m_integers != null && m_integers.TryGetValue (name, out int value) ? value : 0; }
	}

	public class AudioClip : Object { }

	/// <summary>
	/// Writes the name of each clip that it plays as a line.
	/// </summary>
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { System.Console.WriteLine (clip.name); }
	}
}
