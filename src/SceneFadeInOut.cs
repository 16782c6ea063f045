/*
 * Fades a full-screen GUITexture to clear when a scene opens, and to black before loading another
 * scene by name. Each step lerps toward the target, so the fade slows near the end and stops at an
 * alpha threshold.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour
{
	public float fadeInSpeed = 1.5f;
	public float fadeOutSpeed = 1.5f;
	public bool sceneStarting = true;
	
	
	void Awake ()
	{
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
	}
	
	
	void Update ()
	{
		if(sceneStarting)
		{
			StartScene();
		}
	}
	
	
	void FadeToClear ()
	{
		// The step fraction is speed times frame time: 1.5 at 60 fps closes about 2.5% of the
		// remaining gap per frame, so the target is never reached exactly.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeInSpeed * Time.deltaTime);
	}
	
	
	void FadeToBlack ()
	{
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeOutSpeed * Time.deltaTime);
	}
	
	
	void StartScene ()
	{
		FadeToClear();
		
		if(guiTexture.color.a <= 0.03f)
		{
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = false;
		}
	}
	
	/// <summary>
	/// One call takes one step, so the caller must keep calling every frame until alpha reaches
	/// 0.95. Clearing sceneStarting stops Update from fading back in.
	/// </summary>
	public void EndScene()
	{
		guiTexture.enabled = true;
		sceneStarting = false;

		FadeToBlack();

		if (guiTexture.color.a >= 0.95f)
		{
						Application.LoadLevel ("Level");
		}
	}

	public void EndTitleScene()
	{
		guiTexture.enabled = true;

		sceneStarting = false;

		FadeToBlack();

		if (guiTexture.color.a >= 0.95f) {
						Application.LoadLevel ("WorldSelect");
		}
	}

	public void EndWorldSelectToLevelSelectScene()
	{
		guiTexture.enabled = true;
		
		sceneStarting = false;

		FadeToBlack();
		
		if (guiTexture.color.a >= 0.95f){
						Application.LoadLevel ("LevelSelect");
		}
	}

	public void EndToMainMenu()
	{
		guiTexture.enabled = true;
		
		sceneStarting = false;
		
		FadeToBlack();
		
		if (guiTexture.color.a >= 0.95f){
			Application.LoadLevel ("MainMenu");
		}
	}
}
