using UnityEngine;

/// <summary>
/// The tutorial's camera rig: while a character is targeted, the rig stands on it, so the camera
/// under the rig keeps it in view.
/// </summary>
public class TutorialMoveCamera : MonoBehaviour {

	public GameObject targetPockle;

	void Update ()
	{
		if (targetPockle) {
			transform.position = targetPockle.transform.position;
		}
	}
}
