/*
 * Shows and hides the mission reward board and pays out one reward per claim. show scales the
 * board in and turns on as many reward slots as the saved currentMissionCount. getReward asks the
 * ranking client for the current time and restarts a coroutine that polls for the reply each fixed
 * update, giving up when a timer set to 10 runs out. Once a time arrives, the coroutine raises the
 * mission count (capped at 4) and restarts the mission timers from that time. It then pays gold or
 * props by the count read before the increase, hides this board and shows the tip board.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIMissionBordScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake; UIMissionBtnScript reaches getReward through it.
	/// </summary>
	public static UIMissionBordScript instance;
	public GameObject[] missionReward;
	/// <summary>
	/// goldCount, propsType and propsCount are written only in the count-4 branch of
	/// getRewardCarry, so after a lower-count claim they still hold the previous random reward.
	/// </summary>
	public int goldCount;
	public int propsType;
	public int propsCount;
	/// <summary>
	/// Holds the count read before the increase, so the switch pays for the mission just finished
	/// rather than the next one.
	/// </summary>
	public int missionCount;
	public GameObject tipBoard;
	public GameObject load;
	public GameObject tipBoardFail;
	public UICamera uicamera;
	public GameObject eff;

	/// <summary>
	/// Timeout for the wait on the time reply; it is re-armed at the start of every claim.
	/// </summary>
	Timer overTimer = new Timer();

	private void Awake()
	{
		instance = this;
	}
	
	public void show()
	{
		// Starting from zero scale lets the half-second tween grow the board to full size.
		transform.localScale = Vector3.zero;
		TweenScale ts = TweenScale.Begin(this.gameObject,0.5f,Vector3.one);
		ts.method = UITweener.Method.EaseInOut;
		mainUIScript.instance.stage = mainUIScript.UIState.reward;
		// Slots whose index is below the saved count are shown: with a count of 2, slots 0 and 1
		// are active and every later slot is hidden.
		int count = GameMainScript.main.LoadPref("currentMissionCount");
		for (int i = 0; i < missionReward.Length; i++) 
		{
			if(i < count)
			{
				missionReward[i].SetActive(true);
			}
			else
			{
				missionReward[i].SetActive(false);
			}
			
		}

	}

	public void hide()
	{
		transform.localScale = Vector3.one;
		TweenScale ts = TweenScale.Begin(this.gameObject, 0.5f, Vector3.zero);
		ts.method = UITweener.Method.EaseInOut;
		mainUIScript.instance.stage = mainUIScript.UIState.main;
	}

	public void getReward()
	{
		GameMainScript.main.rankingClientScript.getCurrentTime();
		// The time request above is sent before the coroutine starts, so there is a reply to poll;
		// stopping by name first keeps repeated clicks to a single running poll.
		StopCoroutine("getRewardCarry");
		StartCoroutine("getRewardCarry");
	}

	private IEnumerator getRewardCarry()
	{
		// MinValue means no reply yet; the loop runs until the callback returns any other time.
		DateTime currentTime = DateTime.MinValue;

		load.SetActive(true);
		// With the UI camera off, the player cannot press anything else while the request is
		// pending.
		uicamera.enabled = false;
		overTimer.Set(10);
		
		do
		{
			currentTime = GameMainScript.main.rankingClientScript.timerCallBack.getResult();
			// On timeout the board closes, the fail tip shows and the mission is marked as not
			// shown; stopping this coroutine by name ends it at the next yield, so no reward is
			// paid.
			if (overTimer.IsTimeOut())
			{
				tipBoardFail.SetActive(true);
				load.SetActive(false);
				uicamera.enabled = true;
				hide();
				mainUIScript.instance.stage = mainUIScript.UIState.tip;
				GameMainScript.main.mission.GetComponent<MissionScript>().showed = false;

				StopCoroutine("getRewardCarry");
			}
			yield return new WaitForFixedUpdate();
		} while (currentTime == DateTime.MinValue);
		
		load.SetActive(false);
		uicamera.enabled = true;
		
		missionCount = GameMainScript.main.LoadPref("currentMissionCount");

		// Example: a stored 3 saves 4, and a stored 4 stays 4, so every later claim takes the
		// count-4 random branch.
		if((missionCount +1) >= 4)
		{
			GameMainScript.main.SavePref("currentMissionCount", 4);
		}
		else
		{
			GameMainScript.main.SavePref("currentMissionCount", missionCount +1 );
		}
		
		MissionScript ms = GameMainScript.main.mission.GetComponent<MissionScript>();
		// The mission cooldown restarts from the time just received, and overTime is set to twice
		// the recover time.
		ms.timeRemaining.Set(MissionScript.MISSION_RECOVER_TIME);
		ms.SaveTime(currentTime.Ticks);
		ms.showed = false;
		ms.overTime.Set(MissionScript.MISSION_RECOVER_TIME * 2);

		// Counts 0 to 3 pay 500, 700, 1000 and 1500 gold; any other value outside 0 to 4 pays
		// nothing.
		switch(missionCount)
		{
		case 0:
			GameMainScript.main.SavePref("gold", GameMainScript.main.LoadPref("gold") + 500);
			break;
		case 1:
			GameMainScript.main.SavePref("gold", GameMainScript.main.LoadPref("gold") + 700);
			break;
		case 2:
			GameMainScript.main.SavePref("gold", GameMainScript.main.LoadPref("gold") + 1000);
			break;
		case 3:
			GameMainScript.main.SavePref("gold", GameMainScript.main.LoadPref("gold") + 1500);
			break;
		case 4:
			// Forty percent chance of gold: Range(0, 3) gives 0, 1 or 2, so 2000, 2500 or 3000
			// gold.
			if (UnityEngine.Random.value <= 0.4f)
			{
				int gold = UnityEngine.Random.Range(0, 3);
				goldCount = gold * 500 + 2000;
				propsType = 0;	//get Gold
				GameMainScript.main.SavePref("gold", GameMainScript.main.LoadPref("gold") + goldCount);
			}
			else
			{   
				// Otherwise each prop has a quarter chance; the integer Range excludes its upper
				// bound, so spurt gives 7 to 12, shield 3 to 6, substitute 3 to 5 and dead spurt 5
				// to 7.
				float random = UnityEngine.Random.value;
				if(random < 0.25f)
				{
					propsType = 1;	//prop: spurt
					propsCount = UnityEngine.Random.Range(7, 13);
					GameMainScript.main.SavePref("Props_Spurt", GameMainScript.main.LoadPref("Props_Spurt") + propsCount);
				}
				else if(random >= 0.25f && random < 0.5f)
				{
					propsType = 2;   //prop: shield
					propsCount = UnityEngine.Random.Range(3, 7);
					GameMainScript.main.SavePref("Props_Shield", GameMainScript.main.LoadPref("Props_Shield") + propsCount);
				}
				else if(random >= 0.5f && random < 0.75f)
				{
					propsType = 3;    //prop: substitute
					propsCount = UnityEngine.Random.Range(3, 6);
					GameMainScript.main.SavePref("Props_Substitute", GameMainScript.main.LoadPref("Props_Substitute") + propsCount);
				}
				else
				{
					propsType = 4;    //prop: deathspurt
					propsCount = UnityEngine.Random.Range(5, 8);
					GameMainScript.main.SavePref("Props_DieSpurt", GameMainScript.main.LoadPref("Props_DieSpurt") + propsCount);
				}
			}
			break;
			
		}
		hide();

		tipBoard.SetActive(true);
		tipBoard.GetComponent<TipBoardScript>().initTipBoard();

		GameMainScript.main.playSound(GameMainScript.main.sound_Game[8], false);

		GameObject effect = Instantiate(eff) as GameObject;
		// The effect copy removes itself after three seconds.
		Destroy(effect, 3.0f);

		mainUIScript.instance.stage = mainUIScript.UIState.tip;
		// The gold and store labels are redrawn after the saved values changed.
		mainUIScript.instance.updateGold();
		UIstoreScript.instance.UpdateItemNum();
		yield return true;
	}
}
