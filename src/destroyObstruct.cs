/*
 * Removes this object once it falls far enough behind the main camera on x: interval + 100 units
 * when isFrist is set, otherwise twice interval. Interval 20 gives 120 and 40 units respectively.
 */
using UnityEngine;

public class destroyObstruct : MonoBehaviour {
	public bool isFrist;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isFrist)
		{
			if(transform.position.x < GameManageScript.gameMain.mainCamera.transform.position.x - (GameManageScript.gameMain.interval + 100))
				Destroy(gameObject);
		}
		else
		{
			if (transform.position.x < GameManageScript.gameMain.mainCamera.transform.position.x - GameManageScript.gameMain.interval * 2f)
			{
				Destroy(gameObject);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
	}
}
