/*
 * Drives a wandering character through its Animator: a shared Locomotion helper walks it with
 * speed and direction, and public flags ask for one-off or looping actions. Update rolls a random
 * action on some frames, with some actions allowed only once level reaches a threshold, and turns
 * the flags into Animator parameters. The one-off helpers keep a parameter raised until the state
 * read on the previous frame shows the target animation, then clear both parameter and flag.
 * Collisions set flags too: walls pick a level-gated action, obstacles request a climb jump, and
 * reset areas clear actions and teleport the character.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CharacterMotion : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start; Locomotion is built on this same Animator, so both write to one
	/// controller.
	/// </summary>
	protected Animator animator;
		
	/// <summary>
	/// One-off requests; Update serves at most one of Jump, Dive, Spray and BreakDance per frame,
	/// in that priority.
	/// </summary>
	public bool Single_Jump;
	public bool Single_Dive;
	public bool Single_Spray;
	public bool Single_ClimbJump;
	public bool Climb;
	public bool Prone;
	public bool Sit;
	public bool Sleep;
	public bool BreakDance;
	public bool MatchTarget;
	
	public float direction;// 回転量
	public Locomotion locomotion;
	public float speed = 3f;
	
	// タッチカウント
	public int touchCount;
	// 合計時間
	public int totalTime;
	// タッチフラグ
	public bool isTouching;
	// Sweatフラグ
	public bool isSweat;
	// プレイヤーのレベルを入れる変数
	public int level;
	// 自分の番号
	public int myPockleNo;
	// 自分の好感度
	public int myPockleHeart;
	// 自分の攻撃力
	public int myPocklePower;
	// 共通オブジェクト
	public GameObject COMMON;
	public GameObject balloon;
	public GameObject balloonModel;
	
	/// <summary>
	/// Written at the end of Update, so the action helpers always see the state from the previous
	/// frame.
	/// </summary>
	AnimatorStateInfo state;
	
	//障害物のターゲットとなるポジション
	Vector3 m_Target = new Vector3();
	
	/// <summary>
	/// Set by Climb, Sit and the wall handler; while true the wall handler rolls no new action, and
	/// ResetAction leaves it (and isSweat) unchanged.
	/// </summary>
	public bool isEternalAction;

	void Start () {
		animator = GetComponent<Animator>();
		// lacomotion が作られる前にAnimator を入れます。
		locomotion = new Locomotion(animator);
		// 回転をランダムに入れる
		direction = Random.Range(-180,180);

		// Level comes from the DataManager on the object named Common, read once; later level
		// changes are not seen here.
		COMMON = GameObject.Find("Common");
		// 現在のレベルを取得
		level = COMMON.GetComponent<DataManager>().level;
	}

	void ResetAction ()
	{
		Single_Jump = false;
		Single_Dive = false;
		Single_Spray = false;
		Single_ClimbJump = false;
		Climb = false;
		Prone = false;
		Sit = false;
		Sleep = false;
		BreakDance = false;
	}
	
	void Update () {
		// フレーム数から経過時間を足す（経過秒数に変換する）
		if(Time.frameCount%60==0){
			totalTime = (int)Time.time;
			if(totalTime%10==0){
				// ランダムでモーションを移行する
				switch(Random.Range(0,50)){
				default:
					speed = Random.Range(0, 7);
					direction = Random.Range(-180,180);
					break;
				case 1:
				case 2:
				case 3:
					Single_Jump = true;
					break;
				case 4:
				case 5:
				case 6:
					Single_Dive = true;
					break;
				case 7:
					if(level >= 14){
						Prone = true;
					}
					break;
				case 8:
					if(level >= 6){
						Sit = true;
					}
					break;
				case 9:
				case 10:
					if(level >= 9){
						Sleep = true;
					}
					break;
				case 11:
				case 12:
					if(level >= 20){
						BreakDance = true;
					}
					break;
				case 13:
				case 14:
					if(level >= 24){
						Climb = true;
					}
					break;
				}
			}else{
				// Other checks zero the turn, so a random heading set above is applied for about
				// one sampled frame before walking straight.
				direction=0;
			}
		}

		// Locomotion再生
		if(locomotion != null) locomotion.Do(speed, direction);
		
		// 連れてるモーション
		if (animator) {
			if (Single_Jump) {
				_Jump();
			} else if (Single_Dive) {
				_Dive();
			} else if (Single_Spray) {
				_Spray();
			} else if (BreakDance) {
				_BreakDance();
			}
			if (Single_ClimbJump) {
				ProcessMatchTarget();
				_ClimbJump();
			}
			
			// Climb and Sit pre-empt Prone; when none is set, every looping parameter is lowered
			// each frame.
			if (Climb) {
				// ポケコがボードを登りきった
				if(transform.localPosition.y >= 5){
					// Climbループをoffにして
					animator.SetBool("Climb",false);
					// 位置の微調整
					transform.localPosition = new Vector3(transform.localPosition.x,5.1f,transform.localPosition.z);
					if(isSweat == false){
						isSweat = true;
						GameObject effect = (GameObject)Instantiate(COMMON.GetComponent<TouchObj>().Particle_sweat);
						effect.transform.position = transform.position + (Vector3.up * 0.1f);
						// 親を設定
						effect.transform.parent = transform;
						// パーティクルスタート
						effect.particleSystem.Play();
					}
				}else{
					_Climb();
				}
				isEternalAction = true;
			} else if (Sit) {
				animator.SetBool("Sit", true);
				isEternalAction = true;
			} else if (Prone) {
				_Prone();
			} else {
				animator.SetBool("Climb", false);
				animator.SetBool("ClimbIdle", false);
				animator.SetBool("Sit", false);
				animator.SetBool("Prone", false);
				animator.SetBool("ProneIdle", false);
			}
			
			if (Sleep) {
				animator.SetBool("Sleep", true);
				// The balloon is created only while missing and parented to the nose bone, so it
				// follows the head for the rest of the sleep.
				if(balloon==null){
						balloon = (GameObject)Instantiate(balloonModel);
						// 親を設定
						balloon.transform.parent = transform.Find("metarig/hips/spine/neck/head/nose").gameObject.transform;
						// 位置の初期化
						balloon.transform.position = transform.Find("metarig/hips/spine/neck/head/nose").gameObject.transform.position;
						balloon.transform.eulerAngles = transform.eulerAngles;
						balloon.transform.localScale = new Vector3(1,1,1);
				}
			} else {
				animator.SetBool("Sleep", false);
				Destroy(balloon);
			}
		}
		// アニメーションの情報を ステートの変数に入れる。
		state = animator.GetCurrentAnimatorStateInfo(0);
		
		// 死ぬアニメーションが終わったらフラグを戻す
		if (state.IsName("Locomotion.Dying")) {
			animator.SetBool("Die", false);
		}
	}
	
	
	
	/// <summary>
	/// A held true Jump lets the controller transition; once the previous frame's state is Jump,
	/// the parameter is lowered so it does not loop.
	/// </summary>
	void _Jump () {
		if (state.IsName("Locomotion.Jump")) {
			animator.SetBool("Jump", false);
			Single_Jump = false;
		} else {
			animator.SetBool("Jump", true);
		}
	}
	
	void _Dive () {
		if (state.IsName("Locomotion.Dive")) {
			animator.SetBool("Dive", false);
			Single_Dive = false;
		} else {
			animator.SetBool("Dive", true);
		}
	}
	
	/// <summary>
	/// Picks a random variant 1..4 (max is exclusive) each frame until a state tagged spray is
	/// reached, then resets to 0.
	/// </summary>
	void _Spray () {
		if (state.IsTag("spray")) {
			animator.SetInteger("Spray", 0);
			Single_Spray = false;
		} else {
			int spray = Random.Range(1, 5);
			animator.SetInteger("Spray", spray);
		}
	}
	
	void _BreakDance () {
		if (state.IsName("Locomotion.BreakDance")) {
			animator.SetBool("BreakDance", false);
			BreakDance = false;
		} else {
			animator.SetBool("BreakDance", true);
		}
	}
	
	// 「IsInTransition」はアニメーションが切り替わる瞬間を取ります。つまり、ステージが切り変わっていたら、これ以降の処理をやらない、と書いてます。
	void ProcessMatchTarget () {
		// Matching is skipped while a transition is running and applied only once the ClimbJump
		// state itself is current.
		if (animator.IsInTransition(0)) {
			return;
		}
		
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("Locomotion.ClimbJump")) {
			// Only the root position is pulled to m_Target (weight 1 per axis, rotation weight 0),
			// over normalized time 0.15 to 0.2 of the clip.
			animator.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 1, 1), 0), 0.15f, 0.2f);
		}
	}
	
	/// <summary>
	/// Casts 0.1 units forward; only an Obstacle hit sets a landing target and raises ClimbJump, so
	/// any other result lowers it.
	/// </summary>
	void _ClimbJump () {
		bool klein = false;
		RaycastHit hit;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		if (Physics.Raycast(transform.position, forward, out hit, 0.1f)) {
			if (hit.collider.tag == "Obstacle") {
				// 当たったレイの場所に、移動ターゲットを置く。
				m_Target = hit.point;
				// 移動ターゲットのYの高さ＝ボードの高さ、が着地点となり、そこに立てれば大丈夫。ですが、正確に「ー0．１つ分足しても」いいと思います。正確にとるためです。
				m_Target.y = hit.collider.bounds.max.y - 0.09f;
				klein = hit.distance < 0.1;
			}
		}
		animator.SetBool("ClimbJump", klein);
	}
	
	void _Prone () {
		animator.SetBool("ProneIdle", true);
		animator.SetBool("Prone", true);
		// Forward movement is scaled by the controller's ProneSpeed curve value, so it only moves
		// when the clip drives that value.
		transform.position += transform.forward * animator.GetFloat("ProneSpeed") * Time.deltaTime;
	}
	
	void _Climb () {
		animator.SetBool("ClimbIdle", true);
		animator.SetBool("Climb", true);
		// Same as prone but upward, with ClimbSpeed doubled per second of frame time.
		transform.position += transform.up * animator.GetFloat("ClimbSpeed") * 2 * Time.deltaTime;
	}
	
	void DieAction () {
		animator.SetBool("Die", true);
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// 壁に登る
		if (hit.gameObject.tag == "Wall") {
			// ほかのアクションをOFFに
			animator.SetBool("Prone",false);
			animator.SetBool("ProneIdle",false);
			Prone = false;
			// 永続的なアクションに移行してるかチェック
			if(!isEternalAction){
				// ランダムでモーションを移行する
				int range = 0;
				// Level sets the upper bound of the roll (max exclusive): level 10 gives range 11,
				// rolls 1..10, half climbing without a loop and half sitting; below 6 it always
				// climbs without a loop.
				if(level >= 26){
					range = 16;
				}else if(level >= 17){
					range = 13;
				}else if(level >= 6){
					range = 11;
				}else{
					range = 6;
				}
				switch(Random.Range(1,range)){
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					// ループなしで登る
					isEternalAction = true;
					break;
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
					// 座る
					Sit = true;
					break;
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
					// ループありで登る
					Climb = true;
					break;
				}
			}
		// 障害物
		} else if (hit.gameObject.tag == "Obstacle") {
			// 障害物があったらよける
			Single_ClimbJump = true;
		// エリア外
		} else if (hit.gameObject.tag == "ResetArea") {
			// アクションをリセット
			ResetAction();
			// 位置をリセットする
			gameObject.transform.position = new Vector3(0,1,0);
		}
	}
}
