/*
 * Toggle button for music or sound effects, picked by type. Start copies the matching switch from
 * GameMainScript into Switch and labels the button; each click flips it, stores 1 or 0 in
 * PlayerPrefs, relabels the button and writes the value back.
 */
using UnityEngine;

public class UIOptionsButtonScript : MonoBehaviour {
	public UILabel botton;

	/// <summary>
	/// 0 selects music; initButton treats any other value as sound, while OnClick toggles only for
	/// 0 and 1 and otherwise just plays the click sound.
	/// </summary>
	public int type;

	public bool Switch;
	// Use this for initialization
	void Start () {
		initButton();
	}

	
	private void initButton()
	{
		if(type == 0)
		{
			
			Switch = GameMainScript.main.musicSwitch;
			if(Switch)
			{
				botton.text = Localization.Get("On");
			}
			else
			{
				botton.text = Localization.Get("Off");
			}
			
		}
		else
		{
			Switch = GameMainScript.main.SoundSwitch;
			if(Switch)
			{
				botton.text = Localization.Get("On");
			}
			else
			{
				botton.text = Localization.Get("Off");
			}
		}

	}
	
	private void OnClick()
	{
		GameMainScript.main.playSound(GameMainScript.main.sound[0],false);
		
		switch(type)
		{
		case 0:
			
			// The flip starts from the value Start read, so Switch has to match GameMainScript
			// before the first click.
			Switch = !Switch;
			if(Switch)
			{
				PlayerPrefs.SetInt("musicSwitch",1);
				botton.text = Localization.Get("On");
			}
			else
			{
				PlayerPrefs.SetInt("musicSwitch",0);
				botton.text = Localization.Get("Off");
			}
			GameMainScript.main.musicSwitch = Switch;
			break;
		case 1:
			Switch = !Switch;
			if(Switch)
			{
				PlayerPrefs.SetInt("soundSwitch",1);
				botton.text = Localization.Get("On");
			}
			else
			{
				PlayerPrefs.SetInt("soundSwitch",0);
				botton.text = Localization.Get("Off");
			}
			GameMainScript.main.SoundSwitch = Switch;
			break;
		}
	}
}
