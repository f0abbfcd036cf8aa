/*
 * Hides the message board, puts the main menu back in its main state and plays a sound.
 */
using UnityEngine;

public class TipBoardBtnScript : MonoBehaviour {

	public GameObject MsgBoard;

	void OnClick(){
		MsgBoard.SetActive (false);
    	mainUIScript.instance.stage = mainUIScript.UIState.main;
		GameMainScript.main.playSound (GameMainScript.main.sound [1], false);
	}
}
