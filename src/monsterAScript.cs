/*
 * Fires the parent animator's attack trigger once, on the first frame the monster's screen
 * position lies inside the left 90% of the screen width and within its full height. The trigger is
 * skipped if the animator is already in the monsterA state.
 */
using UnityEngine;

public class monsterAScript : monsterScript {

    Animator animator;
    private Vector3 pos;
	bool isDone;

	protected override void initMonster ()
	{
        animator = transform.parent.GetComponent<Animator>();
		isDone = false;
	}

	protected override void monsterLogic ()
	{
        pos = Camera.main.WorldToScreenPoint(transform.position);

        if (pos.x < Screen.width * 0.9f && pos.x > 0 &&
            pos.y > 0 && pos.y < Screen.height && !isDone)
        {
			isDone = true;
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("monsterA"))
            {
                animator.SetTrigger("attack");
            }
        }
	}

}
