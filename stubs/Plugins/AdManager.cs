// Stand-in for the ad networks' manager (not the real one): no ads are shown. Each call prints
// "Ad: <method>" and the manager keeps whether each banner shows.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public bool bannerShown;
	public bool bannerAppCShown;

	public void ShowBanner() { bannerShown = true; Debug.Log("Ad: ShowBanner"); }
	public void ShowBannerAppC() { bannerAppCShown = true; Debug.Log("Ad: ShowBannerAppC"); }
	public void HideBanner() { bannerShown = false; Debug.Log("Ad: HideBanner"); }
	public void HideBannerAppC() { bannerAppCShown = false; Debug.Log("Ad: HideBannerAppC"); }
	public void ShowInters() { Debug.Log("Ad: ShowInters"); }
	public void ShowIntersAppC() { Debug.Log("Ad: ShowIntersAppC"); }
}
