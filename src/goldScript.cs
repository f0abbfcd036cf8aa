/*
 * Flies a collected coin along screen-space paths once done is set. State 0 moves it to the
 * player's screen position and hands over to state 1, which moves it to GoldBarPos; state 2 goes
 * straight to the player. Each of states 1 and 2 ends by crediting one gold, refreshing the score
 * display, playing the sound and destroying the coin.
 */
using UnityEngine;

public class goldScript : MonoBehaviour {
	public bool done;
	public Vector3 playerPos;
	public Vector3 GoldBarPos;
	public int state;
	public GameObject player;
	public GameObject GoldBar;
	public Vector2 startPos;
	public float Timer;
	// Use this for initialization
	void Start () {
		// 255 matches no case, so the coin stays put until state is set to 0, 1 or 2.
		state = 255;
	}
	
	// Update is called once per frame
	void Update () {
		if(!done)
			return;
		// Recomputed every frame so the coin chases a moving player.
		playerPos = Camera.main.WorldToScreenPoint(player.transform.position);
		switch(state)
		{
		case 0:
			if(Timer <= 1)
			{
				Vector2 temp = Vector2.Lerp(startPos,playerPos,Timer);
				Vector3 newPos = Camera.main.ScreenToWorldPoint(temp);
				newPos.z = 0;
				transform.position = newPos;
			}
			else
			{
				startPos = Camera.main.WorldToScreenPoint(transform.position);
				state = 1;
				Timer = 0;
			}
			// Timer grows ten units per second, so this leg lasts about 0.1 s; state 1 uses 4
			// (0.25 s) and state 2 uses 3 (about 0.33 s).
			Timer += Time.deltaTime * 10f;
			break;
		case 1:
			if(Timer < 1)
			{
				Vector2 temp = Vector2.Lerp(startPos,GoldBarPos,Timer);
				Vector3 newPos = Camera.main.ScreenToWorldPoint(temp);
				newPos.z = 0;
				transform.position = newPos;
			}
			else
			{
				// Destroy takes effect after this frame, so the credit and sound below still run.
				Destroy(gameObject);
				GameManageScript.gameMain.addGold += 1;
				GameManageScript.gameMain.currentGold += 1;
				UIScript._uiScript.popScore();
				state = 255;
				GameManageScript.gameMain.playGoldSound();
			}
			Timer += Time.deltaTime * 4f;
			break;
		case 2:
			if(Timer <= 1)
			{
				Vector2 temp = Vector2.Lerp(startPos,playerPos,Timer);
				Vector3 newPos = Camera.main.ScreenToWorldPoint(temp);
				newPos.z = 0;
				transform.position = newPos;
			}
			else
			{
				Destroy(gameObject);
				GameManageScript.gameMain.addGold += 1;
				GameManageScript.gameMain.currentGold += 1;
				UIScript._uiScript.popScore();
				state = 255;
				GameManageScript.gameMain.playGoldSound();
			}
			Timer += Time.deltaTime*3f;
			break;
		}
	}
}
