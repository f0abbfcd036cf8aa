/*
 * Shows how many of each prop the player owns, reached through the static instance set in Awake.
 * UpdateItemNum runs at Start and after purchases and mission rewards. It reads the four saved
 * prop counts, hides a label whose count is zero or less, shows the count otherwise, then redraws
 * gold.
 */
using UnityEngine;

public class UIstoreScript : MonoBehaviour 
{
	public static UIstoreScript instance;

	//0:spurt 1:shield 2:substitute 3:DeadSpurt
	public UILabel[] itemNumber;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		UpdateItemNum();
	}

	public void UpdateItemNum()
	{
		int spurt = GameMainScript.main.LoadPref("Props_Spurt");
		int shield = GameMainScript.main.LoadPref("Props_Shield");
		int substitute = GameMainScript.main.LoadPref("Props_Substitute");
		int deathSpurt = GameMainScript.main.LoadPref("Props_DieSpurt");

		// A count of zero hides the label instead of showing 0.
		if(spurt <= 0)
		{
			itemNumber[0].gameObject.SetActive(false);
		}
		else
		{
			itemNumber[0].gameObject.SetActive(true);
			itemNumber[0].text = spurt.ToString();
		}
		if(shield <= 0)
		{
			itemNumber[1].gameObject.SetActive(false);
		}
		else
		{
			itemNumber[1].gameObject.SetActive(true);
			itemNumber[1].text = shield.ToString();
		}
		if(substitute <= 0)
		{
			itemNumber[2].gameObject.SetActive(false);
		}
		else
		{
			itemNumber[2].gameObject.SetActive(true);
			itemNumber[2].text = substitute.ToString();
		}
		if(deathSpurt <= 0)
		{
			itemNumber[3].gameObject.SetActive(false);
		}
		else
		{
			itemNumber[3].gameObject.SetActive(true);
			itemNumber[3].text = deathSpurt.ToString();
		}

		// Gold is redrawn here as well, so callers that change gold and props need only this call.
		mainUIScript.instance.updateGold();
	}
}
