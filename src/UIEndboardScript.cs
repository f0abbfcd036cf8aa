/*
 * Runs the end-of-run score screen. Start loads the target gold and distance from prefs, and
 * startCount counts both labels up from 0 with a tally sound, then shows the best badge if it is
 * flagged. done is true after Start and is set true again at the end of startCount. Only while it
 * is false does a click skip straight to the final values.
 */
using UnityEngine;
using System.Collections;

public class UIEndboardScript : MonoBehaviour {

	#region Singleton

	public static UIEndboardScript instance;

	#endregion
	//Gold
	public GameObject EndMenuUnit_metre;
	public GameObject EndMenuUnit_coin;
	public UILabel    CurrentGold;
	public UILabel    Distance;
	private int targetGold;
	private int targetDistance;

	//other
    public UICamera   uiCamera;
	public bool done;
	public AudioClip score;
	public AudioSource scoreSource;
	public EndingAnimationScript endingAnimation;

	public GameObject best;

	void Start(){
		instance = this;
		//set the distance and gold number.
		CurrentGold.text = "0";
		Distance.text = "0";
		targetGold = GameMainScript.main.LoadPref ("currentGold");
		targetDistance = GameMainScript.main.LoadPref ("currentRecords");

		done = true;
		//init the AudioSouce
		scoreSource = gameObject.AddComponent<AudioSource>();
		scoreSource.clip = score;
		scoreSource.volume = 1f;
		scoreSource.loop = false;

	}

	void Update(){
		if (Input.GetMouseButtonDown (0)) {
			if(!done){
				done = true;
				uiCamera.enabled = true;
				StopCoroutine ("startCount");
				int isbest = GameMainScript.main.LoadPref ("isBest");
				// isBest is cleared after the badge is shown, so the skip path and the coroutine
				// do not both show it.
				if (isbest == 1) {
					setBest ();
					GameMainScript.main.SavePref ("isBest", 0);
				}
				CurrentGold.text = targetGold.ToString ();
				Distance.text = targetDistance.ToString ();
				scoreSource.Stop();
				GameMainScript.main.playSound (GameMainScript.main.sound [6], false);
			}
		}
	}

	/// <summary>
	/// Moves the metre and coin icons right according to each label's character count; for example,
	/// a 4-digit distance puts the metre icon at 330+55*4=550.
	/// </summary>
	void setEndMenuUnitPos(){
		//let the gold icon appear at the right position
		EndMenuUnit_metre.transform.localPosition = new Vector3(330f + 55f * Distance.text.Length,
		                                                     EndMenuUnit_metre.transform.localPosition.y,
		                                                     EndMenuUnit_metre.transform.localPosition.z);
		EndMenuUnit_coin.transform.localPosition = new Vector3(335f + 60f * CurrentGold.text.Length, 
		                                                     EndMenuUnit_coin.transform.localPosition.y,
		                                                     EndMenuUnit_coin.transform.localPosition.z);
	}

	public IEnumerator startCount(){
		//wait for main anim finish
		best.SetActive (false);
		yield return new WaitForSeconds (0.5f);

		float count = 0;
		scoreSource.Play ();
		// count rises by 0.015 per fixed update, so the tally takes 67 steps: it reaches 0.99,
		// then 1.005 ends the loop, and the assignments after the loop cover the final values.
		while (count <= 1) {
			CurrentGold.text = Mathf.RoundToInt(Mathf.Lerp(0, targetGold, count)).ToString();
			Distance.text = Mathf.RoundToInt(Mathf.Lerp(0, targetDistance, count)).ToString();
			count += 0.015f;
			yield return new WaitForFixedUpdate();
		}
		CurrentGold.text = targetGold.ToString ();
		Distance.text = targetDistance.ToString ();
		GameMainScript.main.playSound (GameMainScript.main.sound [6], false);
		//best
		int isbest = GameMainScript.main.LoadPref ("isBest");
		if (isbest == 1) {
			setBest ();
			GameMainScript.main.SavePref ("isBest", 0);
		}
		uiCamera.enabled = true;
		done = true;
	}

	void setBest(){
		best.SetActive(true);
		best.transform.localScale = Vector3.one;
		// The badge starts at full scale and bounces down to half scale over 0.5 s.
		TweenScale tweenS = TweenScale.Begin (best, 0.5f, Vector3.one * 0.5f);
		tweenS.method = UITweener.Method.BounceOut;
	}
}
