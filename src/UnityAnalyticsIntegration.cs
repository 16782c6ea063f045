/*
 * Starts the Unity Analytics SDK with the given app id when this component starts.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_APP_ID");
	}
	
}
