// Ad service stand-in: logs each interstitial request and shows no ad.
public class ZenvirixCMS
{
	public static ZenvirixCMS Instance { get; } = new ZenvirixCMS();

	public void ShowInterstitial(int placement)
	{
		UnityEngine.Debug.Log("Ad stand-in: interstitial " + placement + " requested; no ad shown");
	}
}
