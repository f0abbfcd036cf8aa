/*
 * A thorn monster that arms when the player touches it. After 0.5 s it plays its attack and
 * damages the player once if the player is still inside its trigger; 0.5 s later it destroys
 * itself. monsterLogic does nothing before that first contact.
 */
using UnityEngine;

public class monsterCScript : monsterScript {

	CircleCollider2D coll;
	float hitTimer;
	int hitStage = 0;
	float defaultCollRadius, currentCollRadius;
	float hitStageTimer;
	public int thornsDamage;
	bool isAttack;
    Animator animator;
    bool done;
    bool attackSoundSwitch;

	protected override void initMonster ()
	{
		coll = GetComponent<CircleCollider2D> ();
		defaultCollRadius = coll.radius;
		currentCollRadius = defaultCollRadius;
		hitStage = 0;
		// Contact replaces this 3 s value with 0.5 s, and hitTimer is never counted down before
		// contact.
		hitTimer = 3f;
        animator = GetComponent<Animator>();
	}

	protected override void monsterLogic ()
	{
        if (!isAttack)
            return;
		if (hitTimer < 0) {
            animator.SetTrigger("attack");
            if (!attackSoundSwitch)
            {
                GameMainScript.main.playSound(GameMainScript.main.sound_Game[9], false);
                attackSoundSwitch = true;
            }

			if (hitStage == 0) {
				if (hitStageTimer < 0) {
					hitStage = 1;
				} else {
					hitStageTimer -= Time.deltaTime;
				}
			} else if (hitStage == 1) {
				Destroy(gameObject);
			}
		} else {
			hitTimer -= Time.deltaTime;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!other.gameObject.CompareTag ("Player")) {
			return;
		}

		if (!isAttack) {
			isAttack = true;
			hitTimer = 0.5f;
			hitStageTimer = 0.5f;
            animator.SetTrigger("ready");
            
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		// done limits the thorns to one hit per monster.
		if (isAttack && hitTimer < 0 && !done && other.gameObject.CompareTag ("Player")) {
			playerScript._player.checkHit(thornsDamage);
            done = true;
		}
	}
}
