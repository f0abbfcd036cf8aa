/*
 * Runs one play session of a side-scrolling level. It moves the main camera right at a speed that
 * grows over time, keeps a back wall a fixed distance behind the camera, spawns obstacles ahead on
 * a schedule and meteorolite objects on timers, and destroys "cube" objects that drop behind the
 * wall. Start measures the wall-to-camera distance and the player lead before the first frame;
 * Update, FixedUpdate and LateUpdate then share the camera position, lastPos and the timers. Gold
 * held in addGold is flushed to prefs every second and folded into the saved totals when the run
 * ends. Ending the run fades to black and sends the next scene index to the loading scene.
 */
using UnityEngine;

public class GameManageScript : MonoBehaviour
{
    // game main
	public static GameManageScript gameMain; 
    
    public Camera mainCamera;
	public Camera UICamera;
	/// <summary>
	/// Obstacle prefabs; in the first 60 seconds only indices 0 to 21 are drawn, and after that
	/// only index 10 and up.
	/// </summary>
	public GameObject[] Obstruct;
    public GameObject ObstructFrist; 
    /// <summary>
    /// Index of the previous obstacle prefab, kept so that the same prefab is never spawned twice
    /// in a row.
    /// </summary>
    private int lastObstruct;

	public GameObject player;

	private playerScript pScript;

	public GameObject backWall;
    public GameObject meteorolite;
	public GameObject goldBar;
	public GameObject goldInstance;
	public GameObject[] Props;
	public GameObject smoke;

    private float meteoroliteTimer;
    private float meteoroliteTimer1;


    public float camSpeed;
	public float camMaxSpeed;

	private float timeUpTimer;
    public float interval;
    private int obstructIndex;

	/// <summary>
	/// Position of the most recent spawned obstacle; each new obstacle goes one interval to the
	/// right of it.
	/// </summary>
	private Vector3 lastPos;
    private float gameTimer;

    /// <summary>
    /// Distance the back wall is kept behind the camera's x, measured once in initGame.
    /// </summary>
    private float wall2CamDistance;
	/// <summary>
	/// Minimum distance the camera stays ahead of the player, derived from wall2CamDistance.
	/// </summary>
	private float player2Cam;

    private CameraFade cameraFade;

	
    //sound
    public AudioSource getGoldSound;

	public AudioClip goldSound;

    
	void Start ()
    {
        
		// Set first, so later steps and other scripts can already use the static handle.
		gameMain = this;

		
		pScript = player.GetComponent<playerScript> ();

		initGame ();
        initObstruct();

		// Picks a random track from the vo list and plays it looping.
		GameMainScript.main.playMusic (GameMainScript.main.vo [Random.Range(0,GameMainScript.main.vo.Length)],true);

        cameraFade = GetComponent<CameraFade>();

        // Starts fully opaque black and fades to clear over 0.7 seconds.
        cameraFade.SetScreenOverlayColor(new Color(0, 0, 0, 1));
        cameraFade.StartFade(new Color(0, 0, 0, 0), 0.7f);

        getGoldSound = gameObject.AddComponent<AudioSource>();
        getGoldSound.clip = goldSound;
        getGoldSound.volume = 1;


		camMoveInPropsTmer = 0.0f;

		// Both readings match here, so the first camDeltaX is zero.
		camLastPosX = mainCamera.transform.position.x;
		camDeltaX = mainCamera.transform.position.x - camLastPosX;

		saveTimer = 1.0f;
		addGold = 0;



		// Zero is therefore never drawn as the second obstacle, because obstructBuilder rejects a
		// repeat of the previous index.
		lastObstruct = 0;
	}
    /// <summary>
    /// Steps the wall left of the camera by 0.1 at a time until its screen x is no longer positive,
    /// which leaves it just past the left edge of the view, then derives the player lead from that
    /// distance.
    /// </summary>
    void initGame()
    {

        while (mainCamera.WorldToScreenPoint(backWall.transform.position).x > 0)
        {
        backWallFollow ();

        wall2CamDistance += 0.1f;
        }

		// Example: if the loop stops at 12.3, the camera keeps the player at least 6.8 units
		// behind it.
		player2Cam = wall2CamDistance - 5.5f;

		UIScript._uiScript.showPropsButton_start ();

    }
    void initObstruct()
    {
		// The first obstacle keeps its prefab's own position; generated obstacles continue from
		// lastPos.
		GameObject obs = Instantiate(ObstructFrist) as GameObject;

		// A zero "Tutorial" pref means first run: the flag is set and a finger hint is shown for 5
		// seconds.
		if(PlayerPrefs.GetInt("Tutorial") == 0)
		{
			PlayerPrefs.SetInt("Tutorial",1);
			GameObject finger =  Instantiate(GameMainScript.main.finger,new Vector3(12,7,-2),Quaternion.identity) as GameObject;
			Destroy(finger,5.0f);
		}

        // With interval 20, the next obstacle is placed at x 85.
        lastPos = new Vector3(65, 0, 0);



    }


	float camLastPosX;


	/// <summary>
	/// Runs after the Update camera moves, so camDeltaX holds the camera's x movement over the
	/// whole frame.
	/// </summary>
	void LateUpdate()
	{

		camDeltaX = mainCamera.transform.position.x - camLastPosX;
		camLastPosX = mainCamera.transform.position.x;

	}


	float saveTimer;
	/// <summary>
	/// Camera follow, the one-second save and the back key run in every state; spawning, wall
	/// follow, cleanup and speed-up run only while Playing.
	/// </summary>
	void Update()
	{
        moveCam1();
		saveData ();

		back();
		gameTimer = Time.timeSinceLevelLoad;
	

		switch (GameMainScript.main.gameStatus) {
		case GameStatus.Playing:
            meteoroliteBuilder();
            obstructBuilder();
			backWallFollow ();
		
			checkCubeOut ();
				timeUp();


                break;

		case GameStatus.End:
			
				break;
		}


	}


	void FixedUpdate()
	{
	
		switch (GameMainScript.main.gameStatus) {
		case GameStatus.Playing:
	

			// Moves the camera right by camSpeed hundredths of a unit each fixed step; camSpeed 5
			// gives 0.05 units per step.
			mainCamera.transform.Translate(Vector3.right * camSpeed * 0.01f);
			break;
		case GameStatus.End:
			
			break;
		}
	}

	/// <summary>
	/// Raises camSpeed by 0.5 every 30 seconds of play, capped at camMaxSpeed; the timer counts
	/// only frames in the Playing state.
	/// </summary>
	void timeUp()
	{
		timeUpTimer+=Time.deltaTime;
		if (timeUpTimer > 30.0f) {
			timeUpTimer = 0.0f;

			camSpeed+=0.5f;
			if(camSpeed >= camMaxSpeed)
			{
				camSpeed = camMaxSpeed;
			}

		}

	}


	/// <summary>
	/// Destroys "cube" objects more than one unit behind the back wall, that is, to the left of
	/// camera x minus wall2CamDistance minus 1.
	/// </summary>
	void checkCubeOut()
	{
		GameObject[] cubes = GameObject.FindGameObjectsWithTag ("cube");



		foreach(GameObject c in cubes)
		{
			if(c.transform.position.x <  mainCamera.transform.position.x-(wall2CamDistance+1.0f))
			{
				Destroy(c);
			}
		}
	}
    /// <summary>
    /// Spawns one meteorolite at the top of the screen in pixel coordinates and resets the caller's
    /// timer by reference to a random delay between minTime and maxTime.
    /// </summary>
    void createMeteorolite(int direction, ref float timer, float minTime, float maxTime)
    {
        // Integer Random.Range excludes its maximum, so at a width of 1280 x falls in 640..1279.
        Vector3 startPos = new Vector3(Random.Range(Screen.width / 2,Screen.width), Screen.height);
        GameObject l1 = Instantiate(meteorolite) as GameObject;
        meteoroliteScript s1 = l1.GetComponent<meteoroliteScript>();


        if (direction == 1)
        {
            s1.direction = 1;
            // Direction 1 moves the start into the left half, here 0..639.
            startPos.x -= (Screen.width / 2);
        }
        else
        {
            s1.direction = 0;

        }
        s1.status = 0;
        s1.Pos = startPos;

        timer = Random.Range(minTime, maxTime);

		GameMainScript.main.playSound (GameMainScript.main.sound_Game [10], false);
    }

    /// <summary>
    /// Picks the spawn pattern by seconds since level load: none before 60, then phases of one or
    /// two independent timers, with direction 1 up to 180, direction 0 up to 300 and random
    /// direction after that. The timers start at zero, so a stream fires on the first frame of the
    /// first phase that uses it.
    /// </summary>
    void meteoroliteBuilder()
    {
        if (Time.timeSinceLevelLoad < 60)
        {
        }
        else if (Time.timeSinceLevelLoad >= 0 && Time.timeSinceLevelLoad < 120)
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
 
                createMeteorolite(1, ref meteoroliteTimer, 6.0f, 10.0f);
            }

        }
        else if (Time.timeSinceLevelLoad >= 120 && Time.timeSinceLevelLoad < 180)
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
 
                createMeteorolite(1, ref meteoroliteTimer, 4.0f, 10.0f);
            }
            meteoroliteTimer1 -= Time.deltaTime;
            if (meteoroliteTimer1 < 0)
            {
          
                createMeteorolite(1, ref meteoroliteTimer1, 4.0f, 10.0f);
            }
        }
        else if (Time.timeSinceLevelLoad >= 180 && Time.timeSinceLevelLoad < 240)
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
 
                createMeteorolite(0, ref meteoroliteTimer, 5.0f, 9.0f);
            }

        }
        else if (Time.timeSinceLevelLoad >= 240 && Time.timeSinceLevelLoad < 300)
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
 
                createMeteorolite(0, ref meteoroliteTimer, 3.0f, 10.0f);
            }
            meteoroliteTimer1 -= Time.deltaTime;
            if (meteoroliteTimer1 < 0)
            {
        
                createMeteorolite(0, ref meteoroliteTimer1, 3.0f, 10.0f);
            }
        }
        else if (Time.timeSinceLevelLoad >= 300 && Time.timeSinceLevelLoad < 360)
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
            // Random.Range(0,2) returns 0 or 1.
            createMeteorolite(Random.Range(0,2),ref meteoroliteTimer, 3.0f, 6.0f);
     
            }
            
        }
        else
        {
            meteoroliteTimer -= Time.deltaTime;
            if (meteoroliteTimer < 0)
            {
            createMeteorolite(Random.Range(0, 2),ref meteoroliteTimer, 3.0f, 9.0f);
       
            }
            meteoroliteTimer1 -= Time.deltaTime;
            if (meteoroliteTimer1 < 0)
            {
        
                createMeteorolite(Random.Range(0, 2), ref meteoroliteTimer1, 3.0f, 9.0f);
            }


        }


    }

    /// <summary>
    /// Spawns the next obstacle once the camera comes within one interval of lastPos. Example:
    /// interval 20, lastPos 65, camera x 45 gives 20 &lt;= 20, so an obstacle is placed at 85.
    /// </summary>
    void obstructBuilder()
    { 
        if (lastPos.x - mainCamera.transform.position.x <= interval)
        {

            int t;
            // Redraws until the index differs from the previous one.
            do
            {
                if (Time.timeSinceLevelLoad < 60)
                {
                    t = Random.Range(0, 22);
                }
                else
                {
                    t = Random.Range(10, Obstruct.Length);
                }
            }
            while (lastObstruct == t);
            lastObstruct = t;

            GameObject ob = Instantiate(Obstruct[t]) as GameObject;
            lastPos.x += interval;
            ob.transform.position = lastPos;
		

			// Each "gold" child has a 1% chance of being replaced by a random prop parented to the
			// obstacle; the break limits this to one prop per obstacle.
			Transform[] Prefabs = ob.transform.GetComponentsInChildren<Transform>();
			foreach(Transform t1 in Prefabs)
			{
				if(t1.CompareTag("gold"))
				{
					if(Random.value < 0.01f )
					{
						GameObject p = Instantiate(Props[Random.Range(0,Props.Length)],t1.position , Quaternion.identity) as GameObject;
						p.transform.parent = ob.transform;

						Destroy(t1.gameObject);
						break;
					}
				}
			}
        }
    }

	/// <summary>
	/// Drives the camera through its rigidbody velocity. Vertical speed is ±10 once the player is
	/// more than 0.2 above or below the camera. Horizontal speed is camSpeed plus the shortfall
	/// from player2Cam.
	/// </summary>
	void moveCam2()
	{
		mainCamera.rigidbody2D.velocity = Vector2.zero;
	
		float playerV = 0.0f;
		//player 是否在相机内:上区（-0.2）、中、下区（0.2）
		if (player.transform.position.y - mainCamera.transform.position.y > 0.2f) {
			playerV = 10.0f;
		} else if (player.transform.position.y - mainCamera.transform.position.y < -0.2f) {
			playerV = -10.0f;
		}
		
		else {
			playerV = 0.0f;
		}
		
		mainCamera.rigidbody2D.velocity = new Vector2 (0.0f, playerV);
		
		if(pScript.status == playerScript.playerStatus.Spurt ||
		   pScript.status == playerScript.playerStatus.DeadSpurt)//喷
		{
			
			
			// During Spurt or DeadSpurt the horizontal speed ramps from 0 to the player's x
			// velocity; the lerp factor grows by 2 per second, so the ramp reaches full speed
			// after 0.5 seconds.
			mainCamera.rigidbody2D.velocity = new Vector2( Mathf.Lerp(0,player.rigidbody2D.velocity.x,camMoveInPropsTmer), mainCamera.rigidbody2D.velocity.y);
			camMoveInPropsTmer+=Time.deltaTime*2;
			return;
		}
		
		
		
		if ((mainCamera.transform.position.x - player.transform.position.x) < player2Cam) {


		
		
					
			// Example: player2Cam 6.8 with the camera only 5 ahead adds 1.8 to camSpeed.
			mainCamera.rigidbody2D.velocity = new Vector2( camSpeed+(player2Cam-(mainCamera.transform.position.x - player.transform.position.x)), mainCamera.rigidbody2D.velocity.y);
			
		}
		else {
		
			mainCamera.rigidbody2D.velocity = new Vector2( camSpeed, mainCamera.rigidbody2D.velocity.y);
		}
	}

	/// <summary>
	/// Smooth-damps the camera toward the player plus the required lead, then stores a speed in
	/// camVelocity using the same spurt ramp and shortfall rule as moveCam2.
	/// </summary>
	void moveCam()
	{

		Vector3 pos = player.transform.position;
		pos.z = mainCamera.transform.position.z;
		if ((mainCamera.transform.position.x - player.transform.position.x) < player2Cam) {
			pos.x += player2Cam;
		}


		else {
			pos.x += (mainCamera.transform.position.x - player.transform.position.x);
		}
		mainCamera.transform.position = Vector3.SmoothDamp (mainCamera.transform.position, pos,ref camFollowVelocity,0.1f);
		
		
		
		if(pScript.status == playerScript.playerStatus.Spurt ||
		   pScript.status == playerScript.playerStatus.DeadSpurt)//喷
		{
			
			
			camVelocity =  Mathf.Lerp(0,player.rigidbody2D.velocity.x,camMoveInPropsTmer);
			camMoveInPropsTmer+=Time.deltaTime*2;
			return;
		}
		
		
		
		if ((mainCamera.transform.position.x - player.transform.position.x) < player2Cam) {

			camVelocity =  camSpeed+(player2Cam-(mainCamera.transform.position.x - player.transform.position.x));
			
		} else{
			
			
			camVelocity = camSpeed;
		}
	}

	Vector3 camFollowVelocity = new Vector3(0,0,0);
	Vector2 camSmoothVelocity = new Vector2(0,0);

	public float camVelocity;
	public float camMoveInPropsTmer;
	public float camDeltaX;
    /// <summary>
    /// Called each Update. It zeroes the camera's rigidbody velocity and smooth-damps the position.
    /// The y target is the player's y clamped to 0..14. The x target is player.x + player2Cam when
    /// the lead is too short; otherwise it is the camera's own x, so this never pulls the camera
    /// back.
    /// </summary>
    void moveCam1()
    {
        mainCamera.rigidbody2D.velocity = Vector2.zero;
        float cy = 0;
        if (player.transform.position.y <= 0)
        {
            cy = 0;
        }
        else if (player.transform.position.y > 0 && player.transform.position.y < 14)
        {
            cy = player.transform.position.y;
        }
        else
        {
            cy = 14;
        }
        float y = Mathf.SmoothDamp( mainCamera.transform.position.y, cy, ref camSmoothVelocity.y, 0.1f);
        float cx = 0;
        if (mainCamera.transform.position.x - player.transform.position.x < player2Cam)
        {
            cx = player2Cam + player.transform.position.x;

        }
        else
        {

            
                       cx = player.transform.position.x + (mainCamera.transform.position.x - player.transform.position.x);

        }

        float x = Mathf.SmoothDamp(mainCamera.transform.position.x, cx, ref camSmoothVelocity.x, 0.6f);


        mainCamera.transform.position = new Vector3(x, y, mainCamera.transform.position.z);
    
        
    }

	void backWallFollow()
	{

        // Only x changes; the wall keeps its own y and z.
        backWall.transform.position = new Vector3(mainCamera.transform.position.x - wall2CamDistance, backWall.transform.position.y, backWall.transform.position.z);
    }


    /// <summary>
    /// Ends the run. Unflushed addGold is added to "currentGold", and that sum is added to the
    /// "gold" total. Example: currentGold 30, addGold 5, gold 100 saves 135. The record is the
    /// floored camera x; a new best also sets "isBest" and is sent to the ranking client once the
    /// client reports ready.
    /// </summary>
    public void gameStatus2Dead()
    {

		int gold = GameMainScript.main.LoadPref ("currentGold") + addGold;
		
		int goldSum = GameMainScript.main.LoadPref ("gold") + gold;
		
        int greatestRecords = GameMainScript.main.LoadPref("greatestRecords");
        int currentRecords = 0;
        GameMainScript.main.gameStatus = GameStatus.End;
        mainCamera.rigidbody2D.velocity = new Vector2(0, 0);
            currentRecords = Mathf.FloorToInt(mainCamera.transform.position.x);
            GameMainScript.main.SavePref("currentRecords", currentRecords);
		GameMainScript.main.SavePref ("gold", goldSum);



        if (currentRecords > greatestRecords)
        {
            GameMainScript.main.SavePref("greatestRecords",currentRecords);
            GameMainScript.main.SavePref("isBest", 1);

			if(GameMainScript.main.rankingClientScript.UserResponseReady)
			{
				GameMainScript.main.rankingClientScript.SaveScore(currentRecords);
			}

        }

        
		// Restored before loadNextScene, because Invoke counts scaled time and would not fire at
		// time scale 0.
		Time.timeScale =1;
		gameMain.loadNextScene();

	}

    /// <summary>
    /// Turns each "monster" object whose screen x lies between -0.3 and 1.5 screen widths into
    /// gold. For width 1000 that range is -300..1500 pixels. Each one also gets a one-second smoke
    /// effect, and the gold takes the monster's parent.
    /// </summary>
    public void clearMonster()
    {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
		int l = monsters.Length;
		Vector3 pos=Vector3.zero;
		for (int i=0;i<l;i++) {
			pos =mainCamera.WorldToScreenPoint(monsters[i].transform.position);
			if(pos.x> Screen.width* -0.3f && pos.x < Screen.width*1.5f)
			{
				GameMainScript.main.playSound(GameMainScript.main.sound_Game[6],false);
				GameObject g =Instantiate(goldInstance,monsters[i].transform.position,Quaternion.identity) as GameObject;
				g.transform.parent = monsters[i].transform.parent;

				GameObject s = Instantiate(smoke,monsters[i].transform.position,Quaternion.identity) as GameObject;
				Destroy(s,1.0f);
				
				Destroy(monsters[i]);
			}
		}
    }

    /// <summary>
    /// On Android the Escape key toggles the pause. Resuming goes back to Playing, or to stop while
    /// the props countdown flag is set.
    /// </summary>
    void back()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
               


                switch (GameMainScript.main.gameStatus)
                {
                  
                    case GameStatus.Playing:
						GameMainScript.main.playSound(GameMainScript.main.sound[0]);
						GameMainScript.main.gameStatus = GameStatus.Pause;
                        UIScript._uiScript.setActivePauseMenu(true);


                        Time.timeScale = 0;

                        break;
                    case GameStatus.Pause:
						GameMainScript.main.playSound(GameMainScript.main.sound[1]);
						if (!UIScript._uiScript.propsCountDownTimerFlg)
						{
							GameMainScript.main.gameStatus = GameStatus.Playing;
						}
						else
						{
							GameMainScript.main.gameStatus = GameStatus.stop;
						}
						
                        UIScript._uiScript.setActivePauseMenu(false);
                        Time.timeScale = 1;

                        break;
               


                }
            }
        }
    }

	/// <summary>
	/// Guards against a second fade and scene change when loadNextScene is called again.
	/// </summary>
	private bool done = false;
	public void loadNextScene()
	{

		if (!done) {
			done = true;
			cameraFade.SetScreenOverlayColor (new Color (0, 0, 0, 0));
			// Fades to black over 0.5 seconds; the scene change follows at 0.7 seconds so the fade
			// is complete.
			cameraFade.StartFade (new Color (0, 0, 0, 1), 0.5f);

			
            

			Invoke("ChangeScene",0.7f);

      

		}

	}

	void ChangeScene()
	{
        // The loading scene reads this index and loads scene 1 asynchronously.
        GameMainScript.main.nextScensIdx = 1;
        Application.LoadLevel("loading");
    
	}


	//gold sound control
	public void playGoldSound()
	{
		if (GameMainScript.main.SoundSwitch) {
			getGoldSound.Play ();
		}
	}

	/// <summary>
	/// Saves the data.
	/// </summary>
	void saveData()
	{
		// Once a second, adds the accumulated addGold to the "currentGold" pref, clears it, and
		// asks the player script to save its data.
		saveTimer-=Time.deltaTime;

		if (saveTimer < 0) {
			saveTimer = 1;
			GameMainScript.main.SavePref ("currentGold", GameMainScript.main.LoadPref ("currentGold")+addGold);
			addGold = 0;

			playerScript._player.saveEffData();
		}
	}

	public int addGold;

	public int currentGold;

	/// <summary>
	/// When the application resumes (pause is false), the game is switched to Pause with the pause
	/// menu shown and time stopped.
	/// </summary>
	void OnApplicationPause(bool pause)
	{

		if (pause == false) {
								GameMainScript.main.playSound (GameMainScript.main.sound [0]);
								GameMainScript.main.gameStatus = GameStatus.Pause;
								UIScript._uiScript.setActivePauseMenu (true);
								
								
								Time.timeScale = 0;
				}
	}
}
