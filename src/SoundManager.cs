/*
 * Keeps one audio holder alive across scenes. Awake fills static references to named sound objects
 * for other code to use and turns the saved Sound and Music preferences into static flags. Start
 * plays the theme if music is on, and each scene load repositions the holder. The first instance
 * becomes soundManager and survives scene loads, while later copies are destroyed.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public static GameObject themeSound;
	public static GameObject buttonSound;
	public static GameObject countDownSound;
	public static GameObject carTurnSound;
	public static GameObject batteryCollectSound;
	public static GameObject starCollectSound;
	public static GameObject batteryLowSound;
	public static GameObject carCrashSound;
	public static GameObject batteryExhaustedSound;
	public static GameObject menuAppearSound;
	public static GameObject highscoreSound;
	public static GameObject carEngineSound;
	public static GameObject starOne;
	public static GameObject starTwo;
    public static GameObject starThree;
	public static GameObject pandaBreaks;

	/// <summary>
	/// The first instance created; each later instance compares itself against it in Awake.
	/// </summary>
	public static SoundManager soundManager; 		
	public static bool sound; 
	public static bool music; 

	void Awake()
	{
		if (soundManager == null) 
		{
			DontDestroyOnLoad (gameObject);
			soundManager = this;
		} 
		else if (soundManager != this)
		{
			// Destroy takes effect at the end of the frame, so this copy still runs the rest of
			// Awake and reassigns every static field below.
			Destroy (gameObject);
		}

		// GameObject.Find sees only active objects and returns null for a missing name, so each
		// reference is null unless that object is active in the loaded scene.
		themeSound            = GameObject.Find("ThemeSound"); 
		buttonSound           = GameObject.Find("ButtonSound"); 
		countDownSound        = GameObject.Find("CountDownSound"); 
		carTurnSound          = GameObject.Find("CarTurnSound"); 
		batteryCollectSound   = GameObject.Find("BatteryCollectSound"); 
		starCollectSound      = GameObject.Find("StarCollectSound"); 
		batteryLowSound       = GameObject.Find("BatteryLowSound"); 
		carCrashSound         = GameObject.Find("CarCrashSound"); 
		menuAppearSound       = GameObject.Find("MenuAppearSound"); 
		highscoreSound        = GameObject.Find("HighScoreSound"); 
		batteryExhaustedSound = GameObject.Find("BatteryExhaustedSound"); 
		carEngineSound        = GameObject.Find("CarEngineSound"); 
        starOne               = GameObject.Find("StarOne");
        starTwo               = GameObject.Find("StarTwo");
      starThree             =   GameObject.Find ("StarThree");
		pandaBreaks           = GameObject.Find("PandaBreaks");

		// On first run both preferences are stored as 1, meaning on.
		if (!PlayerPrefs.HasKey ("Sound")) 
		{
			PlayerPrefs.SetInt ("Sound", 1);
		}

		if (!PlayerPrefs.HasKey ("Music")) 
		{
			PlayerPrefs.SetInt ("Music", 1);
		}

		// Only the stored value 1 means on; any other integer turns the flag off.
		if (PlayerPrefs.GetInt ("Music") == 1) 
		{
			music = true;
		} 
		else 
		{
			music = false;
		}

		if (PlayerPrefs.GetInt ("Sound") == 1) 
		{
			sound = true;
		} 
		else 
		{
			sound = false;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// The isPlaying check keeps a theme that is already running from restarting.
		if (themeSound.audio.enabled)
		{
			if (music) 
			{
				if (!themeSound.audio.isPlaying) 
				{
					themeSound.audio.Play ();
				}
			} 
		}
	}

	/// <summary>
	/// Scene index 0 puts the holder at the origin and index 1 at y = 25; any other index leaves it
	/// where it is.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (level == 0) {
			gameObject.transform.position = new Vector3 (0, 0, 0);
						}
			else if (level == 1) {
			gameObject.transform.position = new Vector3 (0, 25, 0);
						}
	}

}
