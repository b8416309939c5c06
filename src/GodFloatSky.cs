/*
 * Bobs the object vertically around its start position by a sine of game time times floatValue.
 */
using UnityEngine;

public class GodFloatSky : MonoBehaviour {

	// 上下に揺れる幅
	public float floatValue;

	Vector3 basePos;

	void Start ()
	{
		basePos = transform.position;
	}

	// 置かれた位置を中心にふわふわ浮く
	void Update ()
	{
		transform.position = basePos + Vector3.up * Mathf.Sin(Time.time) * floatValue;
	}
}
