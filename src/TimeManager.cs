/*
 * Stores UTC tick timestamps in PlayerPrefs and turns them into game effects. On launch it
 * restores the last save time and any active timed magic effect, works out the seconds away, and
 * spawns food scaled by that wait. Resuming from a pause refreshes the weather and spawns food
 * once more. Update runs a 600-second countdown for the magic effect; when it expires, it clears
 * the stored effect and resets ItemManager speed and scale to 1.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour {
	public int waitCount;
	public long lastTimeLong;
	public string lastTimeString;

	public int magicalTimeNo;
	public long lastMagicalTimeLong;
	public string lastMagicalTimeString;
	public int magicalTimeCount;
	public GameObject magicalTimeText;

	public long lastLevelUpTimeLong;
	public string lastLevelUpTimeString;
	public GameObject foodFolder;
	public GameObject[] foodModel;

	bool isCreatedFood;

	void Awake(){
		//60FPS固定
		Application.targetFrameRate = 60;
		//アプリ起動時の時間調整
		if(PlayerPrefs.GetString("lastTimeData") == string.Empty){
			//初回起動時
			UpdateTime();
			// An empty lastTimeData marks a first launch. Only then are both marks written fresh,
			// and no food is spawned. Level 0 sends no analytics.
			UpdateLevelUpTime(0);
			Debug.Log("/------初回------/");
		}else{
			//2回目以降起動時
			lastTimeString = PlayerPrefs.GetString("lastTimeData");			
			lastTimeLong = Convert.ToInt64(lastTimeString);
			lastLevelUpTimeString = PlayerPrefs.GetString("lastLevelUpTimeData");			
			// A missing or unparsable level-up time falls back to the last save time.
			if(!long.TryParse(lastLevelUpTimeString, out lastLevelUpTimeLong)){
				lastLevelUpTimeLong = lastTimeLong;
			}

			//魔法の時間
			magicalTimeNo = PlayerPrefs.GetInt("KEY_MAGICAL_TIME");			//魔法のタイム有無
			if(magicalTimeNo != 0){
				lastMagicalTimeString = PlayerPrefs.GetString("lastMagicalTimeData");			
				lastMagicalTimeLong = Convert.ToInt64(lastMagicalTimeString);
				// Numbers 1 to 5 map to fixed ItemManager calls. Any other nonzero number only
				// loads its timestamp and starts the countdown.
				switch(magicalTimeNo){
				case 1:
					GetComponent<ItemManager>().MagicTimeSpeed(0.5f);
					break;
				case 2:
					GetComponent<ItemManager>().MagicTimeSpeed(3.0f);
					break;
				case 3:
					GetComponent<ItemManager>().MagicScale(0.4f);
					break;
				case 4:
					GetComponent<ItemManager>().MagicScale(5.0f);
					break;
				case 5:
					GetComponent<ItemManager>().MagicScale(20.0f);
					break;
				}
			}

			GetWaitingTime();
			CreateWaitingFood();
		}
}

	void Update(){
		if(magicalTimeNo != 0){
			//ラベル表示
			if(!magicalTimeText.activeSelf){
				magicalTimeText.SetActive(true);
			}
			// Ticks are 100 ns units, so this is whole seconds since the effect began. With 125 s
			// elapsed, magicalTimeCount is 475 and the label reads 07:55.
			long count = (DateTime.UtcNow.Ticks - lastMagicalTimeLong) / TimeSpan.TicksPerSecond;
			magicalTimeCount = 600 - (int)count;
			string m = string.Format("{0:D2}",magicalTimeCount / 60);
			string s = string.Format("{0:D2}",magicalTimeCount % 60);
			magicalTimeText.GetComponent<UILabel>().text = m + ":" + s;
			if(magicalTimeCount <= 0){
				//魔法時間
				UpdateMagicalTime (0);
				magicalTimeText.SetActive(false);
				GetComponent<TextManager>().DisplayText(240,241);
				GetComponent<ItemManager>().MagicScale (1.0f);
				GetComponent<ItemManager>().MagicTimeSpeed(1.0f);
			}
		}
	}

	//アプリ終了時
	void OnDestroy(){
		GetComponent<DataManager>().SaveCountUp();
	}

	//アプリ一時停止
	void OnApplicationPause(bool pause){
		if(pause){
			//ホーム画面
			GetComponent<DataManager>().SaveCountUp();
			// Cleared so that the next resume spawns food again.
			isCreatedFood = false;
		}else{
			//アプリ復活
			GetComponent<WeatherManager>().GetTime();
			GetComponent<WeatherManager>().ChangeWeather();
			if(!isCreatedFood){
				GetWaitingTime();
				CreateWaitingFood();
			}
		}
	}

	//合計放置時間を取得
	public void GetWaitingTime(){
		// If the clock moved backwards, the count is negative; FoodValue then yields zero or less,
		// and CreateFood makes nothing.
		long count = (DateTime.UtcNow.Ticks - lastTimeLong) / TimeSpan.TicksPerSecond;
		waitCount = (int)count;
		GetComponent<DataManager>().GetCountUp();
	}

	//食べ物の生成
	public void CreateWaitingFood(){
		//エサを与える値を取得
		int n = FoodValue(waitCount);
		CreateFood(n);
		isCreatedFood = true;
	}
	//餌を生成(int value エサの数)
	public void CreateFood(int value){
		int level = PlayerPrefs.GetInt("KEY_LEVEL"); 
		// Integer division means level 3 gives 0 kinds and no food, level 4 gives 1, and level 10
		// gives 2; the cap of 6 is reached at level 34. Random.Range with ints excludes its upper
		// bound, so indices run from 0 to foodKinds-1.
		int foodKinds = Mathf.FloorToInt((level + 2) / 6);
		if(foodKinds > 6){
			foodKinds = 6;
		}
		if(foodKinds != 0){
			for(int i = 0;i < value;i ++){
				//インスタンス
				GameObject food = Instantiate(foodModel[UnityEngine.Random.Range(0,foodKinds)]) as GameObject;
				food.transform.parent = foodFolder.transform;
				//ランダムでエサを出す
				food.transform.position = new Vector3(
					UnityEngine.Random.Range(-3.5f,3.5f),
					0.15f,
					UnityEngine.Random.Range(-3.5f,3.5f));

			}
		}
	}

	/// <summary>
	/// Converts seconds away into a food count by band: 250 s gives 4, 1200 s gives 7, 7200 s gives
	/// 12, two days give 36, and more than 864000 s gives 50.
	/// </summary>
	private int FoodValue(int _waitCount){
		int count;
		if(_waitCount <= 300){
			count = _waitCount / 60;
		}else if(_waitCount <= 3600){
			count = (_waitCount / 600 + 5);
		}else if(_waitCount <= 86400){
			count = (_waitCount / 3600 + 10);
		}else if(_waitCount <= 864000){
			count = (_waitCount / 43200 + 32);
		}else{
			count = 50;
		}
		return count;
	}	

	//今の時間をとって保存する
	public void UpdateTime(){
		lastTimeLong = System.DateTime.UtcNow.Ticks;			//最終セーブ時間を取得
		PlayerPrefs.SetString ("lastTimeData" ,lastTimeLong.ToString());
		PlayerPrefs.Save();
	}

	//今の時間をとって保存する
	public void UpdateMagicalTime(int n){
		lastMagicalTimeLong = System.DateTime.UtcNow.Ticks;			//最終セーブ時間を取得
		// Passing 0 ends the effect, since Update counts down only while magicalTimeNo is nonzero.
		magicalTimeNo = n;
		PlayerPrefs.SetString ("lastMagicalTimeData" ,lastMagicalTimeLong.ToString());
		PlayerPrefs.SetInt("KEY_MAGICAL_TIME",n);
		PlayerPrefs.Save();
	}

	//今の時間をとって保存する
	public void UpdateLevelUpTime(int level){
		// For level 2 and above, the seconds since the previous level-up are sent as an analytics
		// event. The mark is reset for every level.
		if(level > 1){
			//前回とのレベルアップ経過時間
			long count = (DateTime.UtcNow.Ticks - lastLevelUpTimeLong) / TimeSpan.TicksPerSecond;
			int time = (int)count;
			//送信
			GetComponent<AnalyticsManager>().SendEvent("Main","Lv"+level,"LevelUp",time);
		}
		lastLevelUpTimeLong = System.DateTime.UtcNow.Ticks;			//最終セーブ時間を取得
		PlayerPrefs.SetString ("lastLevelUpTimeData" ,lastLevelUpTimeLong.ToString());
		PlayerPrefs.Save();
	}

}
