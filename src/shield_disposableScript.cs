/*
 * Every frame, glides this object toward a point 0.8 units left of and 0.7 above the player found
 * at Start.
 */
using UnityEngine;

public class shield_disposableScript : MonoBehaviour 
{
	private Vector3 target;
	private Vector3 speed;
	private GameObject player;
	void Start () 
	{
		speed=new Vector3(); //clear the speed. Not even the slightest minuscule bit of speed
		player=GameObject.Find("player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		follow();
	}
	
	void follow()
	        {
	        if(player==null){return;}
	        target=new Vector3(player.transform.position.x-0.8f,player.transform.position.y+0.7f,
	                        player.transform.position.z);
	        // speed persists by ref so SmoothDamp keeps its velocity across frames; 0.1 is the
	        // smooth time.
	        transform.position=Vector3.SmoothDamp(transform.position,target,ref speed,0.1f);
	        
	        }
}
