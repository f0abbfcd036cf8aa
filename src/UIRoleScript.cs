/*
 * Shows the upgrade levels, next costs and progress bars for life, speed and distance. updateUI
 * reads each saved level, shows it counting from one, and asks CalculationOfRequired for the next
 * cost, which is 9999999 at the cap and then shows as Max.
 */
using UnityEngine;

public class UIRoleScript : MonoBehaviour
{
	public static UIRoleScript _role;

	public UILabel lifeLV;
	public UILabel speedLV;
	public UILabel DistanceLV;

	public UILabel needGoldLife;
	public UILabel needGoldSpeed;
	public UILabel needGoldDistance;
	
	public UISlider sliderLife;
	public UISlider sliderSpeed;
	public UISlider sliderDistance;

	// Use this for initialization
	void Start ()
	{
		// Assigned in Start, so _role stays null until this object's Start has run.
		_role = this;
		updateUI();
	}
	
	public void updateUI()
	{
		mainUIScript.instance.updateGold();
		lifeLV.text = (GameMainScript.main.LoadPref("lifeLV") + 1).ToString();
		speedLV.text = (GameMainScript.main.LoadPref("speedLV") + 1).ToString();
		DistanceLV.text = (GameMainScript.main.LoadPref("DistanceLV") + 1).ToString();

		
		int need = CalculationOfRequired(0);
		needGoldLife.text = need == 9999999 ? "Max" : need.ToString();
		need = CalculationOfRequired(1);
		needGoldSpeed.text = need == 9999999 ? "Max" : need.ToString();
		need = CalculationOfRequired(2);
		needGoldDistance.text = need == 9999999 ? "Max" : need.ToString();
		
		// Each bar is level divided by its cap, 40 for life and speed and 3 for distance; a life
		// level of 10 fills a quarter.
		sliderLife.value = GameMainScript.main.LoadPref("lifeLV") / 40f;
		sliderSpeed.value = GameMainScript.main.LoadPref("speedLV") / 40f;
		sliderDistance.value = GameMainScript.main.LoadPref("DistanceLV") / 3f;
		
	}
	
	/// <summary>
	/// Next-level cost for type 0 life, 1 speed or 2 distance. Life and speed cost level times 300
	/// plus 300, so level 5 costs 1800; distance uses fixed steps of 20000, 80000 and 150000. Any
	/// other type, and a distance level outside 0 to 3, returns 0.
	/// </summary>
	public int CalculationOfRequired(int type)
	{
		int needGold = 0;
		switch(type)
		{
			case 0:
				int lv = GameMainScript.main.LoadPref("lifeLV");
				if(lv == 40)
				{
					needGold = 9999999;
				}
				else
				{
					needGold = GameMainScript.main.LoadPref("lifeLV") * 300 + 300;
				}
				break;
			case 1:
				lv = GameMainScript.main.LoadPref("speedLV");
				if(lv == 40)
				{
					needGold = 9999999;
				}
				else
				{
					needGold = GameMainScript.main.LoadPref("speedLV") * 300 + 300;
				}
				break;
			case 2:
				lv = GameMainScript.main.LoadPref("DistanceLV");
				if(lv == 3)
				{
					needGold = 9999999;
				}
				else if(lv == 2)
				{
					 needGold = 150000; 
				}
				else if(lv == 1)
				{
					needGold = 80000; 
				}
				else if(lv == 0)
				{
					needGold = 20000; 
				}
				break;
			default:
				break;
		}
		return needGold;
	}
}
