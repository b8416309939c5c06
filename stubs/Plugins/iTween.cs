// Stand-in for the iTween plug-in (not the real one): no tweening, the object takes the end value
// at once; axes that the hash leaves out keep theirs. ShakeScale and Stop leave it as it is.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeOutCirc }

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static Vector3 With(Vector3 v, Hashtable args) {
		return new Vector3(Axis(args, "x", v.x), Axis(args, "y", v.y), Axis(args, "z", v.z));
	}

	static float Axis(Hashtable args, string axis, float keep) {
		return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : keep;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		target.transform.localScale = With(target.transform.localScale, args);
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		if (args.ContainsKey("islocal") && (bool)args["islocal"]) {
			target.transform.localPosition = With(target.transform.localPosition, args);
		} else {
			target.transform.position = With(target.transform.position, args);
		}
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		Transform t = target.transform;
		t.position = t.position + t.TransformDirection(With(Vector3.zero, args));
	}

	public static void ShakeScale(GameObject target, Hashtable args) { }

	public static void Stop(GameObject target) { }
}
