/*
 * Drives an in-game power-up button whose type selects the prop. Each frame the slider mirrors the
 * shared countdown over a 3-second span and hides the button when the countdown runs out. A click
 * spends one stored prop of that type and applies it to the player.
 */
using UnityEngine;

public class PropsBtnScript : MonoBehaviour {

	public int type;
	public UISlider slider;
	private float sum;
	// Use this for initialization
	void Start () {
		sum = 3f;
	}
	
	// Update is called once per frame
	void Update () {
		if (slider != null) {
			// sum is 3, so a countdown of 1.5 shows the slider half full; at 0 or below, the
			// button for this type is hidden.
			slider.value = UIScript._uiScript.propsCountDownTimer / sum;
			if (slider.value <= 0) {
				switch (type) {
				case 3://spurt
					UIScript._uiScript.props_Btn_Spurt.SetActive (false);
					break;
				case 4://die spurt
					UIScript._uiScript.props_Btn_DeadSpurt.SetActive (false);
					// When this prop is left to expire it is still flagged as used on the player,
					// just as the substitute is.
					playerScript._player.usedDeadSpurt = true;
					break;
				case 6://substitute
					UIScript._uiScript.props_Btn_Substitute.SetActive (false);
					playerScript._player.usedSubstitute = true;
					break;
				}
			}
		}
	}
	void OnClick(){
		switch (type) {
		case 3://spurt
			GameMainScript.main.SavePref ("Props_Spurt",GameMainScript.main.LoadPref ("Props_Spurt") - 1);
			playerScript._player.SetTheprops (type, 5f);
			UIScript._uiScript.props_Btn_Spurt.SetActive (false);
			break;
		case 4://die spurt
			GameMainScript.main.SavePref ("Props_DieSpurt", GameMainScript.main.LoadPref("Props_DieSpurt") - 1);

			// Restores physics and collision on the player before the prop is applied, and then
			// sets play back to Playing.
			playerScript._player.gameObject.rigidbody2D.isKinematic = false;
			playerScript._player.gameObject.collider2D.enabled = true;
			playerScript._player.SetTheprops(type, 5f);

			UIScript._uiScript.props_Btn_Substitute.SetActive (false);
			UIScript._uiScript.props_Btn_DeadSpurt.SetActive (false);
			GameMainScript.main.gameStatus = GameStatus.Playing;
			break;
		case 6://substitute
			GameMainScript.main.SavePref ("Props_Substitute",GameMainScript.main.LoadPref ("Props_Substitute") - 1);
			playerScript._player.SetTheprops (type, 5f);
			// Clears the shared countdown flag, which the pause menu's Continue reads to choose
			// Playing over stop.
			UIScript._uiScript.propsCountDownTimerFlg = false;
			UIScript._uiScript.props_Btn_Substitute.SetActive (false);
			UIScript._uiScript.props_Btn_DeadSpurt.SetActive (false);
			playerScript._player.getPropsFlg = false;
			break;
		}
	}
}
