/*
 * Title-screen character: on start it takes its texture from ChangeTex by its number, then walks
 * through Locomotion with a random speed and heading on some frames. When it touches an object
 * named FLOOR it is moved back to a local position of (0,1,0).
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TitleCharacterMotion : MonoBehaviour {
	
	protected Animator animator;
	
	public float speed;
	public float direction;
	public Locomotion locomotion;
	
	// 合計時間
	public int totalTime;
	// 自分の番号
	public int myPockleNo;
	// 共通オブジェクト
	public GameObject COMMON;
	
	void Start () {
		animator = GetComponent<Animator>();
		// lacomotion が作られる前にAnimator を入れます。
		locomotion = new Locomotion(animator);
		COMMON = GameObject.Find("Common");
		COMMON.GetComponent<ChangeTex>().SelectTexture(gameObject,myPockleNo);
		// Only a starting value: Update overwrites it with the truncated Time.time on every 60th
		// frame.
		totalTime = Random.Range(3,9);
	}
	
	void Update () {
		// フレーム数から経過時間を足す（経過秒数に変換する）
		if(Time.frameCount%60==0){
			totalTime = (int)Time.time;
			// Every 60th frame, only whole seconds that are multiples of 10 roll a new speed 0..6
			// and heading; other samples zero the turn.
			if(totalTime%10==0){
				speed = Random.Range(0, 7);
				direction = Random.Range(-180,180);
			}
			else{
				direction=0;
			}
		}
		// Locomotion再生
		locomotion.Do(speed, direction);
	}
	
	void OnTriggerEnter (Collider col)
	{
		Debug.Log ("Enter!");
		if(col.gameObject.name == "FLOOR"){
			Debug.Log("落ちたよ");
			gameObject.transform.localPosition = new Vector3(0,1,0);
		}
	}
}
