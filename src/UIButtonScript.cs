/*
 * Handles the pause, continue, reset and exit buttons by setting the shared gameStatus, the time
 * scale and any scene load according to type.
 */
using UnityEngine;

public class UIButtonScript : MonoBehaviour {

	public enum buttonType{
		Pause,
		Continue,    
		Reset,     
		Exit,
	}

	public buttonType type;
		

	void OnClick(){
		switch (type) {
		case buttonType.Pause:
			print ("pause");
			GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
			GameMainScript.main.gameStatus = GameStatus.Pause;
			UIScript._uiScript.setActivePauseMenu(true);
			// Setting timeScale to 0 halts time-scaled updates while paused; every other branch
			// sets it back to 1.
			Time.timeScale = 0f;
			break;
		case buttonType.Continue:
			print ("Continue");
			GameMainScript.main.playSound(GameMainScript.main.sound[1], false);
			// If the prop countdown flag is still set, play resumes in the stop status instead of
			// Playing.
			if (!UIScript._uiScript.propsCountDownTimerFlg) {
		    	GameMainScript.main.gameStatus = GameStatus.Playing;
			} else {
				GameMainScript.main.gameStatus = GameStatus.stop;
			}
			UIScript._uiScript.setActivePauseMenu(false);
			Time.timeScale = 1f;
			break;
		case buttonType.Reset:
			print ("Reset");
			GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
			Time.timeScale = 1f;
			// From the main menu, Reset starts play through mainUIScript. From pause, it flags
			// Restart and reloads through GameManageScript. In any other status it only plays the
			// sound.
			if(GameMainScript.main.gameStatus == GameStatus.MainUI){
				GameMainScript.main.gameStatus = GameStatus.Playing;
				mainUIScript.instance.loadNextScene();
			}else if(GameMainScript.main.gameStatus == GameStatus.Pause){
				GameMainScript.main.gameStatus = GameStatus.Restart;
				GameManageScript.gameMain.loadNextScene();
			}

			break;
		case buttonType.Exit:
			GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
			GameMainScript.main.gameStatus = GameStatus.MainUI;
			Time.timeScale = 1f;
			GameManageScript.gameMain.loadNextScene();
			break;
		}
	}
}
