/*
 * Click handler that claims the mission reward and plays a click sound.
 */
using UnityEngine;

public class UIMissionBtnScript : MonoBehaviour {

	private void OnClick()
	{
		UIMissionBordScript.instance.getReward();
		GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
	}

}
