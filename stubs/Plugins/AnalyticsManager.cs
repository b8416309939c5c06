// Stand-in for the analytics service's manager (not the real one): events are printed, not sent.
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {
	public void SendEvent(string category, string action, string label, int value) {
		Debug.Log("Analytics: " + category + " " + action + " " + label + " " + value);
	}
}
