/*
 * Shows a logo with an OnGUI fade: alpha rises in FadeIn, holds in FadeWaiting for waitTime or a
 * key press, then falls in FadeOut. Update only changes alpha and leaves FadeWaiting; OnGUI draws
 * the logo and makes the other state changes. In LoadNextLevelThenFadeOut mode, the object and
 * camera survive a load of mainUI that starts at full opacity, and the logo fades out over the new
 * scene. In the other mode, the scene loads after the fade-out ends.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	private enum FadeStatus
	{
		Paused,
		FadeIn,
		FadeWaiting,
		FadeOut
	}
	public enum SplashType
	{
		LoadNextLevelThenFadeOut,
		FadeOutThenLoadNextLevel
	}
	public enum LogoPositioning
	{
		Centered,
		Stretched
	}

	public int guiDepth = 0;
	public float fadeSpeed = 0.3f;
	public float waitTime = 0.5f;
	public Texture2D splashLogo = null;
	public bool startAutomatically = true;
	private FadeStatus status = FadeStatus.FadeIn;
	public bool waitForInput = false;
	private float timeFadingInFinished = 0f;
	private Rect splashLogoPos = new Rect();
	private bool changeScene = false;
	public SplashType splashType = SplashType.LoadNextLevelThenFadeOut;
	private float alpha = 0;
	private Camera oldCam;
	private GameObject oldCamGO;
	public LogoPositioning logoPositioning = LogoPositioning.Centered;
	private bool loadingNextLevel = false;

	void Start()
	{
		if( startAutomatically )
			status = FadeStatus.FadeIn;
		else
			status = FadeStatus.Paused;

		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;

		if( logoPositioning == LogoPositioning.Centered )
		{
			// Centered uses the texture's own size at the screen centre; for example, a 256x256
			// logo on an 800x600 screen sits at (272,172).
			splashLogoPos.x = Screen.width * 0.5f - splashLogo.width * 0.5f;
			splashLogoPos.y = Screen.height * 0.5f - splashLogo.height * 0.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		}
		else
		{
			// Stretched draws a square whose side is the shorter screen edge, centred along the
			// longer edge.
			if(Screen.height > Screen.width)
			{
				splashLogoPos.width = Screen.width;
				splashLogoPos.height = Screen.width;
				splashLogoPos.x = 0;
				splashLogoPos.y = (Screen.height - splashLogoPos.height) / 2;
			}
			else
			{
				splashLogoPos.width = Screen.height;
				splashLogoPos.height = Screen.height;
				splashLogoPos.x = (Screen.width - splashLogoPos.width) / 2;
				splashLogoPos.y = 0;
			}
		}

		if( splashType == SplashType.LoadNextLevelThenFadeOut )
		{
			// Keeps this object and the main camera alive across the load so the logo can fade out
			// over the new scene.
			DontDestroyOnLoad( this );
			DontDestroyOnLoad( Camera.main );
		}

		if( Application.levelCount <= 1 )
		{
			Debug.LogWarning( "Invalid levelToLoad value." );
		}
	}

	public void StartSplash()
	{
		status = FadeStatus.FadeIn;
	}

	void Update()
	{
		switch( status )
		{
		case FadeStatus.FadeIn:
			alpha += fadeSpeed * Time.deltaTime;
			break;
		case FadeStatus.FadeWaiting:
			if( (!waitForInput && Time.time >= timeFadingInFinished + waitTime) || (waitForInput && Input.anyKey) )
				status = FadeStatus.FadeOut;
			break;
		case FadeStatus.FadeOut:
			alpha -= fadeSpeed * Time.deltaTime;
			break;
		}
	}

	void OnGUI()
	{
		GUI.depth = guiDepth;
		if( splashLogo != null )
		{
			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01( alpha ) );
			GUI.DrawTexture( splashLogoPos, splashLogo );

			// Fade-in ends once alpha passes 1; alpha is clamped to 1 and the wait starts timing
			// from this moment.
			if( alpha > 1f )
			{
				status = FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1;

				if( splashType == SplashType.LoadNextLevelThenFadeOut )
				{
					// Sends the splash camera to the lowest depth so that the new scene's cameras
					// render over it.
					oldCam.depth = -1000;

					loadingNextLevel = true;
					if( Application.levelCount >= 1) Application.LoadLevel("mainUI");
				}
			}

			if( status == FadeStatus.FadeOut && alpha <= 0 )
			{
				if( splashType == SplashType.FadeOutThenLoadNextLevel )
				{
					// changeScene stops OnGUI, which can run several times per frame, from
					// starting the load again.
					if( Application.levelCount >= 1 && !changeScene)
					{
						changeScene = true;
						Application.LoadLevel("mainUI");
					}
				}
				else
				{
					Destroy( oldCamGO );
					Destroy( this );
				}
			}
		}
	}

	void OnLevelWasLoaded(int lvlIdx)
	{
		if(loadingNextLevel)
		{
			// Strips the carried-over camera's AudioListener and GUILayer once the next level has
			// loaded.
			Destroy(oldCam.GetComponent<AudioListener>());
			Destroy(oldCam.GetComponent<GUILayer>());
		}
	}
}
