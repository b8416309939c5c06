/*
 * Tutorial character that stands still until Move sets its speed to 3; it walks through
 * Locomotion, and any direction set from outside lasts one Update.
 */
using UnityEngine;

public class TutorialCharacterMotion : MonoBehaviour {
	
	protected Animator animator;
	
	public float speed;
	public float direction;
	public Locomotion locomotion;
	
	// タッチカウント
	public int touchCount;
	// 自分の番号
	public int myPockleNo;
	// 自分の好感度
	public int myPockleHeart;
	// 自分の攻撃力
	public int myPocklePower;
	// 共通オブジェクト
	public GameObject COMMON;
	
	void Start () {
		animator = GetComponent<Animator>();
		// lacomotion が作られる前にAnimator を入れます。
		locomotion = new Locomotion(animator);
		COMMON = GameObject.Find("Common");
	}
	
	void Update () {
		// Locomotion再生
		locomotion.Do(speed, direction);
		// Zeroed after each Do, so a turn lasts only one frame.
		direction = 0f;
	}

	void Move ()
	{
		speed = 3f;
		Debug.Log("動くよ");
	}
}
