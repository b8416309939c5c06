/*
 * Spawns characters on a timer up to maxPockle, tracks the ones alive, and records each one
 * removed. Update advances countUp and calls LoadCharacter once countUp reaches
 * (pockleValueNow+1)*nextApperTime. The number alive therefore follows the count of whole
 * intervals elapsed, and deleteCharacter subtracts one interval per removal to keep that relation.
 * LoadCharacter picks a number and dresses the model through ChangeTex. It places the model at a
 * fixed spot from NewPocklePos/NewPockleAngle or at a random spot, then pushes it to the front of
 * active_ossans.
 */
using UnityEngine;

public class ApperPockle : MonoBehaviour {

	public Entity_Pockle PockleFile;

	[HideInInspector]
	public GameObject COMMON;

	public GameObject pockleModel;

	/// <summary>
	/// Number of the character last built by LoadCharacter; it indexes PockleFile rows, the
	/// ChangeTex arrays and DataManager.pockleData.
	/// </summary>
	public int instantPockleNo;

	public int maxPockle;
	public int nextApperTime;

	/// <summary>
	/// Count of characters alive, raised by LoadCharacter and lowered by deleteCharacter.
	/// </summary>
	public int pockleValueNow;

	/// <summary>
	/// True while an unregistered character forced by the scan in LoadCharacter is pending;
	/// deleting an unregistered one clears it, so the scan forces at most one at a time.
	/// </summary>
	public bool isActiveNewPockle = false;
	public GameObject NewPockleInfo;

	public float pockleScale;

	public GameObject apperMark,timerMark,cut10sBtn,sideBase,pockleFolder;
	/// <summary>
	/// Live characters, newest at index 0; Update reads index pockleValueNow, so the array needs
	/// maxPockle+1 slots once the cap is reached.
	/// </summary>
	public GameObject[] active_ossans;

	public GameObject TimeBar;

	/// <summary>
	/// Seconds accumulated toward spawns, kept between 0 and maxPockle*nextApperTime.
	/// </summary>
	public float countUp;

	public GameObject KingHouseModel;

	public bool isKingHouseApper = false;

	/// <summary>
	/// When set, the next spawn builds only number 36 and then stops this component.
	/// </summary>
	public bool isReturnEnding = false;

	void Awake()
	{
		COMMON = GameObject.Find("Common");
	}

	/// <summary>
	/// Advances the timer, spawns at most one character per frame, closes gaps in active_ossans and
	/// switches the side panel between countdown and count display.
	/// </summary>
	void Update()
	{
		// いずれかの生成時間
		if (countUp >= maxPockle*nextApperTime) {
			// Clamped at the cap, e.g. 300 when maxPockle is 5 and nextApperTime 60; no time is
			// added on a frame that clamps.
			countUp = maxPockle*nextApperTime;
		}
		// 時間を戻したとき
		else if (countUp < 0) {
			countUp = 0;
		}
		else {
			countUp += Time.deltaTime;
		}

		// poclke生成
		if(countUp <= maxPockle * nextApperTime &&
		   countUp >= (pockleValueNow+1)*nextApperTime){
			LoadCharacter();
		}

		// 自動Pockle再選出処理
		for (int i = pockleValueNow; i >= 1; i--) {
			if(!active_ossans[i-1]){
				active_ossans[i-1] = active_ossans[i];
				active_ossans[i] = null;
			}
		}

		// タイム表示
		if (pockleValueNow == 0) {

			// 次のPocklePopUp待機表示
			if (apperMark.activeSelf) {
				apperMark.SetActive (false);
				timerMark.SetActive (true);
				TimeBar.SetActive(true);

				sideBase.GetComponent<UITexture> ().color = new Color (129 / 255f, 239 / 255f, 1);
			}

			// 次のPocklePopUp残り時間表示
			int time_remain = Mathf.FloorToInt (nextApperTime-countUp);
			timerMark.transform.GetComponentInChildren<UILabel> ().text = "" + (time_remain+1);


			// 待機時間バー調整
			float time_sec = (time_remain+1) / 60f;
			TimeBar.GetComponent<UISprite>().fillAmount = time_sec;


			// The skip button stays hidden for the first 15 seconds of a wait and appears between
			// 15 and 16; past that its state is left alone, so Cut10Sec hides it for the rest of
			// the wait.
			if (countUp <= 15) {
				cut10sBtn.SetActive (false);
			} else if (countUp <= 16) {
				cut10sBtn.SetActive (true);
			}
		} 

		// 現在のPockle数表示
		else {

			// Runs once on the switch to count mode; apperMark is activated before RenewPockleInfo
			// because that method writes only while apperMark is visible.
			if (timerMark.activeSelf) {
				apperMark.SetActive (true);
				timerMark.SetActive (false);
				TimeBar.SetActive(false);
				sideBase.GetComponent<UITexture> ().color = new Color (255 / 255f, 208 / 255f, 107 / 255f);

				RenewPockleInfo();
			}
		}
	}

	/// <summary>
	/// Builds one character, makes it the newest entry of active_ossans and refreshes the count
	/// label; Update is its only caller.
	/// </summary>
	void LoadCharacter(){

		// Ending path: always number 36, at its fixed spot, floating with motion off; it returns
		// before the active_ossans shift, and disabling this component stops Update and further
		// spawns.
		if (isReturnEnding) {
			pockleValueNow += 1;

			instantPockleNo = 36;
			GameObject _clone = Instantiate (pockleModel) as GameObject;
			_clone.transform.parent = pockleFolder.transform;
			_clone.name = "pockle" + instantPockleNo;
			GetComponent<ChangeTex> ().SelectTexture (_clone, instantPockleNo);
			_clone.GetComponent<CharacterMotion> ().myPockleNo = instantPockleNo;
			_clone.GetComponent<CharacterMotion> ().myPockleHeart = PockleFile.sheets [0].list [instantPockleNo].Heart;
			_clone.GetComponent<CharacterMotion> ().myPocklePower = PockleFile.sheets [0].list [instantPockleNo].Love;
			_clone.transform.position = NewPocklePos (instantPockleNo);
			_clone.transform.eulerAngles = NewPockleAngle (instantPockleNo);
			_clone.GetComponent<CharacterMotion> ().enabled = false;
			_clone.transform.localScale = new Vector3 (1, 1, 1);
			Destroy (_clone.GetComponent<CharacterController> ());
			_clone.AddComponent<GodFloatSky> ();
			_clone.GetComponent<GodFloatSky> ().floatValue = 0.1f;
			this.enabled = false;

			return;
		
		}



		pockleValueNow += 1;

		// Random choice from DataManager, which the scan below may replace.
		instantPockleNo = COMMON.GetComponent<DataManager> ().RandamPockleNo ();

		// With none pending, the lowest number from 1 to 36 whose registration count is 0 replaces
		// the random choice; if every one is registered the random number stands.
		if(!isActiveNewPockle){
			for (int i=1; i <= 36; i++) {
				if(COMMON.GetComponent<DataManager>().pockleData[i] == 0){
					instantPockleNo = i;
					isActiveNewPockle = true;
					NewPockleInfo.SetActive(true);
					break;
				}
			}
		}

		GameObject clone = Instantiate (pockleModel) as GameObject;
		clone.transform.parent = pockleFolder.transform;
		clone.name = "pockle" + instantPockleNo;

		GetComponent<ChangeTex>().SelectTexture(clone, instantPockleNo); // テクスチャ調整
		clone.transform.localScale = new Vector3 (pockleScale, pockleScale, pockleScale);

		clone.GetComponent<CharacterMotion>().myPockleNo = instantPockleNo;

		// Heart is tripled at scale exactly 20 and doubled at exactly 5; Love is never scaled.
		if(pockleScale == 20){
			clone.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart*3;
		}
		else if(pockleScale == 5){
			clone.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart*2;
		}
		else{
			clone.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart;
		}

		clone.GetComponent<CharacterMotion>().myPocklePower = PockleFile.sheets[0].list[instantPockleNo].Love;


		// 図鑑に登録されていない場合
		if (COMMON.GetComponent<DataManager> ().pockleData [instantPockleNo] == 0) {
			clone.transform.position = NewPocklePos(instantPockleNo);
			clone.transform.eulerAngles = NewPockleAngle(instantPockleNo);
			clone.GetComponent<CharacterMotion> ().enabled = false;

			// Unregistered number 36 floats at scale 1, and this component is disabled so spawning
			// stops. Slots 0 to pockleValueNow-1 are destroyed, and since the clone is not yet in
			// the array they hold only earlier characters.
			if (instantPockleNo == 36) {
				clone.transform.localScale = new Vector3 (1, 1, 1);
				Destroy (clone.GetComponent<CharacterController> ());
				clone.AddComponent<GodFloatSky> ();
				clone.GetComponent<GodFloatSky> ().floatValue = 0.1f;

				for (int i = 0; i < pockleValueNow; i++) {
					Destroy(active_ossans[i]);
				}

				this.enabled = false;
			}
		} else if(COMMON.GetComponent<DataManager>().level <= 3) {
			clone.transform.position = new Vector3(Random.Range(-3f,3f), 4.5f, Random.Range(-3f,3f));
		} else {
			clone.transform.position = new Vector3(Random.Range(-7f,7f), 4.5f, Random.Range(-8.5f,7.5f));
		}

		// Number 6 keeps CharacterMotion on in Sleep mode, even after the unregistered branch
		// turned it off.
		if (instantPockleNo == 6) { // Pockle　ねむぱ
			clone.GetComponent<CharacterMotion> ().enabled = true;
			clone.GetComponent<CharacterMotion> ().Sleep = true;
		} else if (instantPockleNo == 30) { // Pockle　ロビナス
			// Number 30 is enlarged (scale 20 gives 40, scale 5 gives 15) and always takes its
			// fixed spot.
			if(pockleScale >= 20){
				clone.transform.localScale = new Vector3 (pockleScale*2, pockleScale*2, pockleScale*2);
			}
			else{
				clone.transform.localScale = new Vector3 (pockleScale*3, pockleScale*3, pockleScale*3);
			}
			clone.transform.position = NewPocklePos(instantPockleNo);
		} else if (instantPockleNo == 35) { // Pockle　キング
			// Number 35 brings KingHouseModel only the first time; later spawns keep the position
			// chosen above.
			if (!isKingHouseApper) {
				isKingHouseApper = true;
				Instantiate (KingHouseModel);
				clone.transform.position = NewPocklePos(instantPockleNo);
				clone.transform.eulerAngles = NewPockleAngle(instantPockleNo);
				clone.GetComponent<CharacterMotion> ().enabled = false;
			}
		}
		
		// 自動Pockle再選出処理
		for (int i = maxPockle-1; i > 0; i--) {
			active_ossans[i] = active_ossans[i-1];
		}

		active_ossans [0] = clone;

		RenewPockleInfo ();

	}

	/// <summary>
	/// Fixed world position for each number 1 to 36; any other number gets (0, 6, 0).
	/// </summary>
	public Vector3 NewPocklePos(int no){
		Vector3 vec = new Vector3 (0, 6, 0);

		switch(no){
		case 1: // Pockle 　テオ
			vec = new Vector3(6.14f, 0.8f, 7.05f);
			break;
		case 2: // Pockle　エルンスト
			vec = new Vector3(6.9f, 3.1f, 4.3f);
			break;
		case 3: // Pockle　ララノア
			vec = new Vector3(1.3f, 2.4f, -5.88f);
			break;
		case 4: // Pockle　ルディ
			vec = new Vector3(-0.53f, 1.7f, -1f);
			break;
		case 5: // Pockle　リトル
			vec = new Vector3(-6.8f, 2f, -6.2f);
			break;
		case 6: // Pockle　ねむぱ
			vec = new Vector3(-4f, 2.13f, -7.8f);
			break;
		case 7: // Pockle　ザンボ
			vec = new Vector3(6.66f, 3f, -4.75f);
			break;
		case 8: // Pockle　ゼラチール
			vec = new Vector3(6.8f, 1.3f, -4.4f);
			break;
		case 9: // Pockle　オニール
			vec = new Vector3(-7.5f, 3.72f, 1f);
			break;
		case 10: // Pockle　ナム
			vec = new Vector3(-1f, 0f, -7.5f);
			break;
		case 11: // Pockle　ゲーデル
			vec = new Vector3(6.8f, 5.73f, 0f);
			break;
		case 12: // Pockle　リル
			vec = new Vector3(-6.1f, 3.28f, 3.74f);
			break;
		case 13: // Pockle　アポロ
			vec = new Vector3(6.2f, 3.56f, 9.1f);
			break;
		case 14: // Pockle　レオ
			vec = new Vector3(6.2f, 4.3f, -2.4f);
			break;
		case 15: // Pockle　モグタン
			vec = new Vector3(-2.55f, 0f, -7.3f);
			break;
		case 16: // Pockle　ふじょ
			vec = new Vector3(6.4f, 1.3f, 1.65f);
			break;
		case 17: // Pockle　ガウディ
			vec = new Vector3(6.1f, 0.68f, 8.95f);
			break;
		case 18: // Pockle　マア
			vec = new Vector3(5.8f, 0.5f, -4.02f);
			break;
		case 19: // Pockle　メイ
			vec = new Vector3(6.9f, 2.2f, -3.6f);
			break;
		case 20: // Pockle　ジューム
			vec = new Vector3(-6.9f, 6.69f, 5.2f);
			break;
		case 21: // Pockle　イヴン
			vec = new Vector3(-6f, 1.4f, 2.8f);
			break;
		case 22: // Pockle　ルール
			vec = new Vector3(6.88f, 4.2f, -4.75f);
			break;
		case 23: // Pockle　シャルル
			vec = new Vector3(4.75f, 0.68f, -9f);
			break;
		case 24: // Pockle　カナリ
			vec = new Vector3(-7.05f, 2.08f, -1f);
			break;
		case 25: // Pockle　みず
			vec = new Vector3(-6.6f, 0f, 6.8f);
			break;
		case 26: // Pockle　ここ
			vec = new Vector3(-6.4f, 3f, 4.8f);
			break;
		case 27: // Pockle　クリームソーダ
			vec = new Vector3(6.6f, 2.2f, -1.8f);
			break;
		case 28: // Pockle　コメット
			vec = new Vector3(-7.5f, 3.72f, -4.3f);
			break;
		case 29: // Pockle　クレア
			vec = new Vector3(6.8f, 2.15f, -7.2f);
			break;
		case 30: // Pockle　ロビナス
			vec = new Vector3(0, 1.63f, -7f);
			break;
		case 31: // Pockle　ピヨ
			vec = new Vector3(6.4f, 1.32f, -3.6f);
			break;
		case 32: // Pockle　ドロップ
			vec = new Vector3(-6.4f, 0f, -9.8f);
			break;
		case 33: // Pockle　マリリン
			vec = new Vector3(2.5f, 3.32f, 10f);
			break;
		case 34: // Pockle　ハグミー
			vec = new Vector3(6.9f, 7.33f, 0);
			break;
		case 35: // Pockle　キング
			vec = new Vector3(7f, 5.86f, -1.95f);
			break;
		case 36: // Pockle　マジス
			vec = new Vector3(0, 4, 0);
			break;

		}
		
		return vec;
	}

	/// <summary>
	/// Y rotation in degrees matching NewPocklePos; unlisted numbers get no rotation.
	/// </summary>
	public Vector3 NewPockleAngle(int no){
		Vector3 vec = new Vector3 (0, 0, 0);
		
		switch(no){
		case 1: // Pockle　テオ
			vec = new Vector3(0, -90f, 0);
			break;
		case 2: // Pockle　エルンスト
			vec = new Vector3(0, -90f, 0);
			break;
		case 3: // Pockle　ララノア
			vec = new Vector3(0, 0, 0);
			break;
		case 4: // Pockle　ルディ
			vec = new Vector3(0, 0f, 0);
			break;
		case 5: // Pockle　リトル
			vec = new Vector3(0, 90f, 0);
			break;
		case 6: // Pockle　ねむぱ
			vec = new Vector3(0, 0, 0);
			break;
		case 7: // Pockle　ザンボ
			vec = new Vector3(0, -90f, 0);
			break;
		case 8: // Pockle　ゼラチール
			vec = new Vector3(0, -90f, 0);
			break;
		case 9: // Pockle　オニール
			vec = new Vector3(0, 90f, 0);
			break;
		case 10: // Pockle　ナム
			vec = new Vector3(0, 90f, 0);
			break;
		case 11: // Pockle　ゲーデル
			vec = new Vector3(0, -30f, 0);
			break;
		case 12: // Pockle　リル
			vec = new Vector3(0, 90f, 0);
			break;
		case 13: // Pockle　アポロ
			vec = new Vector3(0, -150f, 0);
			break;
		case 14: // Pockle　レオ
			vec = new Vector3(0, -90f, 0);
			break;
		case 15: // Pockle　モグタン
			vec = new Vector3(0, 0, 0);
			break;
		case 16: // Pockle　ふじょ
			vec = new Vector3(0, 180f, 0);
			break;
		case 17: // Pockle　ガウディ
			vec = new Vector3(0, -150f, 0);
			break;
		case 18: // Pockle　マア
			vec = new Vector3(0, -90f, 0);
			break;
		case 19: // Pockle　メイ
			vec = new Vector3(0, -90f, 0);
			break;
		case 20: // Pockle　ジューム
			vec = new Vector3(0, 90f, 0);
			break;
		case 21: // Pockle　イヴン
			vec = new Vector3(0, 90f, 0);
			break;
		case 22: // Pockle　ルール
			vec = new Vector3(0, -90f, 0);
			break;
		case 23: // Pockle　シャルル
			vec = new Vector3(0, 0f, 0);
			break;
		case 24: // Pockle　カナリ
			vec = new Vector3(0, 0f, 0);
			break;
		case 25: // Pockle　みず
			vec = new Vector3(0, 90f, 0);
			break;
		case 26: // Pockle　ここ
			vec = new Vector3(0, 90f, 0);
			break;
		case 27: // Pockle　クリームソーダ
			vec = new Vector3(0, -90f, 0);
			break;
		case 28: // Pockle　コメット
			vec = new Vector3(0, 90f, 0);
			break;
		case 29: // Pockle　クレア
			vec = new Vector3(0, -90f, 0);
			break;
		case 30: // Pockle　ロビナス
			vec = new Vector3(0, 0f, 0);
			break;
		case 31: // Pockle　ピヨ
			vec = new Vector3(0, 0f, 0);
			break;
		case 32: // Pockle　ドロップ
			vec = new Vector3(0, 0f, 0);
			break;
		case 33: // Pockle　マリリン
			vec = new Vector3(0, 180f, 0);
			break;
		case 34: // Pockle　ハグミー
			vec = new Vector3(0, -90f, 0);
			break;
		case 35: // Pockle　キング
			vec = new Vector3(0, -90f, 0);
			break;
		case 36: // Pockle　マジス
			vec = new Vector3(0, 90f, 0);
			break;
		}
		
		return vec;
	}
	
	/// <summary>
	/// Counts a live character into the collection, saves the count, and rewinds the timer so the
	/// others keep their spawn schedule.
	/// </summary>
	public void deleteCharacter(GameObject target){

		int targetPockle = target.GetComponent<CharacterMotion> ().myPockleNo;

		// A first registration clears the pending flag so LoadCharacter can force the next
		// unregistered number, and raises the level.
		if(COMMON.GetComponent<DataManager> ().pockleData [targetPockle] == 0){
			isActiveNewPockle = false;
			NewPockleInfo.SetActive(false);
			COMMON.GetComponent<DataManager> ().LevelUp ();
		}

		COMMON.GetComponent<DataManager> ().pockleData [targetPockle] += 1;
		int PockleValue = COMMON.GetComponent<DataManager> ().pockleData [targetPockle];
		// Saved per number, e.g. KEY_POCKLE_12 for number 12.
		PlayerPrefs.SetInt ("KEY_POCKLE_"+targetPockle, PockleValue);

		Destroy (target);
		pockleValueNow -= 1;
		RenewPockleInfo ();
		COMMON.GetComponent<TimeManager> ().UpdateTime ();

		// With none left, the wait restarts from zero and WaitTimeBanner runs 2 seconds later; the
		// string given to Invoke must match that method's name.
		if (pockleValueNow == 0) {
			countUp = 0;
			Invoke("WaitTimeBanner",2);
		} else {
			// Example: nextApperTime 60, three alive and countUp 200 become two alive and countUp
			// 140, so the next spawn stays 40 seconds away.
			countUp -= nextApperTime;
		}

	}

	public void WaitTimeBanner(){
		COMMON.GetComponent<MainScript> ().SelectBannerAd ();
	}

	/// <summary>
	/// Skips ten seconds of the wait and shows an interstitial by adIntersNo: 1 and 2 choose a
	/// fixed call, 10 picks one at random, any other value shows none.
	/// </summary>
	public void Cut10Sec()
	{
		cut10sBtn.SetActive (false);
		countUp += 10;

		if(COMMON.GetComponent<DataManager>().adIntersNo == 1){
			GameObject.Find ("Ad").GetComponent<AdManager> ().ShowInters();
		}
		else if(COMMON.GetComponent<DataManager>().adIntersNo == 2){
			GameObject.Find ("Ad").GetComponent<AdManager> ().ShowIntersAppC();
		}
		else if(COMMON.GetComponent<DataManager>().adIntersNo == 10){
			// Integer Random.Range excludes its upper bound, so this yields 1 or 2.
			switch(Random.Range(1,3)){
			case 1:
				GameObject.Find ("Ad").GetComponent<AdManager> ().ShowInters();
				break;
			case 2:
				GameObject.Find ("Ad").GetComponent<AdManager> ().ShowIntersAppC();
				break;
			}
		}
	}
	
	/// <summary>
	/// Writes alive/max, e.g. 2/5, only while apperMark is visible.
	/// </summary>
	public void RenewPockleInfo(){

		if (apperMark.activeSelf) {
			apperMark.transform.GetComponentInChildren<UILabel> ().text = pockleValueNow + "/" + maxPockle;
		}
	}
}
