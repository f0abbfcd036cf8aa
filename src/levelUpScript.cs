/*
 * Upgrade button. Each frame it is enabled only while the stored gold covers the price that
 * CalculationOfRequired gives for its type, and a click buys one level of life, speed or distance.
 */
using UnityEngine;

public class levelUpScript : MonoBehaviour {
	public int type;

	void OnClick()
	{
		levelUp(type);
	}
	
	// Update is called once per frame
	void Update () {
		int gold = GameMainScript.main.LoadPref("gold");
		int needGold = UIRoleScript._role.CalculationOfRequired(type);
		if(gold < needGold)
		{
			GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			GetComponent<UIButton>().isEnabled = true;
		}
	}
	/// <summary>
	/// Repeats the gold check so the method refuses purchases on its own. At the cap (41 for lifeLV
	/// and speedLV, 4 for DistanceLV) it returns before any gold is taken: lifeLV 40 becomes 41,
	/// and the next call stops.
	/// </summary>
	public void levelUp(int type)
	{
		int gold = GameMainScript.main.LoadPref("gold");
		int needGold = UIRoleScript._role.CalculationOfRequired(type);
		if(gold < needGold)
		{
			print("Not enough money");
			return;
		}
		switch(type)
		{
		case 0:
			int currentLV = GameMainScript.main.LoadPref("lifeLV");
			if(currentLV+1 > 41)
			{
				currentLV = 41;
				return;
			}
			GameMainScript.main.playSound(GameMainScript.main.sound[3],false);
			GameMainScript.main.SavePref("lifeLV",currentLV+1);
			break;
		case 1:
			currentLV = GameMainScript.main.LoadPref("speedLV");
			if(currentLV+1 > 41)
			{
				currentLV = 41;
				return;
			}
			GameMainScript.main.playSound(GameMainScript.main.sound[3],false);
			GameMainScript.main.SavePref("speedLV",currentLV+1);
			break;
		case 2:
			currentLV = GameMainScript.main.LoadPref("DistanceLV");
			if(currentLV+1 > 4)
			{
				currentLV = 4;
				return;
			}
			GameMainScript.main.playSound(GameMainScript.main.sound[3],false);
			GameMainScript.main.SavePref("DistanceLV",currentLV+1);
			break;
		}
		// Gold is deducted only after the new level is saved, then the role screen is refreshed.
		GameMainScript.main.SavePref("gold",gold - needGold);
		UIRoleScript._role.updateUI();
	}
}
