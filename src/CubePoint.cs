/*
 * Holds a cubemap and a label, and draws an editor gizmo icon at this object's position.
 */
using UnityEngine;


public class CubePoint : MonoBehaviour {

	// cubemap
	public Cubemap cubemaps;

	public string	cubePointName = "Name";
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(this.transform.position,"../cubeGen/Gizmos/cGizmo.png");
	}
}
