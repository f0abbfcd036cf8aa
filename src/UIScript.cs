/*
 * Drives the in-run HUD and the prop prompts. Each frame Update counts down propsCountDownTimer
 * and redraws gold, distance (the camera's x position) and life. LateUpdate kills the player once
 * the game is stopped for a prop prompt and that timer is below zero. showPropsButton_start resets
 * the timer, shows the spurt button when any are owned and spends one shield. showPropsButton_end
 * offers the revive props, and stops the game and opens a three-second window when it shows one.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {

	public static UIScript _uiScript;
	//------------------------------------Life
	public UISlider life;
	public UILabel LifeCurrent;
	public UILabel LifeTotal;
	//--------------------------Score and distance
	public UILabel[] gold;
	public UILabel[] distance;
	//---------------------------Two menu
	public GameObject pauseMenu;
	public GameObject endMenu;
	//-----------------------------EndMenu's Gold
	public UILabel currentGold;
	//-----------------------------EndMenu's Distance
	public UILabel Distance;
	//-----------------------------Align the position of the unit（'M' '个'）
	public GameObject EndMenuUnit_metre;
	public GameObject EndMenuUnit_coin;
	//-----------------------------font's Color（distance and score）: 0 white 1 yellow
	public Color32[] fontColor;


	//Props used
	public GameObject props_Btn_Spurt;
	public GameObject props_Btn_DeadSpurt;
	public GameObject props_Btn_Substitute;

	/// <summary>
	/// Counts down every frame in any state; it matters only when LateUpdate sees the game stopped
	/// with propsCountDownTimerFlg set.
	/// </summary>
	public float propsCountDownTimer;
	/// <summary>
	/// Set by showPropsButton_end; nothing in this class clears it.
	/// </summary>
	public bool propsCountDownTimerFlg;
	// Use this for initialization
	void Start ()
	{
		_uiScript = this;
	}
	
	// Update is called once per frame
	void Update()
	{ 
		propsCountDownTimer -= Time.deltaTime;
		updateUI();
	}
	
	private void LateUpdate()
	{
		if(GameMainScript.main.gameStatus == GameStatus.stop && propsCountDownTimerFlg)
		{
			if(propsCountDownTimer < 0)
			{
				playerScript._player.dead();
			}
		}
	}
	
	private void updateUI()
	{
			value2String(GameManageScript.gameMain.currentGold, ref gold, 0);
			value2String(Mathf.FloorToInt(GameManageScript.gameMain.mainCamera.transform.position.x), ref distance, 1);
			if(playerScript._player.currentLife > 0)
			{
				LifeCurrent.text = playerScript._player.currentLife.ToString();
			}
			else
			{
				// Negative life is shown as 0 in the label.
				LifeCurrent.text = "0";
			}
			
			LifeTotal.text = playerScript._player.life.ToString();
			
			life.value = (float)playerScript._player.currentLife / (float)playerScript._player.life;
	}
	
	public void setActivePauseMenu(bool b)
	{
		pauseMenu.SetActive(b);
	}
	
	/// <summary>
	/// Pops only digits not colored white, which are those from the first non-zero digit on: they
	/// jump to 1.5 times size and shrink back in 0.1 seconds.
	/// </summary>
	public void popScore()
	{
		for (int i = 0; i < gold.Length; i++) 
		{
			if(gold[i].color != Color.white)
			{
				gold[i].transform.localScale = Vector3.one * 1.5f;
				TweenScale.Begin(gold[i].gameObject,0.1f,Vector3.one);
			}
		}
	}
	
	/// <summary>
	/// Splits value into six digits, most significant first, into label[0] to label[5]; leading
	/// zeros stay white and digits from the first non-zero one on take fontColor[type]. Example:
	/// 4071 gives 0, 0, 4, 0, 7, 1 with the last four colored. Values of a million or more put two
	/// or more digits into label[0], and 0 leaves every label white.
	/// </summary>
	private void value2String(int value, ref UILabel[] label, int type)
	{
		bool find = false;
		int[] m = new int[6];
		int a = 100000;
		for (int i = 0; i < 6; i++)
		{
			m[i] = value / a;
			value %= a;
			a /= 10;
			if(!find && m[i] != 0)
			{
				find = true;
			}
			label[i].text = m[i].ToString();
			if(find)
			{
				label[i].color = fontColor[type];
			}
			else
			{
				label[i].color = Color.white;
			}
		}
	}
	
	//adjust the position of the 'metre' 'coin'
	private void setEndMenuUnitPos()
	{
		// Each character of the text moves the unit 50 units right of x = 330; a three-character
		// distance puts it at 480.
		EndMenuUnit_metre.transform.localPosition = new Vector3(330 + 50 * Distance.text.Length, EndMenuUnit_metre.transform.localPosition.y, EndMenuUnit_metre.transform.localPosition.z);
		EndMenuUnit_coin.transform.localPosition = new Vector3(330 + 50 * currentGold.text.Length, EndMenuUnit_coin.transform.localPosition.y, EndMenuUnit_coin.transform.localPosition.z);
	}

	public void showPropsButton_start()
	{
		propsCountDownTimer = 3.0f;
		int spurt = GameMainScript.main.LoadPref("Props_Spurt");
		if(spurt > 0)
		{
			props_Btn_Spurt.SetActive(true);
		}
		int shield = GameMainScript.main.LoadPref("Props_Shield");
		if(shield > 0)
		{
			// One shield is used up on each call while any are owned, and SetTheprops(5, 5f) is
			// applied to the player.
			GameMainScript.main.SavePref("Props_Shield", shield -1);
			playerScript._player.SetTheprops(5, 5f);
		}
	}

	/// <summary>
	/// Returns true, and stops the game, only when it shows a prop. Dead spurt and substitute are
	/// each offered only when owned and not flagged as used on the player. With both on offer they
	/// sit side by side at x = -192 and 192; otherwise the single button is centered.
	/// </summary>
	public bool showPropsButton_end()
	{
		propsCountDownTimer = 3.0f;
		propsCountDownTimerFlg = true;

		props_Btn_Spurt.SetActive(false);

		bool flg_DieSpurt = false;
		bool flg_substitute = false;

		bool used_DeadSpurt = playerScript._player.usedDeadSpurt;
		bool used_substitute = playerScript._player.usedSubstitute;

		if(GameMainScript.main.LoadPref("Props_DieSpurt") > 0)
		{
			flg_DieSpurt = true;
		}
		if(GameMainScript.main.LoadPref("Props_Substitute") > 0)
		{
			flg_substitute = true;
		}

		if(used_DeadSpurt && used_substitute)
		{  
			//Already used all, stop overlap
			return false;
		}
		else if(!used_DeadSpurt && used_substitute)
		{
			if(flg_DieSpurt)
			{
				props_Btn_DeadSpurt.SetActive(true);
				props_Btn_DeadSpurt.transform.localPosition = Vector3.zero;
				GameMainScript.main.gameStatus = GameStatus.stop;
				return true;
			}
			else
			{
				return false;
			}
		}
		else if(used_DeadSpurt && !used_substitute)
		{
			if(flg_substitute)
			{
				props_Btn_Substitute.SetActive(true);
				props_Btn_Substitute.transform.localPosition = Vector3.zero;
				GameMainScript.main.gameStatus = GameStatus.stop;
				return true;
			}
			else
			{
				return false;
			}
		}
		else if(!used_DeadSpurt && !used_substitute)
		{
			if(!flg_DieSpurt && !flg_substitute)
			{
				return false;
			}
			else if(flg_DieSpurt && !flg_substitute)
			{
				props_Btn_DeadSpurt.SetActive(true);
				props_Btn_DeadSpurt.transform.localPosition = Vector3.zero;
			}
			else if(!flg_DieSpurt && flg_substitute)
			{
				props_Btn_Substitute.SetActive(true);
				props_Btn_Substitute.transform.localPosition = Vector3.zero;
			}
			else
			{
				props_Btn_DeadSpurt.SetActive(true);
				props_Btn_DeadSpurt.transform.localPosition = new Vector3(-192f,0f,0f);

				props_Btn_Substitute.SetActive(true);
				props_Btn_Substitute.transform.localPosition = new Vector3(192f,0f,0f);
			}

			GameMainScript.main.gameStatus = GameStatus.stop;
			return true;
		}
		return false;
	}
}
