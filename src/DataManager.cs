using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The saved progress: catch counts, level, shop ranks and points, read from PlayerPrefs in Awake.
/// </summary>
public class DataManager : MonoBehaviour {

	// 捕まえた回数(Pockle番号 1〜36)
	public int[] pockleData = new int[37];
	// プレイヤーのレベル
	public int level;
	// ショップで交換したランク
	public int my_Compass_Rank;
	public int my_Wand_Rank;
	// 所持ポイント
	public int nowPoint;
	public GameObject pointLabel;

	// 広告設定(1:Banner 2:AppC 10:ランダム)
	public int adMainBannerNo;
	public int adZukanBannerNo;
	public int adIntersNo;

	void Awake()
	{
		for (int i = 0; i < pockleData.Length; i++) {
			pockleData[i] = PlayerPrefs.GetInt("KEY_POCKLE_" + i);
		}
		level = PlayerPrefs.GetInt("KEY_LEVEL");
		my_Compass_Rank = PlayerPrefs.GetInt("KEY_COMPASS_RANK");
		my_Wand_Rank = PlayerPrefs.GetInt("KEY_WAND_RANK");
		nowPoint = PlayerPrefs.GetInt("KEY_POINT");
		RenewPointInfo();
	}

	public void AddPoint(int point)
	{
		nowPoint += point;
		PlayerPrefs.SetInt("KEY_POINT", nowPoint);
		PlayerPrefs.Save();
	}

	public void RemovePoint(int point)
	{
		AddPoint(-point);
	}

	// レベルアップ(初めて捕まえた番号ごと)
	public void LevelUp()
	{
		level += 1;
		PlayerPrefs.SetInt("KEY_LEVEL", level);
		PlayerPrefs.Save();
		GetComponent<TimeManager>().UpdateLevelUpTime(level);
	}

	// ポイント表示(ラベルのないシーンでは何もしない)
	public void RenewPointInfo()
	{
		if (pointLabel) {
			pointLabel.GetComponent<UILabel>().text = nowPoint + "pt";
		}
	}

	/// <summary>
	/// A random number among the caught ones from 1 to 35, or 1 while none is caught.
	/// </summary>
	public int RandamPockleNo()
	{
		List<int> found = new List<int>();
		for (int i = 1; i <= 35; i++) {
			if (pockleData[i] > 0) {
				found.Add(i);
			}
		}
		if (found.Count == 0) {
			return 1;
		}
		return found[Random.Range(0, found.Count)];
	}

	// 生成時間の保存(終了・一時停止時)
	public void SaveCountUp()
	{
		PlayerPrefs.SetFloat("KEY_COUNT_UP", GetComponent<ApperPockle>().countUp);
		GetComponent<TimeManager>().UpdateTime();
	}

	// 保存した生成時間に放置時間を足す
	public void GetCountUp()
	{
		GetComponent<ApperPockle>().countUp = PlayerPrefs.GetFloat("KEY_COUNT_UP") + GetComponent<TimeManager>().waitCount;
	}
}
