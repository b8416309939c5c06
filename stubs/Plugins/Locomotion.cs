// Stand-in for the Locomotion helper of Unity's Mecanim sample (not the real one): it sets the
// animator's Speed and Direction. Walking comes from root motion, which the stand-in engine does
// not play.
using UnityEngine;

public class Locomotion {
	readonly Animator animator;

	public Locomotion(Animator animator) { this.animator = animator; }

	public void Do(float speed, float direction) {
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
