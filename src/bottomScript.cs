using UnityEngine;

public class bottomScript : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(GameMainScript.main.gameStatus != GameStatus.Playing)
			return;
		if(coll.gameObject.CompareTag("Player"))
		{
			playerScript temp = coll.gameObject.GetComponent<playerScript>();
			GameMainScript.main.SavePref("currentLife",0);
			temp.currentLife = GameMainScript.main.LoadPref("currentLife");
			temp.bottomDie = true;
			temp.dead();
		}
	}
}
