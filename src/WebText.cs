/*
 * On start, downloads four texts one after another, from the iOS URLs on iPhone or the Android
 * URLs on any other platform, and stores each response in the matching text_ field.
 */
using UnityEngine;
using System.Collections;

public class WebText : MonoBehaviour {
	
	[Header("iOS")]
	public string url_ad;
	public string url_point;
	public string url_caption;
	public string url_god;
	
	[Header("Android")]
	public string url_android_ad;
	public string url_android_point;
	public string url_android_caption;
	public string url_android_god;
	
	[Space(10)]
	public string text_ad;
	public string text_point;
	public string text_caption;
	public string text_god;
	
	IEnumerator Start(){
		
		// Every platform other than iPhone, the editor included, uses the Android URL set.
		bool iOS = Application.platform == RuntimePlatform.IPhonePlayer;
		WWW www_ad = new WWW(iOS ? url_ad : url_android_ad);
	    // Each request finishes before the next begins, so a text_ field keeps its previous value
	    // until its own download completes.
	    yield return www_ad;
		text_ad = www_ad.text;
		
		WWW www_point = new WWW(iOS ? url_point : url_android_point);
		yield return www_point;
		text_point = www_point.text;
		
		WWW www_caption = new WWW(iOS ? url_caption : url_android_caption);
		yield return www_caption;
		text_caption = www_caption.text;
		
		WWW www_god = new WWW(iOS ? url_god : url_android_god);
		yield return www_god;
		text_god = www_god.text;


	}
}
