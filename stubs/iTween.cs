// Stand-in for the iTween tween library: MoveTo and RotateTo on local values, linear, frame by frame.
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween: moves the local position or local angles of its object to the target over its time.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	private bool m_isRotation;
	private Vector3 m_from;
	private Vector3 m_to;
	private float m_time;
	private float m_elapsed;

	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, false); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, true); }

	static void Launch (GameObject target, Hashtable args, bool isRotation) {
		var tween = target.AddComponent<iTween> ();
		tween.m_isRotation = isRotation;
		tween.m_from = isRotation ? target.transform.localEulerAngles : target.transform.localPosition;
		tween.m_to = new Vector3 (Axis (args, "x", tween.m_from.x), Axis (args, "y", tween.m_from.y), Axis (args, "z", tween.m_from.z));
		tween.m_time = System.Convert.ToSingle (args["time"]);
	}

	static float Axis (Hashtable args, string key, float current) {
		return args.ContainsKey (key) ? System.Convert.ToSingle (args[key]) : current;
	}

	void Update () {
		m_elapsed += Time.deltaTime;
		Vector3 value = m_from + (m_to - m_from) * Mathf.Lerp (0, 1, m_elapsed / m_time);
		if (m_isRotation)
			transform.localEulerAngles = value;
		else
			transform.localPosition = value;
		if (m_elapsed >= m_time)
			Destroy (this);
	}
}
