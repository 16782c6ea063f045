// Analytics service stand-in: logs that analytics started for the app id and sends nothing.
namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string appId)
		{
			Debug.Log("Analytics stand-in: started for app id " + appId + "; nothing is sent");
		}
	}
}
