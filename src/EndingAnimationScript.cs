/*
 * Spawns 100 gold clones at random spots above the view, each with a random yaw and spin. Keeps
 * them in goldList so clearList can remove them later.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingAnimationScript : MonoBehaviour {

	public GameObject gold;
	public List<GameObject> goldList=new List<GameObject>();

	// Use this for initialization
	void Start () {
		StartAnimation ();
	}
	
	public void StartAnimation () {
		int count=100;
		for(int i=0;i<count;i++){
			GameObject temp=Instantiate(gold) as GameObject;
			Vector3 randomPos=new Vector3(Random.Range (-11f,11f), Random.Range (8f,20f), -3f);
			temp.transform.position=randomPos;
			temp.transform.eulerAngles=new Vector3(0, Random.Range (-30f,30f), 0);
			temp.rigidbody.angularVelocity=new Vector3(0,0, Random.Range (-30f,30f));
			goldList.Add(temp);
		}
	}

	public void clearList(){
		for(var i=0;i<goldList.Count;i++){
			// Clones already destroyed elsewhere compare equal to null and are skipped.
			if(goldList[i]!=null){
				Destroy(goldList[i]);
			}
			
		}
		goldList.Clear();
		
	}
}
