// Stand-in for the CameraFade script: keeps a full-screen overlay colour and fades it to a target colour
// over time (scaled time). Nothing is drawn; currentScreenOverlayColor tells where the fade is.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color currentScreenOverlayColor = Color.clear;
	Color fadeFrom, fadeTo;
	float fadeTime, elapsed;
	bool fading;

	public void SetScreenOverlayColor(Color color)
	{
		currentScreenOverlayColor = color;
		fading = false;
	}

	/// <summary>Takes the overlay from its colour now to target over time seconds.</summary>
	public void StartFade(Color target, float time)
	{
		fadeFrom = currentScreenOverlayColor;
		fadeTo = target;
		fadeTime = time;
		elapsed = 0;
		fading = time > 0;
		if (!fading) currentScreenOverlayColor = target;
	}

	protected void Update()
	{
		if (!fading) return;
		elapsed += Time.deltaTime;
		fading = elapsed < fadeTime;
		currentScreenOverlayColor = fading ? Color.Lerp(fadeFrom, fadeTo, elapsed / fadeTime) : fadeTo;
	}
}
