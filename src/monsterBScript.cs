/*
 * A shooter that fires a ray at a point 4.5 units left of its spawn point, in a repeating cycle.
 * Stage 0 extends the line end to the target, stage 1 holds it for 0.4 s, stage 2 pulls the line
 * start to the target, and stage 3 rests for 0.5 s. A random 0.5–0.8 s wait with the ready effect
 * then precedes the next shot. Every frame, whatever the stage, a linecast from beginPos to endPos
 * on the Player layer calls checkHit with rayDamage.
 */
using UnityEngine;

public class monsterBScript : monsterScript {

	LineRenderer shoot;
	float shootTimer;
	Vector3 targetPos, endPos, beginPos;
	int shootStage;
	float shootStageTimer;
	public int rayDamage;
    Animator animator;
    bool shootSoundSwitch;
    public GameObject effReady, effBall;

	protected override void monsterLogic () {
		if (shootTimer < 0) {
			if (shootStage == 0) {
                Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
                if (!shootSoundSwitch && pos.x > 0 && pos.x < Screen.width * 1.2f)
                {
                    GameMainScript.main.playSound(GameMainScript.main.sound_Game[4], false);
                    shootSoundSwitch = true;
                }
                
                effReady.SetActive(false);
                animator.SetTrigger("shoot");
                // Each frame halves the gap to the target. From the muzzle (0.75 left, 0.35 up)
                // the gap is about 3.77, which falls below 0.05 after 7 frames.
                endPos = Vector3.Lerp(targetPos, endPos, 0.5f);
                shoot.SetPosition(1, endPos);
                if (Vector3.Distance(targetPos, endPos) < 0.05f)
                {
                    shootStage = 1;
                    shootStageTimer = 0.4f;
                }
			} else if (shootStage == 1) {
                if (shootStageTimer > 0)
                {
					shootStageTimer -= Time.deltaTime;

				} else {
					shootStage = 2;
				}
			} else if (shootStage == 2) {
                animator.SetTrigger("idle");
                beginPos = Vector3.Lerp(targetPos, beginPos, 0.5f);
                shoot.SetPosition(0, beginPos);
                if (Vector3.Distance(targetPos, beginPos) < 0.05f)
                {
                    shootStage = 3;
                    shootStageTimer = 0.5f;
                    shootSoundSwitch = false;
                    beginPos = transform.position - Vector3.right * 0.75f + Vector3.up * 0.35f;
                    endPos = transform.position - Vector3.right * 0.75f + Vector3.up * 0.35f;
                    shoot.SetPosition(0, beginPos);
                    shoot.SetPosition(1, endPos);
                    shoot.enabled = false;
                }
			} else if (shootStage == 3) {
                if (shootStageTimer > 0)
                {
					shootStageTimer -= Time.deltaTime;
				} else {
					shootStage = 0;
					effReady.SetActive(true);
					effReady.transform.position = new Vector3(endPos.x, endPos.y, -0.5f);
					// Random.Range with a float bound gives a wait between 0.5 and 0.8 s.
					shootTimer = 0.5f + Random.Range(0, 0.3f);
				}
			}
		} else {
			shootTimer -= Time.deltaTime;
		}

		if (Physics2D.Linecast (beginPos, endPos, 1 << LayerMask.NameToLayer ("Player"))) {
			playerScript._player.checkHit(rayDamage);
		}
	}
	
	protected override void initMonster ()
	{
		shoot = this.GetComponent<LineRenderer> ();
        shoot.SetPosition(0, transform.position - Vector3.right * 0.75f + Vector3.up * 0.35f);
        shootTimer = 1;
        effReady.SetActive(false);
        targetPos = new Vector3(transform.position.x - 4.5f, transform.position.y, transform.position.z);
        // Starting in stage 3 with shootStageTimer at 0 makes the first cycle skip the rest. Once
        // shootTimer's 1 s runs out, the ready effect and the random wait begin at once.
        shootStage = 3;
        shoot.enabled = false;
        beginPos = transform.position - Vector3.right * 0.75f + Vector3.up * 0.35f;
        endPos = transform.position - Vector3.right * 0.75f + Vector3.up * 0.35f;
        animator = this.GetComponent<Animator>();
	}

}
