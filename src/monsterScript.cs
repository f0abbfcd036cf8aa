/*
 * Base for monsters: Start calls initMonster and Update calls monsterLogic, both empty here for
 * subclasses to override. A player entering the trigger takes damage through checkHit.
 */
using UnityEngine;

public class monsterScript : MonoBehaviour {

	public enum monsterType
	{
		Default, Shooter, Thorns
	}

	public int damage;
	public monsterType type;

    // Use this for initialization
    void Start()
    {
		initMonster ();
    }

    // Update is called once per frame
    void Update()
    {
		monsterLogic ();
    }

	protected virtual void initMonster() {

	}

	protected virtual void monsterLogic() {

	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.gameObject.CompareTag("Player"))
        {
            return;
        }
        playerScript._player.checkHit(damage);

    }
}
