/*
 * Drives a scrolling day/night backdrop. Start spawns five layers of prefab copies under this
 * object. Update then advances a three-stage cycle (0, 1, 2, then 0 again), with each stage
 * lasting time_For_Change seconds. On each stage change ChangeTimer restarts, and for
 * ChangeTimerDefault seconds the layers, sky and sun blend from the old stage's colour entries
 * (currentStageStatus) to the new stage's. Every frame the sun or moon moves along its path, the
 * background cameras are aimed from the player's position, and each layer slides left at its own
 * rate, wrapping around at a fixed x.
 */
using UnityEngine;
using System.Collections.Generic;
public class bgStageScript : MonoBehaviour {
	public Camera mainCamera;
	public Camera bgCamera;
	public Camera bgCamera1;
	public Camera bgCamera2;
	public GameObject player;
	Vector3 pos;
	public GameObject sky;
	public GameObject sky_b;
	public GameObject[] element;
	/// <summary>
	/// Seconds since the last stage change; colours blend only while it is at most
	/// ChangeTimerDefault, and it is the numerator of every blend factor.
	/// </summary>
	public float ChangeTimer;
	/// <summary>
	/// Length in seconds of one colour blend from the old stage's colours to the new stage's.
	/// </summary>
	public float ChangeTimerDefault;
	/// <summary>
	/// Current stage, kept in 0..2 by the modulo in Update; it indexes time_For_Change and every
	/// colour array, so each of those needs at least three entries.
	/// </summary>
	public int stageStatus;
	/// <summary>
	/// Stage just left; its entries are the start colours of each blend.
	/// </summary>
	public int currentStageStatus;
	/// <summary>
	/// Seconds spent in the current stage, compared against time_For_Change[stageStatus].
	/// </summary>
	public float sinceTime;
	public float[] time_For_Change;

	/// <summary>
	/// Durations of the sun's three path segments, read cumulatively: segment k starts once
	/// sunTimer passes the sum of the earlier entries.
	/// </summary>
	public float[] sunStageTimer;
	public GameObject sun;
	/// <summary>
	/// Four waypoints of the sun's path; segment k runs from sunPos[k] to sunPos[k+1].
	/// </summary>
	public Vector3[] sunPos;
	public int sunStatus;
	public float sunTimer;
	public GameObject moon;
	/// <summary>
	/// Start and end of the moon's path, crossed over time_For_Change[2] seconds.
	/// </summary>
	public Vector3[] moonPos;
	public float moonTimer;
	public Color32[] tree1Color;
	public Color32[] tree2Color;
	public Color32[] tree3Color;
	public Color32[] mountain1_1Color;
	public Color32[] mountain1_2Color;
	public Color32[] mountain1_3Color;
	public Color32[] mountain2_1Color;
	public Color32[] mountain2_2Color;
	public Color32[] mountain2_3Color;
	public Color32[] cloudColor;
	public Color32[] cloudColor1;
	public Color32[] skyColor;
	public Color32[] skyColor_b;
	public Color32[] sunColor;

	/// <summary>
	/// Spawned layer objects, kept so the colour and scroll methods can walk them each frame.
	/// </summary>
	List<GameObject> treeList = new List<GameObject>();
	List<GameObject> mountain2List = new List<GameObject>();
	List<GameObject> mountain1List = new List<GameObject>();
	List<GameObject> cloud1List = new List<GameObject>();
	List<GameObject> cloud2List = new List<GameObject>();
	// Use this for initialization
	void Start () {
		// All five layers exist before the first Update, which colours and scrolls them.
		treeBuilder();
		mountain1Builder();
		mountain2Builder();
		cloud1Builder();
		cloud2Builder();
		// Starts the blend timer high so that, while ChangeTimerDefault is below 255, no colour
		// blend runs before the first stage change.
		ChangeTimer = 255;
	}
	/// <summary>
	/// Places the sun on the segment chosen by sunStatus, with t as time inside that segment over
	/// its length; sunStageTimer {10,20,10} and sunTimer 15 give segment 1 at t = (15-10)/20 =
	/// 0.25. Vector3.Lerp clamps t, so after the last segment the sun rests at sunPos[3].
	/// </summary>
	void sunAnimator()
	{
		if(sunStatus == 0)
		{
			sun.transform.position = Vector3.Lerp(sunPos[0],sunPos[1],sunTimer/sunStageTimer[0]);
		}
		else if(sunStatus == 1)
		{
			sun.transform.position = Vector3.Lerp(sunPos[1],sunPos[2],(sunTimer-sunStageTimer[0])/ sunStageTimer[1]);
		}
		else if(sunStatus == 2)
		{
			sun.transform.position = Vector3.Lerp(sunPos[2],sunPos[3],(sunTimer-sunStageTimer[0]-sunStageTimer[1])/sunStageTimer[2]);
		}
	}
	/// <summary>
	/// Moves the moon linearly through stage 2; moonTimer is zeroed on entering stages 1 and 2, so
	/// it starts from 0 when stage 2 begins, and the clamped Lerp holds moonPos[1] at the end.
	/// </summary>
	void moonAnimator()
	{
		moon.transform.position = Vector3.Lerp(moonPos[0],moonPos[1],moonTimer/time_For_Change[2]);
	}
	// Update is called once per frame
	void Update () {
		moonTimer += Time.deltaTime;
		sunTimer += Time.deltaTime;
		// Picks the sun segment from cumulative thresholds: with sunStageTimer {10,20,10},
		// sunTimer 5 gives 0, 25 gives 1, and anything above 30 gives 2.
		if(sunTimer <= sunStageTimer[0])
		{
			sunStatus = 0;
		}
		else if(sunTimer > sunStageTimer[0] && sunTimer <= sunStageTimer[0] + sunStageTimer[1])
		{
			sunStatus = 1;
		}
		else
		{
			sunStatus = 2;
		}
		// The sun is shown and moved in stages 0 and 1; in stage 2 it is hidden and the moon moves
		// instead.
		if(stageStatus == 0 || stageStatus == 1)
		{
			sunAnimator();
			sun.SetActive(true);
		}
		else
		{
			moonAnimator();
			sun.SetActive(false);
		}
		sinceTime += Time.deltaTime;
		ChangeTimer += Time.deltaTime;
		// Moves to the next stage when the current stage's time is up; the old stage is stored
		// first so the blend starting here begins from its colours.
		if(sinceTime > time_For_Change[stageStatus])
		{
			sinceTime = 0;
			currentStageStatus = stageStatus;
			stageStatus ++;
			// Wraps 3 back to 0, so the cycle runs 0, 1, 2, 0.
			stageStatus = stageStatus % 3;
			ChangeTimer = 0;
			// Entering stage 0 restarts the sun's path; entering stage 1 or 2 restarts the moon's
			// clock.
			if(stageStatus == 0)
			{
				sunTimer = 0;
			}
			else
			{
				moonTimer = 0;
			}
		}
		// Blend window: t = ChangeTimer / ChangeTimerDefault climbs from 0 to 1, for example 0.5
		// one second into a 2-second blend.
		if(ChangeTimer <= ChangeTimerDefault)
		{
			changeColorTree();
			changeColorMountain1();
			changeColorMountain2();
			changeColorCloud();
			sky.transform.GetComponent<SpriteRenderer>().color = Color32.Lerp(skyColor[currentStageStatus],skyColor[stageStatus],ChangeTimer/ChangeTimerDefault);
			sky_b.transform.GetComponent<SpriteRenderer>().color = Color32.Lerp(skyColor_b[currentStageStatus],skyColor_b[stageStatus],ChangeTimer/ChangeTimerDefault);
			sun.GetComponent<SpriteRenderer>().color = Color32.Lerp(sunColor[currentStageStatus],sunColor[stageStatus],ChangeTimer/ChangeTimerDefault);
			// The moon fades out over the blend into stage 0 and fades in over the blend into
			// stage 2; entering stage 1 leaves its colour as it was.
			if(stageStatus == 0)
			{
				moon.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white,new Color(1,1,1,0),ChangeTimer/ChangeTimerDefault);
			}
			else if(stageStatus == 2)
			{
				moon.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1,1,1,0),Color.white,ChangeTimer/ChangeTimerDefault);
			}
		}
		// Aim point for both tilting background cameras. It keeps bgCamera's x and takes the
		// player's z. When the player is above y 0, it is raised by a fifth of the player's height
		// above the camera (player y 10 lifts it by 2); otherwise it is pinned to y 0.
		if(player.transform.position.y > 0)
		{
			float a = player.transform.position.y;
			Vector3 tempPos = bgCamera.transform.position;
			tempPos.y += a * 0.2f;
			tempPos.z = player.transform.position.z;
			bgCamera.transform.LookAt(tempPos);
			bgCamera2.transform.LookAt(tempPos);
		}
		else
		{
			Vector3 tempPos = bgCamera.transform.position;
			tempPos.y = 0;
			tempPos.z = player.transform.position.z;
			bgCamera.transform.LookAt(tempPos);
			bgCamera2.transform.LookAt(tempPos);
		}
		// bgCamera1 is not rotated; it only copies the main camera's height.
		Vector3 posT = bgCamera1.transform.position;
		posT.y = mainCamera.transform.position.y;
		bgCamera1.transform.position = posT;
		// Scrolling runs after the cameras are aimed, so each layer copies this frame's bgCamera
		// rotation.
		treeLogic();
		mountain1Logic();
		mountain2Logic();
		cloud1Logic();
		cloud2Logic();
	}
	void follow()
	{
		pos = mainCamera.transform.position;
		pos.z = 0;
		transform.position = pos;
	}
	/// <summary>
	/// Spawns 12 trees about 5 units apart starting near x -14, with ±2 jitter each, at y -8.5 and
	/// each 0.1 further in z. They are scaled 1.12 to 2.1, and their three child sprites get fixed
	/// starting colours.
	/// </summary>
	void treeBuilder()
	{
		for(int i=0;i<12;i++)
		{
			GameObject tree = Instantiate(element[0],new Vector3(-14 + i*5 + Random.Range(-2f,2f),-8.5f,i*0.1f),Quaternion.identity) as GameObject;
			tree.transform.localScale = Vector3.one * 1.4f*Random.Range(0.8f,1.5f);

			treeList.Add(tree);

			tree.transform.parent = transform;
			tree.transform.FindChild("TreeTest").FindChild("1").GetComponent<SpriteRenderer>().color = new Color32(157,78,111,255);
			tree.transform.FindChild("TreeTest").FindChild("2").GetComponent<SpriteRenderer>().color = new Color32(138,191,67,255);
			tree.transform.FindChild("TreeTest").FindChild("3").GetComponent<SpriteRenderer>().color = new Color32(164,222,87,255);
		}
	}
	/// <summary>
	/// Blends the children 1, 2 and 3 under TreeTest on every tree between the old and new stage
	/// entries of tree1Color to tree3Color, so the tree prefab must hold those children.
	/// </summary>
	void changeColorTree()
	{
		for(int i=0;i<treeList.Count;i++)
		{
			treeList[i].transform.FindChild("TreeTest").FindChild("1").GetComponent<SpriteRenderer>().color = Color32.Lerp(tree1Color[currentStageStatus],tree1Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			treeList[i].transform.FindChild("TreeTest").FindChild("2").GetComponent<SpriteRenderer>().color = Color32.Lerp(tree2Color[currentStageStatus],tree2Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			treeList[i].transform.FindChild("TreeTest").FindChild("3").GetComponent<SpriteRenderer>().color = Color32.Lerp(tree3Color[currentStageStatus],tree3Color[stageStatus],ChangeTimer/ChangeTimerDefault);
		}
	}
	/// <summary>
	/// Trees scroll at the full rate of camDeltaX. Translate works in the tree's own axes, so after
	/// copying bgCamera's angles the motion follows the camera's tilted right axis.
	/// </summary>
	void treeLogic()
	{
		for(int i=0;i<treeList.Count;i++)
		{
			treeList[i].transform.eulerAngles = bgCamera.transform.eulerAngles;
			treeList[i].transform.Translate(Vector3.right * -GameManageScript.gameMain.camDeltaX);
			Vector3 temp = treeList[i].transform.position;
			// A tree passing x -14 is moved to x 16 with a fresh random size, recycling the same
			// 12 objects instead of spawning new ones.
			if(temp.x < -14)
			{
				temp.x = 16;
				treeList[i].transform.position = temp;
				// With no parent, localScale is the world scale; assigning the parent afterwards
				// keeps that world scale, so the size does not depend on this object's own scale.
				treeList[i].transform.parent = null;

				treeList[i].transform.localScale = Vector3.one * 1.4f*Random.Range(0.8f,1.5f);

				treeList[i].transform.parent = transform;
			}
		}
	}
	void mountain1Builder()
	{
		for(int i=0;i<5;i++)
		{
			// Five copies of element[2] at x 20, 12, 4, -4 and -12, each 0.6 lower in z than the
			// last.
			GameObject temp = Instantiate(element[2],new Vector3(20-i*8,-7.5f,6 - i*0.6f),Quaternion.identity) as GameObject;
			temp.transform.localScale = Vector3.one * 1.5f*Random.Range(0.8f,1.3f);

			mountain1List.Add(temp);

			temp.transform.parent = transform;
		}
	}
	void changeColorMountain1()
	{
		for(int i=0;i<mountain1List.Count;i++)
		{
			mountain1List[i].transform.FindChild("Mountain1_1").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain1_1Color[currentStageStatus],mountain1_1Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			mountain1List[i].transform.FindChild("Mountain1_2").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain1_2Color[currentStageStatus],mountain1_2Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			mountain1List[i].transform.FindChild("Mountain1_3").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain1_3Color[currentStageStatus],mountain1_3Color[stageStatus],ChangeTimer/ChangeTimerDefault);
		}
	}
	void mountain1Logic()
	{
		for(int i=0;i<mountain1List.Count;i++)
		{
			mountain1List[i].transform.eulerAngles = bgCamera.transform.eulerAngles;
			// This layer moves at a quarter of the tree rate.
			mountain1List[i].transform.Translate(Vector3.right * GameManageScript.gameMain.camDeltaX * -0.25f);
			Vector3 temp = mountain1List[i].transform.position;
			// Wraps from below -20 to 20, rescaled to 0.72 to 1.56, against 1.2 to 1.95 at spawn.
			if(temp.x < -20)
			{
				temp.x = 20;
				mountain1List[i].transform.position = temp;
				mountain1List[i].transform.parent = null;
				mountain1List[i].transform.localScale = Vector3.one * 1.2f * Random.Range(0.6f,1.3f);
				
				mountain1List[i].transform.parent = transform;
			}
		}
	}
	void mountain2Builder()
	{
		for(int i=0;i<5;i++)
		{
			// Five copies of element[1] at x 18 down to -14 in steps of 8, starting at z 12 and
			// dropping 0.7 each.
			GameObject temp = Instantiate(element[1],new Vector3(18-i*8,-7.5f,12 - i*0.7f),Quaternion.identity) as GameObject;
			temp.transform.localScale = Vector3.one * 1.5f*Random.Range(0.6f,1.3f);
			
			mountain2List.Add(temp);
			
			temp.transform.parent = transform;
		}
	}
	void changeColorMountain2()
	{
		for(int i=0;i<mountain2List.Count;i++)
		{
			mountain2List[i].transform.FindChild("Mountain2_1").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain2_1Color[currentStageStatus],mountain2_1Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			mountain2List[i].transform.FindChild("Mountain2_2").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain2_2Color[currentStageStatus],mountain2_2Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			mountain2List[i].transform.FindChild("Mountain2_3").GetComponent<SpriteRenderer>().color = Color32.Lerp(mountain2_3Color[currentStageStatus],mountain2_3Color[stageStatus],ChangeTimer/ChangeTimerDefault);
			// Child Mountain2_4 follows the moon's timing: it fades out on entering stage 0 and
			// fades in on entering stage 2.
			if(stageStatus == 0)
			{
				mountain2List[i].transform.FindChild("Mountain2_4").GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white,new Color(1,1,1,0),ChangeTimer/ChangeTimerDefault);
			}
			else if(stageStatus == 2)
			{
				mountain2List[i].transform.FindChild("Mountain2_4").GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1,1,1,0),Color.white,ChangeTimer/ChangeTimerDefault);
			}
		}
	}
	void mountain2Logic()
	{
		for(int i=0;i<mountain2List.Count;i++)
		{
			mountain2List[i].transform.eulerAngles = bgCamera.transform.eulerAngles;
			// This layer moves at half the tree rate, wraps from below -18 to 18, and is rescaled
			// to 1.2 to 2.04.
			mountain2List[i].transform.Translate(Vector3.right * GameManageScript.gameMain.camDeltaX * -0.5f);
			Vector3 temp = mountain2List[i].transform.position;
			if(temp.x < -18)
			{
				temp.x = 18;
				mountain2List[i].transform.position = temp;
				mountain2List[i].transform.parent = null;
				mountain2List[i].transform.localScale = Vector3.one * 1.2f * Random.Range(1f,1.7f);
				
				mountain2List[i].transform.parent = transform;
			}
		}
	}
	void cloud1Builder()
	{
		for(int i=0;i<4;i++)
		{
			// Four copies of element[3] at random x -8..8, y -4..12 and z -1, scaled 0.6 to 2.
			GameObject temp = Instantiate(element[3],new Vector3(Random.Range(-8f,8f),Random.Range(-4f,12f),-1),Quaternion.identity) as GameObject;
			temp.transform.localScale = Vector3.one * Random.Range(0.6f,2f);

			cloud1List.Add(temp);
			
			temp.transform.parent = transform;
		}
	}
	/// <summary>
	/// Each cloud1 object takes its own colour and its cloud2 child's colour from the stage tables.
	/// The objects from cloud2Builder are only faded, out on entering stage 0 and in on entering
	/// stage 2.
	/// </summary>
	void changeColorCloud()
	{
		for(int i=0;i<cloud1List.Count;i++)
		{
			cloud1List[i].transform.GetComponent<SpriteRenderer>().color = Color32.Lerp(cloudColor[currentStageStatus],cloudColor[stageStatus],ChangeTimer/ChangeTimerDefault);
			cloud1List[i].transform.FindChild("cloud2").GetComponent<SpriteRenderer>().color = Color32.Lerp(cloudColor1[currentStageStatus],cloudColor1[stageStatus],ChangeTimer/ChangeTimerDefault);
		}
		for(int i=0;i<cloud2List.Count;i++)
		{
			
			if(stageStatus == 0)
			{
				cloud2List[i].transform.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white,new Color(1,1,1,0),ChangeTimer/ChangeTimerDefault);
			}
			else if(stageStatus == 2)
			{
				cloud2List[i].transform.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1,1,1,0),Color.white,ChangeTimer/ChangeTimerDefault);
			}
		}
	}
	void cloud1Logic()
	{
		for(int i=0;i<cloud1List.Count;i++)
		{
			cloud1List[i].transform.eulerAngles = bgCamera.transform.eulerAngles;
			// This layer moves at a tenth of the tree rate; on wrapping from -18 to 18 it also
			// gets a new random height.
			cloud1List[i].transform.Translate(Vector3.right * GameManageScript.gameMain.camDeltaX * -0.1f);
			Vector3 temp = cloud1List[i].transform.position;
			if(temp.x < -18)
			{
				temp.x = 18;
				temp.y = Random.Range(-4f,12f);
				cloud1List[i].transform.position = temp;
				cloud1List[i].transform.parent = null;
				cloud1List[i].transform.localScale = Vector3.one * Random.Range(0.6f,2f);
				cloud1List[i].transform.parent = transform;
			}
		}
	}
	void cloud2Builder()
	{
		for(int i=0;i<20;i++)
		{
			// Twenty copies of element[4] spread over x -12..12 and y -4..12.
			GameObject temp = Instantiate(element[4],new Vector3(Random.Range(-12f,12f),Random.Range(-4f,12f),-1),Quaternion.identity) as GameObject;
			temp.transform.localScale = Vector3.one * Random.Range(0.8f,1.7f);
			
			cloud2List.Add(temp);
			temp.transform.parent = transform;
		}
	}
	void cloud2Logic()
	{
		for(int i=0;i<cloud2List.Count;i++)
		{
			cloud2List[i].transform.eulerAngles = bgCamera.transform.eulerAngles;
			// The slowest layer, at a hundredth of the tree rate; it wraps from below -16 to 15
			// and reappears at y 0..12.
			cloud2List[i].transform.Translate(Vector3.right * GameManageScript.gameMain.camDeltaX * -0.01f);
			Vector3 temp = cloud2List[i].transform.position;
			if(temp.x < -16)
			{
				temp.x = 15;
				temp.y = Random.Range(0f,12f);
				cloud2List[i].transform.position = temp;
				cloud2List[i].transform.parent = null;
				cloud2List[i].transform.localScale = Vector3.one * Random.Range(0.8f,1.7f);
				cloud2List[i].transform.parent = transform;
			}
		}
	}
}
