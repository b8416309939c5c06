using UnityEngine;

/// <summary>
/// Magic time effects, applied by TimeManager.
/// </summary>
public class ItemManager : MonoBehaviour {

	// ゲームの速さを変える
	public void MagicTimeSpeed(float speed)
	{
		Time.timeScale = speed;
	}

	// Pockleの大きさを変える(今いるPockleも)
	public void MagicScale(float scale)
	{
		ApperPockle apper = GetComponent<ApperPockle>();
		apper.pockleScale = scale;
		foreach (GameObject pockle in apper.active_ossans) {
			if (pockle) {
				pockle.transform.localScale = new Vector3(scale, scale, scale);
			}
		}
	}
}
