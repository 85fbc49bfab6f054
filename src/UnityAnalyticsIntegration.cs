/*
 * Starts the Unity Analytics SDK once, when this component starts.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {

	void Start () {
		UnityAnalytics.StartSDK ("YOUR_ANALYTICS_PROJECT_ID");
	}

}
