/*
 * Once done is set, moves a collectible prop toward the player in screen space. It applies the
 * prop to the player and destroys itself on arrival or on trigger contact with the Player tag.
 */
using UnityEngine;

public class PropsScript : MonoBehaviour {

	public int type;
	public bool done;
	public GameObject player;
	public Vector3 	playerPos;
	public Vector2 	startPos;
	public float	state;

	public float	Timer;


	void Update(){
		if (!done)
			return;

		playerPos = Camera.main.WorldToScreenPoint (player.transform.position);

		// Timer is the lerp fraction from startPos to the player's current screen point. It grows
		// by 10 per second when state is 0 and by 3 otherwise, so the flight takes 0.1 s or about
		// 0.33 s; Lerp clamps any value past 1.
		Vector2 pos2 = Vector2.Lerp (startPos, playerPos, Timer);

		Vector3 pos3 = Camera.main.ScreenToWorldPoint (pos2);
		pos3.z = 0;
		transform.position = pos3;

		if (Timer >= 1) {
			if (playerScript._player.PropsSwitch_spurt) {
				playerScript._player.SetTheprops (type, 2.5f);
				Destroy (gameObject);
			}
			if (playerScript._player.PropsSwitch_deadSpurt) {
				Destroy (gameObject);
			}
		}
		if (state == 0) {
			Timer += Time.deltaTime * 10f;
		}else
		{
			Timer += Time.deltaTime * 3f;
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag("Player")){
			playerScript._player.SetTheprops(type,2.5f);
			Destroy (gameObject);
		}
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.CompareTag("Player")){
			playerScript._player.SetTheprops(type,2.5f);
			Destroy (gameObject);
		}
	}
}
