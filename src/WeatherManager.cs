/*
 * Drives room lighting and the sky from the device's local clock. Start applies the time once and
 * then repeats GetTime and ChangeWeather every 60 seconds; TimeManager also calls both on resume.
 * ChangeWeather turns the time into minutes since midnight and opens or closes the curtains. It
 * then picks the sun, room or TV light, interpolates sun and ambient colour across the current
 * time band, and sets sun intensity and skybox. LightOn and LightOnOff switch between the room
 * light and the TV light, and act only at night.
 */
using UnityEngine;
using System;

public class WeatherManager : MonoBehaviour {
	//粛々と
	public float lightR;
	public float lightG;
	public float lightB;
	public float wlightR;
	public float wlightG;
	public float wlightB;
	public float lightPower;

	public Material SkyBoxMorning;
	public Material SkyBoxNoon;
	public Material SkyBoxSunset;
	public Material SkyBoxNight;

	//現実の時間
	public int TimeHour;
	public int TimeMinute;

	public int weatherTime = 0;

	//分に直したもの
	public bool openCurtain;//カーテン開閉
	public GameObject curtain1;
	public GameObject curtain2;
	public GameObject curtain3;
	public GameObject curtain4;

	public GameObject sunLight;
	public GameObject roomLight;
	public GameObject tvLight;

	public AudioClip LightSwitch;
	public AudioClip Light;

	void Start () {
		GetTime();
		ChangeWeather();
		InvokeRepeating("GetTime", 60, 60);
		InvokeRepeating("ChangeWeather", 60, 60);
	}

	//時間の取得(60秒に一度)
	public void GetTime(){
		//現実の時間
		TimeHour = System.DateTime.Now.Hour;
		// Local time, unlike the UTC ticks that TimeManager stores.
		TimeMinute = System.DateTime.Now.Minute;
	}

	//天気の更新(60秒に一度)
	public void ChangeWeather(){
		//レベル3までは夜のやつからスタート
		if(GetComponent<DataManager>().level <= 3){
			// This overwrites TimeHour and TimeMinute. At level 3 or below, every later step here,
			// including intensity and skybox, behaves as 20:00 until GetTime runs again.
			TimeHour = 20;
			TimeMinute = 0;
		}

		//分計算
		weatherTime = TimeHour * 60 + TimeMinute;
		//カーテンの開閉
		if(weatherTime >= 1140 || weatherTime < 360){
			// 1140 is 19:00 and 360 is 06:00. openCurtain makes the transforms change only when
			// the state flips.
			if(openCurtain){
				//カーテンを閉じる処理
				openCurtain = false;
				curtain1.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				curtain1.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				curtain2.transform.localPosition = new Vector3(-3.7f,0.0f,0.1f);
				curtain2.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				curtain3.transform.localPosition = new Vector3(1.9f,3.5f,3.4f);
				curtain3.transform.localScale = new Vector3(0.8f,0.55f,1f);
				curtain4.transform.localPosition = new Vector3(1.8f,3.5f,-0.1f);
				curtain4.transform.localScale = new Vector3(0.8f,0.55f,1f);
			}
		}else{
			if(!openCurtain){
				//カーテンを開ける処理
				openCurtain = true;
				curtain1.transform.localPosition = new Vector3(4.7f,0.0f,0.0f);
				curtain1.transform.localScale = new Vector3(0.125f,1.0f,1.0f);
				curtain2.transform.localPosition = new Vector3(-2.7f,0.0f,0.0f);
				curtain2.transform.localScale = new Vector3(0.125f,1.0f,1.0f);
				curtain3.transform.localPosition = new Vector3(1.9f,3.5f,2.7f);
				curtain3.transform.localScale = new Vector3(0.125f,0.55f,1f);
				curtain4.transform.localPosition = new Vector3(1.9f,3.5f,-3.85f);
				curtain4.transform.localScale = new Vector3(0.125f,0.55f,1f);
			}
		}

		//外から太陽と空が見える時
		//太陽と空
		int val1 = 0;	//上限
		int val2 = 0;	//下限
		float l1 = 0;//太陽光始めR
		float l2 = 0;//太陽光始めG
		float l3 = 0;//太陽光始めB
		float l4 = 0;//太陽光終わりR
		float l5 = 0;//太陽光終わりG
		float l6 = 0;//太陽光終わりB
		float w1 = 0;//環境光始めR
		float w2 = 0;//環境光始めG
		float w3 = 0;//環境光始めB
		float w4 = 0;//環境光終わりR
		float w5 = 0;//環境光終わりG
		float w6 = 0;//環境光終わりB

		// Each band has a start minute val1, an end minute val2, and start and end colours. The
		// two night bands use equal colours, so their ambient light stays constant. weatherTime
		// lies in 0..1439, so one band always matches and val2 - val1 is never zero.
		if(weatherTime >= 360 && weatherTime < 900){
			val1 = 360;
			l1 = 0.59f;
			l2 = 0.93f;
			l3 = 0.82f;
			w1 = 0.86f;
			w2 = 0.91f;
			w3 = 0.96f;

			val2 = 900;
			l4 = 0.38f;
			l5 = 0.92f;
			l6 = 0.96f;
			w4 = 0.74f;
			w5 = 0.72f;
			w6 = 0.46f;

		}else if(weatherTime >= 900 && weatherTime < 1140){
			val1 = 900;
			l1 = 0.38f;
			l2 = 0.92f;
			l3 = 0.96f;
			w1 = 0.74f;
			w2 = 0.72f;
			w3 = 0.46f;

			val2 = 1140;
			l4 = 1f;//249
			l5 = 0.47f;//120
			l6 = 0.19f;//48
			w4 = 0.64705884f;//164
			w5 = 0.41960785f;//107
			w6 = 0.1764706f;//45
		}else if(weatherTime >= 1140){
			val1 = 1140;
			w1 = 0.82f;
			w2 = 0.65f;
			w3 = 0.53f;
			
			val2 = 1440;
			w4 = 0.82f;
			w5 = 0.65f;
			w6 = 0.53f;
		}else if(weatherTime < 360){
			val1 = 0;
			w1 = 0.11f;
			w2 = 0.14f;
			w3 = 0.37f;
			
			val2 = 360;
			w4 = 0.11f;
			w5 = 0.14f;
			w6 = 0.37f;
		}


		if(weatherTime >= 360 && weatherTime < 1140){
			sunLight.SetActive(true);
			roomLight.SetActive(false);
			tvLight.SetActive(false);
			// Linear blend across the band. At 10:30 (minute 630), R = 0.59 + (0.38 - 0.59) / 540
			// * 270 = 0.485.
			lightR = l1 + (l4 - l1) / (val2 - val1) * (weatherTime - val1);
			lightG = l2 + (l5 - l2) / (val2 - val1) * (weatherTime - val1);
			lightB = l3 + (l6 - l3) / (val2 - val1) * (weatherTime - val1);
			sunLight.light.color = new Color(lightR,lightG,lightB);
			// weatherTime / 60 is integer division in the y term, so y steps once per hour, while
			// x and z, computed in float, change each minute. At 12:00 the rotation is (30, 67,
			// -4).
			sunLight.transform.rotation = Quaternion.Euler(-3.5f * weatherTime / 60 + 72,weatherTime / 60 + 55,0.5f * weatherTime / 60 - 10);
		}else if(weatherTime >= 1140){
			sunLight.SetActive(false);
			roomLight.SetActive(true);
			tvLight.SetActive(false);
		}else if(weatherTime < 360){
			sunLight.SetActive(false);
			roomLight.SetActive(false);
			tvLight.SetActive(true);
		}
		wlightR = w1 + (w4 - w1) / (val2 - val1) * (weatherTime - val1);
		wlightG = w2 + (w5 - w2) / (val2 - val1) * (weatherTime - val1);
		wlightB = w3 + (w6 - w3) / (val2 - val1) * (weatherTime - val1);
		RenderSettings.ambientLight = new Color(wlightR,wlightG,wlightB);

		//ライトを明るくする数値を規定
		if(TimeHour >= 6 && TimeHour < 13){
			//光が最大になるまでの時間
			lightPower = (weatherTime / 60) * 0.05f;
		}else if(TimeHour >= 13 && TimeHour < 19){
			lightPower = (1.2f - (weatherTime / 60) * 0.05f);
		}else{
			lightPower = 0.0f;
		}
		// lightPower is whole hours times 0.05, giving 0.3 at 06:00 and 0.6 at 12:00. It then
		// falls from 0.55 at 13:00 to 0.3 at 18:00, and is 0 otherwise.
		sunLight.light.intensity = lightPower;

		//スカイボックスの取得
		if(TimeHour >= 6 && TimeHour < 10){
			RenderSettings.skybox = SkyBoxMorning;
		}else if(TimeHour >= 10 && TimeHour < 16){
			RenderSettings.skybox = SkyBoxNoon;
		}else if(TimeHour >= 16 && TimeHour < 19){
			RenderSettings.skybox = SkyBoxSunset;
		}else{
			RenderSettings.skybox = SkyBoxNight;
		}
	}

	//部屋の明かりをつける(常時実行)
	public void LightOn(){
		// Acts only at night and only if the room light is off. It then switches to room lighting
		// with the same ambient colour as the evening band.
		if(weatherTime >= 1140 || weatherTime < 360){
			//部屋モードじゃない時
			if(!roomLight.activeSelf){
				sunLight.SetActive(false);
				roomLight.SetActive(true);
				tvLight.SetActive(false);
				wlightR = 0.82f;
				wlightG = 0.65f;
				wlightB = 0.53f;
				RenderSettings.ambientLight = new Color(wlightR,wlightG,wlightB);
			}
		}
	}

	//部屋のライトのオンオフ
	public void LightOnOff(){
		//サウンド用データ
		audio.clip = LightSwitch;
		// The switch clip is the default, so a daytime call only plays that sound. At night the
		// call toggles between the room light and the TV light with matching ambient colours. When
		// turning the room light on, the clip becomes Light, so the final Play restarts that clip.
		if(weatherTime >= 1140 || weatherTime < 360){
			float w1 = 0;//環境光始めR
			float w2 = 0;//環境光始めG
			float w3 = 0;//環境光始めB
			if(roomLight.activeSelf){
				w1 = 0.11f;
				w2 = 0.14f;
				w3 = 0.37f;
				sunLight.SetActive(false);
				roomLight.SetActive(false);
				tvLight.SetActive(true);
			}else{
				w1 = 0.82f;
				w2 = 0.65f;
				w3 = 0.53f;
				sunLight.SetActive(false);
				roomLight.SetActive(true);
				tvLight.SetActive(false);
				
				//ライトが付いた時のSE
				audio.clip = Light;
				audio.Play();
			}
			wlightR = w1;
			wlightG = w2;
			wlightB = w3;
			RenderSettings.ambientLight = new Color(wlightR,wlightG,wlightB);
		}
		//音鳴らす
		audio.Play();
	}


}
