/*
 * Tells taps from drags on the primary button and catches the tapped character. A press records
 * its position, and any held frame more than 5 pixels away marks moving. A release raycasts only
 * if moving stayed false, then clears it. A hit on a BODY adds heart times power points and
 * removes that character.
 */
using UnityEngine;

/// <summary>
/// Main scene input: a tap (press and release without a drag) on a character's BODY catches it.
/// </summary>
public class TouchObj : MonoBehaviour {

	public GameObject Particle_sweat;

	public Vector3 touchDownPos;

	private bool moving;

	void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			touchDownPos = Input.mousePosition;
		}
		// 5ピクセル以上動いたらドラッグ
		if (Input.GetMouseButton(0) && Vector3.Distance(touchDownPos, Input.mousePosition) > 5) {
			moving = true;
		}
		if (Input.GetMouseButtonUp(0)) {
			if (!moving) {
				GetClickObj();
			}
			moving = false;
		}
	}

	// タップしたPockleを捕まえてポイントを足す
	void GetClickObj ()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if (Physics.Raycast(ray, out hit, 100) && hit.collider.gameObject.name == "BODY") {
			GameObject pockle = hit.collider.transform.parent.gameObject;
			CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
			GetComponent<DataManager>().AddPoint(motion.myPockleHeart * motion.myPocklePower);
			GetComponent<DataManager>().RenewPointInfo();
			GetComponent<ApperPockle>().deleteCharacter(pockle);
		}
	}
}
