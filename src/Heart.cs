using UnityEngine;

/// <summary>
/// The tutorial's heart: TutorialTouchObj sends DeleteHeart when a drag passes over it.
/// </summary>
public class Heart : MonoBehaviour {

	void DeleteHeart ()
	{
		Destroy(gameObject);
	}
}
