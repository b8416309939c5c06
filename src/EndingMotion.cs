/*
 * Keeps an ending-scene character cycling random spray animations: each frame it sets a variant
 * 1..4 until a spray-tagged state from the previous frame appears, then sets 0.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class EndingMotion : MonoBehaviour {
	protected Animator animator;
	AnimatorStateInfo state;
	
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	void Update () {
		
		if (animator) {
			_Spray();
		}
		// アニメーションの情報を ステートの変数に入れる。
		state = animator.GetCurrentAnimatorStateInfo(0);
	}
	
	void _Spray () {
		if (state.IsTag("spray")) {
			animator.SetInteger("Spray", 0);
		} else {
			int spray = Random.Range(1, 5);
			animator.SetInteger("Spray", spray);
		}
	}
}
