using UnityEngine;

public class UIStoreButtonScript : MonoBehaviour {
	//0:spurt 1:shield 2:substitute 3:DeadSpurt
	public int type;

	/// <summary>
	/// Prices by type are 300, 600, 800 and 500; OnClick uses the same numbers written out, so a
	/// price change must be made in both places.
	/// </summary>
	private int[] price = new int[4];

	void Start()
	{
		// type must be 0 to 3, since Update indexes this array by it.
		price[0] = 300;
		price[1] = 600;
		price[2] = 800;
		price[3] = 500;
	}

	void Update()
	{
		// Reads saved gold every frame, so the button follows balance changes made by any script.
		int gold = GameMainScript.main.LoadPref("gold");
		if (gold < price[type])
		{
			GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			GetComponent<UIButton>().isEnabled = true;
		}
	}

	private void OnClick()
	{
		
		int currentGold = GameMainScript.main.LoadPref("gold");
		int count = 0;

		// Each case checks gold, then refuses at 99 owned without taking gold. Otherwise it plays
		// the buy sound, takes the price and adds one; with 1000 gold and 4 shields, a shield buy
		// leaves 400 gold and 5 shields.
		switch(type)
		{
			case 0:
				if (currentGold < 300) 
				{
					return;
				}
				else
				{
					count = GameMainScript.main.LoadPref("Props_Spurt");

					if(count >= 99)
					{
						return;
					}
					else
					{
						GameMainScript.main.playSound(GameMainScript.main.sound[2], false);

						GameMainScript.main.SavePref("gold", currentGold - 300);
						GameMainScript.main.SavePref("Props_Spurt", count + 1);
					}
				}
			break;
			
		case 1:

				if (currentGold < 600) 
				{
					return;
				}
				else
				{
						count = GameMainScript.main.LoadPref("Props_Shield");

						if(count >= 99)
						{
							return;
						}
						else
						{
							GameMainScript.main.playSound(GameMainScript.main.sound[2], false);

							GameMainScript.main.SavePref("gold", currentGold - 600);
							GameMainScript.main.SavePref("Props_Shield", count + 1);
						}

				}
			break;
			
		case 2:
				if (currentGold < 800) 
				{
					return;
				}
				else
				{
					count = GameMainScript.main.LoadPref("Props_Substitute");

					if(count >= 99)
					{
						return;
					}
					else
					{
						GameMainScript.main.playSound(GameMainScript.main.sound[2], false);

						GameMainScript.main.SavePref("gold", currentGold - 800);
						GameMainScript.main.SavePref("Props_Substitute", count + 1);
					}

				}
			break;
			
		case 3:
				if (currentGold < 500) 
				{
					return;
				}
				else
				{
						count = GameMainScript.main.LoadPref("Props_DieSpurt");

						if(count >= 99)
						{
							return;
						}
						else
						{
							GameMainScript.main.playSound(GameMainScript.main.sound[2], false);

							GameMainScript.main.SavePref("gold", currentGold - 500);
							GameMainScript.main.SavePref("Props_DieSpurt", count + 1);
						}

				}
			break;
		}
		// Reached only when no case returned early, which includes every purchase.
		UIstoreScript.instance.UpdateItemNum();
	}
}
