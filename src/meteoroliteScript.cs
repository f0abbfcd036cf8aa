/*
 * A meteor that first shows a warning pinned to screen point Pos for one second, then falls
 * diagonally and damages the player on contact. Awake sets status to 2, which matches no case, so
 * Update does nothing until status becomes 0. In status 1 it only waits to fall below y=-10.
 */
using UnityEngine;

public class meteoroliteScript : MonoBehaviour {
	public Vector3 Pos;
	float Timer;
	public int status;
	public GameObject meteorolite, warning, warningLine;
	public int direction, damage;
	// Use this for initialization
	void Awake () {
		status = 2;
	}

	void Start () {
		Timer = 1f;
		// The collider stays off during the warning, so only the falling meteor can hit.
		collider2D.enabled = false;
		
	}
	// Update is called once per frame
	void Update () {
		switch (status) {
		case 0:
			if (Timer < 0) {
				GameMainScript.main.playSound (GameMainScript.main.sound_Game[5], false);
				status = 1;
				warning.SetActive (false);
				warningLine.SetActive (false);
				meteorolite.SetActive (true);
				collider2D.enabled = true;
				if (direction == 0) {
					// Direction 0 falls left at (-16,-16); any other direction falls right at
					// (10,-10).
					rigidbody2D.velocity = new Vector2 (-1, -1) * 16;
				} else {
					rigidbody2D.velocity = new Vector2 (1, -1) * 10;
				}
			} else {
				Vector3 pos = Camera.main.ScreenToWorldPoint (Pos) ;
				pos.z = -1f;
				transform.position = pos;
				if (direction == 0) {
					warningLine.transform.eulerAngles = new Vector3 (0, 0, -45);
				} else {
					warningLine.transform.eulerAngles = new Vector3 (0, 0, 45);
				}
				Timer -= Time.deltaTime;
			}
			break;
		case 1:
			checkOut();
			break;
		}
		

	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag ("Player")) {
			playerScript._player.checkHit (damage);
		}
	}

	void checkOut() {
		if (meteorolite.transform.position.y <-10)
			Destroy (gameObject);
	}
}
