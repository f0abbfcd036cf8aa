/*
 * When a Player-tagged body hits this object during play, zeroes the stored currentLife, copies it
 * to the player, flags a bottom death and calls dead().
 */
using UnityEngine;

public class bottomScript : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(GameMainScript.main.gameStatus != GameStatus.Playing)
			return;
		if(coll.gameObject.CompareTag("Player"))
		{
			playerScript player = coll.gameObject.GetComponent<playerScript>();
			GameMainScript.main.SavePref("currentLife",0);
			player.currentLife = GameMainScript.main.LoadPref("currentLife");
			player.bottomDie = true;
			player.dead();
		}
	}
}
