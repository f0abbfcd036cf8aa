/*
 * Drives the player in a side-scrolling rope game. Each frame Update collects gold and props,
 * ticks effect timers and status, and feeds the Animator; then, while control is on, it grows the
 * rope and turns a tap into a cube target. FixedUpdate sets velocity: running at camera speed on
 * the ground, extra downward pull in the air, or steering toward the target while flying. The
 * collision and trigger callbacks end a flight with a launch velocity. Prop effects start in
 * SetTheprops as countdown timers, mirrored into saved prefs through GameMainScript, and are wound
 * down in EffectsProps; checkHit and dead handle damage and death.
 */
using UnityEngine;
using System.Collections;
//角色类
public class playerScript : MonoBehaviour {
	
	
	/// <summary>
	/// Assigned in Start to the instance that last ran Start, giving other scripts a handle to the
	/// player.
	/// </summary>
	public static playerScript _player;
	/// <summary>
	/// playerLogic reacts only to BeHit and Dead; the endings of shield, spurt and dead spurt reset
	/// the status to Default.
	/// </summary>
	public enum playerStatus {
		BeHit,//被击中
		Dead,//死亡
		Invincibility,//无敌
		Spurt,//冲刺
		Magnet,//磁铁
		DeadSpurt,//死亡冲刺
		Default//默认
	}

	public playerStatus status;
	/// <summary>
	/// Refreshed from the target's position every frame in ShootLine while the rope is out.
	/// </summary>
	public Vector2 target;//目标 cube
	/// <summary>
	/// Unit vector from the player toward a point 0.5 above the target. It is recomputed while the
	/// rope grows and while steering, and is reused as the launch direction when a flight is cut
	/// short.
	/// </summary>
	public Vector2 direction;//方向
	/// <summary>
	/// Set true when the rope tip reaches the target. A tap while flying, a lost target, a hit on
	/// the target, leaving the target's trigger, death or a spurt set it back to false. FixedUpdate
	/// uses it to choose between run physics and steering.
	/// </summary>
	public bool flying;//飞行中
	public GameObject targetObj;//目标对象
	/// <summary>
	/// Result of the groundCheck linecast in Update; while a spurt or dead spurt runs, EffectsProps
	/// forces it true.
	/// </summary>
	public bool isGround;//地面
	Transform groundCheck;//检查
    LineRenderer line;//绳子
	public Vector3[] linePosArray;//路径数组
    /// <summary>
    /// Tip of the growing rope, lerped from the player toward the target by ShootingTimer.
    /// </summary>
    Vector3 currentLinePos;//绳子当前路径
    float lineTimer;//绳子计时器
    public bool flyUp;//向上飞行
	/// <summary>
	/// True once the player has hit or entered the target, which stops the steering in FixedUpdate;
	/// cleared when the rope attaches.
	/// </summary>
	public bool isColl;//碰撞
	/// <summary>
	/// True while the rope is still extending toward the target.
	/// </summary>
	public bool isShooting;//射击中
	/// <summary>
	/// Lerp fraction for the rope tip. It grows by (5 + speedLV*0.125) per second; for example
	/// speedLV 8 gives 6 per second, so the tip arrives in about 0.17 s.
	/// </summary>
	float ShootingTimer;//射出绳子计时器
	public Collider2D coll;//碰撞器
	public float flySpeed;//飞行速度
	public int life;//生命值
	/// <summary>
	/// Copy of the saved "currentLife" pref, re-read after every change to that pref.
	/// </summary>
	public int currentLife;//当前生命值
	/// <summary>
	/// Invulnerability flag. EffectsProps recomputes it every frame from the shield, spurt,
	/// dead-spurt and post-hit timers, and checkHit ignores damage while it is true.
	/// </summary>
	public bool unmatched;//无敌状态
	/// <summary>
	/// Post-hit invulnerability countdown, set to 2 s on a hit and also written to the
	/// "unmatchedTimer" pref.
	/// </summary>
	float unmatchedTimer;//无敌计时器
	/// <summary>
	/// Set only when the one-hit shield absorbs damage, so that EffectsProps stops the blinking and
	/// restores the colour once, when unmatchedTimer runs out.
	/// </summary>
	bool unmatchedSwitch;//无敌开关
	/// <summary>
	/// One-second hit-reaction countdown. A BeHit status returns to Default when it goes negative;
	/// it is also passed to the Animator as "unmatchedTimer".
	/// </summary>
	float beHitTimer;//受击计时器
	/// <summary>
	/// Straight-line distance from player to target, taken at tap time.
	/// </summary>
	public float p2tDistance; //角色与物品距离
	public bool debug = false;
	/// <summary>
	/// Vertical gap to the target times 1.4, taken at tap time; it scales the launch in the trigger
	/// callbacks. For example a gap of 5 gives 7.
	/// </summary>
	public float tempDistance;
	/// <summary>
	/// Base steering speed in FixedUpdate, to which speedLV*0.5 is added.
	/// </summary>
	public float defaultSpeed;

	public Animator animator;
	AnimatorStateInfo animatorState;


	/// <summary>
	/// Effect countdowns. EffectsProps decreases all of them every frame, so they go negative when
	/// idle; a positive value means the effect is running.
	/// </summary>
	float PropsTimer_Magnet;//磁铁计时器
	float PropsTimer_shield;//护盾计时器
	public float PropsTimer_spurt;//冲刺计时器
	float PropsTimer_deadSpurt;//死亡冲刺计时器

	/// <summary>
	/// Each switch marks a running effect, so that its end-of-timer cleanup in EffectsProps runs
	/// once and then clears the switch.
	/// </summary>
	bool PropsSwitch_Magnet;//磁铁开关
	bool PropsSwitch_shield;//护盾开关
	public bool PropsSwitch_spurt;//冲刺开关
	public bool PropsSwitch_deadSpurt;//死亡冲刺开关

	//吸金效果
	public bool  EffectsProps_Magnet;

	//护盾
	public GameObject shieldEff;

	//冲刺
	public GameObject sprintEff;
	/// <summary>
	/// Temporary effect created by spurt, dead spurt and the post-revive sprint, and destroyed
	/// after that effect's duration.
	/// </summary>
	public GameObject sprintEff2;

	//吸金
	public GameObject magnetEff;

	//神盾
	public GameObject shield_Disposable;

	//替身
	public GameObject substituteObj;

	//死亡特效
	public GameObject playerDieEff;

	//蜘蛛网
	public GameObject cobweb;

	/// <summary>
	/// False during spurt, dead spurt and the post-revive sprint. While it is false, Update skips
	/// the rope and tap input, and FixedUpdate and the collision and trigger callbacks do nothing.
	/// The spurt's end sets it back to true.
	/// </summary>
	bool control = true;


	/// <summary>
	/// Changes how dead spurt and the substitute prop move the player; playContinue clears it.
	/// </summary>
	public bool bottomDie;//底部死亡
	/// <summary>
	/// Lets the dead-spurt sound play once per bottom rescue, until playContinue resets it.
	/// </summary>
	bool bottomDieSoundSwitch;//底部死亡音效

	public bool usedDeadSpurt;
	public bool usedSubstitute;


	/// <summary>
	/// One-hit shield granted by prop type 5 and consumed by the next damaging hit in checkHit.
	/// </summary>
	public bool hasShield = false; //拥有护盾

	/// <summary>
	/// Set when a dead spurt ends; while it is true, SetTheprops ignores the spurt prop (type 3).
	/// </summary>
	public bool getPropsFlg;

	void Awake () {
		// Cached in Awake, so the Animator is ready before Start and the first Update.
		animator = GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start () {
		_player = this;
		control = true;
		// Initial push of 6 units per second to the right.
		rigidbody2D.velocity = Vector2.right * 6f;
		groundCheck = this.transform.Find("groundCheck");
		line = GetComponent<LineRenderer>();
        line.enabled = false;
		status = playerStatus.Default;
		//重置Player死亡状态
		rigidbody2D.isKinematic = false;
		collider2D.enabled = true;
		//存储角色生命值
		life = 100+GameMainScript.main.LoadPref("lifeLV")*5;
		currentLife = life;
		// Overwrites the saved life and gold, so every run starts at full health with no gold.
		GameMainScript.main.SavePref ("currentLife",currentLife);
		GameMainScript.main.SavePref ("currentGold",0);
	}

	void setAnimatorVariable () {
		// Copies movement and rope state into the Animator each frame, after playerLogic has
		// updated status and timers.
		animator.SetBool("isGround",isGround);
		animator.SetBool("flying",flying);
		animator.SetBool("shooting",isShooting);
		animator.SetFloat("SpeedY",rigidbody2D.velocity.y);
		animator.SetFloat("unmatchedTimer",beHitTimer);
		animator.SetFloat("directionY",direction.y);
		if(targetObj == null)
			animator.SetBool("targetIsNull",true);
		else
			animator.SetBool("targetIsNull",false);
		if(status == playerStatus.BeHit){
			// Fires the hit trigger only when the clip is not already playing, so the reaction is
			// not restarted every frame of BeHit.
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("play_behit")){
				animator.SetTrigger("beHit");
			}
		}
		else {
			animator.SetBool("beHit",false);
		}
	}

	//玩家手搭问题检查
	void checkUp(){
		// Snaps a grounded, non-rising player that is not shooting to one unit above the first
		// cube found within 0.8 units, lifting them onto that cube.
		if (rigidbody2D.velocity.y <= 0 && !isShooting && isGround) {
			GameObject[] CubeObject = GameObject.FindGameObjectsWithTag("cube");
			foreach(GameObject Cube in CubeObject){
				if(Mathf.Abs(Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(Cube.transform.position.x,Cube.transform.position.y))) < 0.8f ){
					transform.position = new Vector3(transform.position.x,Cube.transform.position.y+1,transform.position.z);
					break;
				}
			}
		}
	}
    //射出绳子
	void ShootLine () {
		// Works only while the rope is shown, that is, from a tap until attachment or a cancel.
		if (line.enabled == true) {
			// The target is gone. If the player was flying, they are relaunched along the last
			// direction at 10 plus the camera speed, and the rope is dropped.
			if (targetObj == null) {
				if(flying){
					rigidbody2D.velocity = Vector2.zero;
					rigidbody2D.velocity = direction*10 +(Vector2.right* GameManageScript.gameMain.camSpeed);
				}
				flying = false;
				line.enabled = false;
				isShooting = false;
			
				return;
			}
            // The rope's start follows the player each frame.
            line.SetPosition(0, this.transform.position);
           //目标位置
			target = targetObj.transform.position;
			Vector3 tmp = targetObj.transform.position;
			tmp.y += 0.5f;
			tmp.z = -0.1f;
			// Aims at 0.5 above the target at z -0.1, the same offset that FixedUpdate steers
			// toward.
			direction = (tmp - this.transform.position).normalized;

			Vector3 start = targetObj.transform.position;
			start.z = -0.1f;
            // Vector3.Lerp clamps the fraction at 1, so the tip stops on the target.
            currentLinePos = Vector3.Lerp(this.transform.position, start,ShootingTimer );
			ShootingTimer += Time.deltaTime * (5+GameMainScript.main.LoadPref("speedLV")*0.125f);
            line.SetPosition(1, currentLinePos);
            // Attachment happens when the tip is within 0.02 of the target. Because flying becomes
            // true here, this block runs once per shot.
            if (Vector3.Distance(currentLinePos, start) < 0.02f && !flying) {
				//添加蜘蛛网特效
				GameObject go = Instantiate(cobweb,targetObj.transform.position,Quaternion.identity) as GameObject;
				GameMainScript.main.playSound(GameMainScript.main.sound_Game[0],false);
				// Parenting the cobweb to the target makes it move with the target.
				go.transform.parent = targetObj.transform;

                isShooting = false;//射出结束
                flying = true;//飞行中
				isColl = false;//碰撞结束
				//玩家飞上高点
				//判断玩家是否从Y轴为-1飞出
				if(Mathf.RoundToInt(targetObj.transform.position.y) < Mathf.RoundToInt(transform.position.y -1)){
					GameObject[] CubeObject = GameObject.FindGameObjectsWithTag("cube");
					foreach(GameObject Cube in CubeObject){
						if(Mathf.RoundToInt(Cube.transform.position.y) != Mathf.RoundToInt(targetObj.transform.position.y)){
							Cube.collider2D.isTrigger = true;//垂直方向飞出的物品碰撞关闭
						}
					}
				}else{
					checkCube();
				}
				//目标高于自己
				if(Mathf.RoundToInt(targetObj.transform.position.y )> Mathf.RoundToInt(transform.position.y +1)){
					flyUp = true;
				}
				else{
					flyUp = false;
				}
			}
				
		}
		
	}
	void Update () {
		// Nothing, not even timers, runs unless the game is in the Playing state.
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		// Debug mode pins the player in place.
		if (debug) {
			rigidbody2D.velocity = Vector2.zero;
			return;
		}
		// Pickups, effect timers, status and the Animator update before the control check, so they
		// keep running during spurts when control is off.
		getGold ();
		GetProps ();
		playerLogic ();
		setAnimatorVariable ();
		if (GameMainScript.main.gameStatus != GameStatus.Playing || control == false)
			return;
		ShootLine ();
		// The snap and the cube trigger toggling apply only when not flying; during a flight
		// ShootLine decides which cubes are passable.
		if(flying == false){
			checkUp();
			checkCube();
		}
		//地点
		isGround = Physics2D.Linecast (transform.position, groundCheck.position, 1 <<LayerMask.NameToLayer("cube"));
//		点击屏幕射出绳子
		if (Input.GetMouseButtonDown (0)) 
        {
			//屏幕映射
            Ray ray = GameManageScript.gameMain.UICamera.ScreenPointToRay(Input.mousePosition);

           
            // A 3D ray through the UI camera comes first, so a tap on an object tagged button is
            // left to the UI.
            RaycastHit hit; 
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.tag == "button")
                {
                    return;//点击到按钮
                }
            }
			//屏幕映射射线，点击方块
            Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);//获得射线

            // A 2D ray under the world camera picks a cube directly. Tapping the current target
            // again is ignored, and any other hit or a miss falls back to Expansion.
            RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray2);
            if (hit2D.collider != null)//射线下有没有物体
            {
				if(hit2D.collider.gameObject.CompareTag("cube")){
					if (targetObj == hit2D.collider.gameObject) {
						return;
					}
					targetObj = hit2D.collider.gameObject;
				}else{
					Collider2D coll = Expansion(Input.mousePosition);
					if(coll == null)
						return;
					targetObj = coll.gameObject;
				}
			}else{
				Collider2D coll = Expansion(Input.mousePosition);
				if(coll == null)
					return;
				targetObj = coll.gameObject;
                   
            }

			// A cube was chosen, so a new shot starts.
			if(targetObj != null && targetObj.CompareTag("cube")){
				//点击时间
				ShootingTimer = 0;
				// Retargeting mid-flight cancels the current flight and launches the player along
				// the old direction at 10 plus the camera speed.
				if (flying){
					flying = false;
					line.enabled = false;
					rigidbody2D.velocity = Vector2.zero;
					rigidbody2D.velocity = direction*10 +(Vector2.right* GameManageScript.gameMain.camSpeed);
				}
				isShooting = true;

				//计算方向
				Vector3 tmp = targetObj.transform.position;
				tmp.y += 0.5f;
				direction = (tmp - transform.position).normalized;

				p2tDistance = Vector3.Distance(targetObj.transform.position , this.transform.position); 
				// For example, with the player at y 1 and the target at y 6, the value is 5*1.4 =
				// 7.
				tempDistance =(Mathf.Abs(transform.position.y - targetObj.transform.position.y))*1.4F;
				lineTimer = 0;//绳子计时器
                // The rope starts with both ends on the player and is enabled here; ShootLine
                // grows it from the next frame.
                line.SetPosition(0, this.transform.position);
                line.SetPosition(1, this.transform.position);//绳子一段在人物，另一端在Cube
                line.enabled = true;
                currentLinePos = this.transform.position;
            }
           
        }
        
	}
	//突出判定
	Collider2D Expansion(Vector3 input){
		// Searches squares of half-size 1, 2 and 3 around the tap's world point on the cube layer,
		// and returns the first cube-tagged collider in OverlapAreaAll's order, not the nearest
		// one, or null after three misses.
		Collider2D coll = null;
		int expansion = 1;
		Vector3 fingerPos = Camera.main.ScreenToWorldPoint(input);
		while (coll == null && expansion<4) {
			Collider2D[] colliders = Physics2D.OverlapAreaAll(new Vector2(fingerPos.x-expansion,fingerPos.y-expansion),new Vector2(fingerPos.x+expansion,fingerPos.y+expansion),1 << LayerMask.NameToLayer("cube"));
			foreach(Collider2D c in colliders){
				if(c!=null){
					if(c.gameObject.CompareTag("cube")){
						coll = c;
						break;
					}
				}
			}
			expansion++;
			
		}
		return coll;
	}
    //飞行
    void FixedUpdate()
    {
        // Physics steering is skipped while control is off, so spurt velocities set elsewhere stay
        // in place.
        if (GameMainScript.main.gameStatus != GameStatus.Playing || control == false)
            return; 
        if (flying == false)
        {
			// On the ground the horizontal speed matches the camera and the vertical speed is
			// kept. In the air, 0.1 is taken off the vertical speed every physics step, on top of
			// the rigidbody's gravity.
			if(isGround){
				rigidbody2D.velocity = new Vector2(GameManageScript.gameMain.camSpeed,rigidbody2D.velocity.y);
			}else{
				rigidbody2D.velocity = rigidbody2D.velocity + Vector2.up * -0.1f;//重力
            }
			return;
		}

		// Steers every physics step until isColl is set; after that the launch velocity from the
		// callbacks is left to the physics. For example, defaultSpeed 10 with speedLV 4 gives 12
		// toward the target plus the camera speed.
		if (isColl == false && targetObj != null)
		{
			Vector3 tmp = targetObj.transform.position;
			tmp.y += 0.5f;
			direction = (tmp - transform.position).normalized;
			//最终飞行速度  = 飞行速度+等级加速
			rigidbody2D.velocity =direction * (defaultSpeed + GameMainScript.main.LoadPref("speedLV")*0.5f) +(Vector2.right* GameManageScript.gameMain.camSpeed);
            return;
		}
       
	}

    //改变cube状态
	void checkCube () {
		// Cubes at least one unit below the player become solid and the rest become triggers, so
		// the player lands on lower cubes and passes through level or higher ones. For example,
		// with the player at y 4, a cube at 3 is solid and one at 3.5 is a trigger.
		GameObject[] cubeObjs = GameObject.FindGameObjectsWithTag("cube");
		foreach(GameObject cubeObj in cubeObjs) {
			if (cubeObj.collider2D == null) {
				continue;
			}
			if(cubeObj.transform.position.y <= this.transform.position.y - 1){
				cubeObj.collider2D.isTrigger = false;
			}
			else{
				cubeObj.collider2D.isTrigger = true;
			}
		}
	}

    //碰撞
	void OnCollisionEnter2D(Collision2D coll) {
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		if (control == false)
			return;
		// Landing on a cube's side while falling, not grounded and not flying gives a small 2.5
		// upward hop plus the camera speed.
		if (flying == false) {
			if(isGround == false){
				if(coll.gameObject.CompareTag("cube")){
					rigidbody2D.velocity = Vector2.zero;
					rigidbody2D.velocity = Vector2.up*2.5f +(Vector2.right* GameManageScript.gameMain.camSpeed);
				}
			}
		
		}
		
		// A solid hit on the target ends the flight with a push of 3 along the direction.
		if(targetObj != null && coll.gameObject == targetObj.gameObject && flying) {
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.velocity = direction * 3 + (Vector2.right* GameManageScript.gameMain.camSpeed);
			// If no cube lies on a line from half a unit ahead down to two units below, the push
			// is replaced by its horizontal part plus 3 upward, so the player hops instead of
			// dropping.
			if (!Physics2D.Linecast (transform.position + Vector3.right*0.5f, transform.position - Vector3.up*2 + Vector3.right*0.5f , 1 <<LayerMask.NameToLayer("cube"))) {
				rigidbody2D.velocity = new Vector2 ((direction * 3).x, 0) + Vector2.up * 3 + (Vector2.right*GameManageScript.gameMain.camSpeed);
			}
			flying = false;
			line.enabled = false; 
			isColl = true;
		}

	}
    //保持碰撞状态
	void OnCollisionStay2D(Collision2D coll) {
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		if (control == false)
			return;
		// Same ending as on entry, for contact that continues while still flying, but without the
		// hop check.
		if(targetObj != null && coll.gameObject == targetObj.gameObject && flying) {
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.velocity = direction * 3 + (Vector2.right* GameManageScript.gameMain.camSpeed);
			flying = false;
			line.enabled = false; 
			isColl = true;
		}

		// While flying in contact and not grounded, the player is nudged up 0.1 each contact step
		// to slide over the surface.
		if (isGround == false && flying) {
			transform.Translate(Vector2.up*0.1f);
		}
	}

    //进入角色碰撞
	void OnTriggerEnter2D(Collider2D other) {
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		if (control == false)
			return;
		// Reaching a target that is a trigger launches the player. flying stays true until
		// OnTriggerExit2D.
		if (targetObj != null && other.gameObject == targetObj.gameObject && flying) {

			Vector2 horizontalVelocity = direction * tempDistance;
			horizontalVelocity = new Vector2 (horizontalVelocity.x,0);
			// The vertical part of direction*tempDistance is clamped to [6.5, 13] and the
			// horizontal part is kept. For example, direction (0.6, 0.8) with tempDistance 7 gives
			// y 5.6, which is raised to 6.5, for (4.2, 6.5) plus the camera speed.
			if((direction * tempDistance).y <6.5f){
				rigidbody2D.velocity = new Vector2 (horizontalVelocity.x, 6.5f) +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}else if((direction * tempDistance).y>= 6.5f && (direction * tempDistance).y<13f){
				rigidbody2D.velocity = direction * tempDistance +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}else{
				rigidbody2D.velocity = new Vector2 (horizontalVelocity.x, 13f) +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}
		
			line.enabled = false; 
			isColl = true;
		}
	}

    //持续进入角色碰撞
	void OnTriggerStay2D(Collider2D other) {
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		if (control == false)
			return;
	
		// Repeats the launch with the same clamp while isColl is false, which covers a player
		// already inside the trigger when the rope attached.
		if (targetObj != null && other.gameObject == targetObj.gameObject && flying && isColl == false) 
        {
			if((direction * tempDistance).y <6.5f){
				rigidbody2D.velocity = new Vector2 ((direction * tempDistance).x, 6.5f) +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}else if((direction * tempDistance).y>= 6.5f && (direction * tempDistance).y<13){
				rigidbody2D.velocity = direction * tempDistance +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}else{
				rigidbody2D.velocity = new Vector2 ((direction * tempDistance).x, 13f) +(Vector2.right* GameManageScript.gameMain.camSpeed);
			}
			
			line.enabled = false; 
			isColl = true;
		}
	}

    //角色碰撞退出
	void OnTriggerExit2D(Collider2D other) {
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			return;
		}
		if (control == false)
			return;
		// Leaving the target ends the flight and makes the target solid again, so the player can
		// land on it.
		if (targetObj != null && other.gameObject == targetObj.gameObject && flying) {
			flying = false;
			other.collider2D.isTrigger = false;
		}
	}

    //拾取金币
	void getGold(){
		// Each DistanceLV level widens the pickup square by one unit on every side.
		float PlusDistance = GameMainScript.main.LoadPref("DistanceLV")*1f;
		// With the magnet on, every gold collider in the world area spanning screen x 0 to 90% and
		// y -10% to 110% is handed to goldScript with state 2.
		if(EffectsProps_Magnet){
			//吸金效果
			Vector3 size1 = Camera.main.ScreenToWorldPoint (new Vector2 (0,Screen.height*-0.1f));
			Vector3 size2 = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width*0.9f,Screen.height*1.1f));
			Collider2D[] colliders = Physics2D.OverlapAreaAll(size1,size2,1 << LayerMask.NameToLayer("gold"));
			foreach (Collider2D c in colliders) {
				goldScript gs = c.gameObject.GetComponent<goldScript>();
				// Moves the coin to the layer the comment calls gold_attract.
				c.gameObject.layer = 17;//gold_attract = 17
				gs.player = this.gameObject;
				gs.GoldBar = GameManageScript.gameMain.goldBar;
				gs.startPos = Camera.main.WorldToScreenPoint(c.transform.position);
				gs.Timer = 0;
				gs.done = true;
				gs.state = 2;
			}
			return;
		}
		//常规拾取金币
		Collider2D[] colliders1 = Physics2D.OverlapAreaAll(
			new Vector2 (transform.position.x - 0.5f-PlusDistance, transform.position.y - 0.5f-PlusDistance), 
			new Vector2 (transform.position.x + 0.5f+PlusDistance, transform.position.y + 0.5f+PlusDistance), 1 << LayerMask.NameToLayer("gold"));
		foreach(Collider2D c in colliders1) { 
			if (c == null) {
				continue;
			}
			goldScript gs = c.gameObject.GetComponent<goldScript>();
			if (gs == null) {
				continue;
			}
			if (gs.done == true) {
				continue;
			}
			c.gameObject.layer = 17;//gold_attract = 17
            gs.player = this.gameObject;
			gs.GoldBar = GameManageScript.gameMain.goldBar;
			gs.GoldBarPos = GameManageScript.gameMain.UICamera.WorldToScreenPoint(GameManageScript.gameMain.goldBar.transform.position);
			gs.startPos = Camera.main.WorldToScreenPoint(c.transform.position);
			gs.Timer = 0;
			gs.done = true;
			gs.state = 0;
		}
	}
    //保存效果数据
	public void saveEffData(){
		// Writes each running effect's remaining time to its pref. If the live timer is above the
		// stored one, it is first lowered to the stored value minus 1. For example, stored 5 and
		// live 5.2 both become 4, while a live 3 is saved as 3.
		if(unmatchedSwitch){
			float savedUnmatchedTimer =GameMainScript.main.LoadPrefFloat("unmatchedTimer");
			if(unmatchedTimer>savedUnmatchedTimer){
				unmatchedTimer = savedUnmatchedTimer-1f;
				GameMainScript.main.SavePrefFloat("unmatchedTimer" , unmatchedTimer);
			}else{
				GameMainScript.main.SavePrefFloat("unmatchedTimer" , unmatchedTimer);
			}
		}
		if(PropsSwitch_Magnet){
			float PropsTimerMagnet = GameMainScript.main.LoadPrefFloat("PropsTimer_Magnet");
			if(PropsTimer_Magnet>PropsTimerMagnet){
				PropsTimer_Magnet = PropsTimerMagnet-1f;
				GameMainScript.main.SavePrefFloat("PropsTimer_Magnet" , PropsTimer_Magnet);
			}else{
				GameMainScript.main.SavePrefFloat("PropsTimer_Magnet" , PropsTimer_Magnet);
			}
		}
		if(PropsSwitch_shield){
			float PropsTimershield = GameMainScript.main.LoadPrefFloat("PropsTimer_shield");
			if(PropsTimer_shield>PropsTimershield){
				PropsTimer_shield = PropsTimershield-1f;
				GameMainScript.main.SavePrefFloat("PropsTimer_shield" , PropsTimer_shield);
			}else{
				GameMainScript.main.SavePrefFloat("PropsTimer_shield" , PropsTimer_shield);
			}
		}
		if(PropsSwitch_spurt){
			float PropsTimerSpurt = GameMainScript.main.LoadPrefFloat("PropsTimer_spurt");
			if(PropsTimer_spurt>PropsTimerSpurt){
				PropsTimer_spurt = PropsTimerSpurt-1f;
				GameMainScript.main.SavePrefFloat("PropsTimer_spurt" , PropsTimer_spurt);
			}else{
				GameMainScript.main.SavePrefFloat("PropsTimer_spurt" , PropsTimer_spurt);
			}
		}
		if(PropsSwitch_deadSpurt){
			float PropsTimerdeadSpurt = GameMainScript.main.LoadPrefFloat("PropsTimer_deadSpurt");
			if(PropsTimer_deadSpurt>PropsTimerdeadSpurt){
				PropsTimer_deadSpurt = PropsTimerdeadSpurt-1f;
				GameMainScript.main.SavePrefFloat("PropsTimer_deadSpurt" , PropsTimer_deadSpurt);
			}else{
				GameMainScript.main.SavePrefFloat("PropsTimer_deadSpurt" , PropsTimer_deadSpurt);
			}
		}
	}
    //效果道具
	void EffectsProps () {
		// Every timer counts down every frame, whether or not its effect is on.
		PropsTimer_Magnet -= Time.deltaTime;//吸金定时器
		unmatchedTimer -= Time.deltaTime;//受击定时器
		PropsTimer_shield -= Time.deltaTime;//护盾定时器
		PropsTimer_spurt -= Time.deltaTime;//冲刺定时器
		PropsTimer_deadSpurt -= Time.deltaTime;//死亡冲刺定时器


		// Ends the blinking started when the one-hit shield absorbed a hit.
		if (unmatchedTimer < 0 && unmatchedSwitch) {
			iTween.Stop(this.gameObject);
			this.gameObject.renderer.material.color = new Color (1, 1, 1, 1F);
			unmatchedSwitch = false;
		}
		// Invulnerability is recomputed here every frame, so the direct assignments to unmatched
		// elsewhere last until the next call. The magnet timer does not count toward it.
		if(PropsTimer_shield > 0 || PropsTimer_spurt > 0 || PropsTimer_deadSpurt > 0 || unmatchedTimer > 0){
			unmatched = true;
		}
		else
			unmatched = false;
		//磁铁
		if (PropsTimer_Magnet < 0 && PropsSwitch_Magnet) {
			EffectsProps_Magnet = false;
			//吸金效果关闭
			magnetEff.SetActive(false);
			PropsSwitch_Magnet = false;
		}
		//护盾
		if (PropsSwitch_shield) {
			Animator shieldAnimator = shieldEff.GetComponent<Animator>();
			AnimatorStateInfo shieldAnimatorState = shieldAnimator.GetCurrentAnimatorStateInfo(0);
			// The shield shows while 1.5 s or more remain, plays its hide clip below 1.5 s, and is
			// cleaned up once the timer is negative.
			if(PropsTimer_shield >= 1.5 && !shieldAnimatorState.IsName("shield1")){
				shieldAnimator.SetTrigger("show");
			}

			if(0 < PropsTimer_shield && PropsTimer_shield < 1.5f){
				if(!shieldAnimatorState.IsName("shield1_hide")){
					shieldAnimator.SetTrigger("hide");
				}
			}
			else if(PropsTimer_shield < 0){
				status = playerStatus.Default;
				unmatched = false;
				shieldEff.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1F);
				shieldEff.SetActive(false);
				PropsSwitch_shield = false;
			}

		}
		//冲刺
		if (PropsSwitch_spurt) {
			//卡牌消失时间为0
			if(PropsTimer_spurt <0){
				status = playerStatus.Default;
				unmatched = false;
				//打开碰撞
				rigidbody2D.isKinematic = false;
				rigidbody2D.gravityScale = 1;
				collider2D.enabled = true;
				rigidbody2D.velocity = Vector2.right* GameManageScript.gameMain.camSpeed + Vector2.up*5;//冲刺结束增加一个上推速度
				control = true;
				sprintEff.SetActive(false);
				GameManageScript.gameMain.clearMonster();//清除地图上的怪物
				PropsSwitch_spurt = false;
			}else{
				isGround = true;
			}
		}
		//死亡冲刺
		if (PropsSwitch_deadSpurt) {
			//卡牌消失时间为0
			if (PropsTimer_deadSpurt < 0) {
				status = playerStatus.Default;
				rigidbody2D.gravityScale = 2;
				collider2D.enabled = true;
				rigidbody2D.velocity = Vector2.right * GameManageScript.gameMain.camSpeed;
				isGround = false;
				sprintEff.SetActive (false);
				usedDeadSpurt = true;
				getPropsFlg = true;
				GameManageScript.gameMain.clearMonster();//清除地图上的怪物
				GameObject[] CubeObject = GameObject.FindGameObjectsWithTag ("cube");
				foreach (GameObject Cube in CubeObject) {
					if (Cube.collider2D == null) {
						continue;
					}
					//添加cube碰撞关闭
					Cube.collider2D.isTrigger = true	;
				}
				PropsSwitch_deadSpurt = false;
			} else if (bottomDie) {
				if (Mathf.Abs (transform.position.y - 8) < 0.5f) {
					sprintEff.SetActive (true);
					if (!bottomDieSoundSwitch) {
						GameMainScript.main.playSound (GameMainScript.main.sound_Game [3], false);
						bottomDieSoundSwitch = true;
					}
					rigidbody2D.velocity = Vector2.right * 20;
					if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Play_Run")){
						animator.SetTrigger("ForcedRunning");
					}
					isGround = true;
				}
			}
		}
	}

    //角色攻击逻辑
	void playerLogic () {
		// Effect timers are ticked first, so the status checks below use this frame's values.
		EffectsProps ();
		beHitTimer -= Time.deltaTime;
		//判断有没有被攻击
		if (unmatchedTimer < 0) {
			iTween.Stop(this.gameObject);
			this.gameObject.renderer.material.color = new Color (1, 1, 1, 1F);
		}
		switch (status) {
		//被击中
		case playerStatus.BeHit:
			// BeHit lasts until beHitTimer, set to 1 s in checkHit, runs out.
			if (beHitTimer < 0) {
				status = playerStatus.Default;
			}
			break;
		//死亡
		case playerStatus.Dead:
			// A dead player is held still each frame.
			rigidbody2D.velocity = Vector2.zero;
			break;
		//默认
		default:
			break;
		}
	}

    //受到伤害
	public void checkHit (int Damage) {
		//非游戏状态不会受到伤害
		if (GameMainScript.main.gameStatus != GameStatus.Playing) {
			// No damage outside the Playing state.
			return;
		}
		//非保护状态
		if (!unmatched) {
			//神盾保护
			if(hasShield){
				GameMainScript.main.playSound(GameMainScript.main.sound_Game[1],false);
				hasShield = false;
				shield_Disposable.SetActive(false);
				GameMainScript.main.SavePrefFloat("unmatchedTimer",2);
				unmatchedTimer = 2;
				unmatched = true;
				unmatchedSwitch = true;
				iTween.ColorTo(this.gameObject, iTween.Hash("name", "fadeout" , "a",0, "time", 0.1, "easetype", 
				iTween.EaseType.easeInOutQuad,   
				"looptype", iTween.LoopType.pingPong,
				"includechildren", false ));
				return;
			}
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[1],false);
			// Damage is applied to the saved pref and read back. For example, 120 with Damage 20
			// gives 100.
			GameMainScript.main.SavePref ("currentLife",GameMainScript.main.LoadPref ("currentLife")-Damage);
			currentLife = GameMainScript.main.LoadPref ("currentLife");
			iTween.ShakePosition (GameManageScript.gameMain.mainCamera.transform.parent.gameObject, iTween.Hash ("x", 0.2, "y", 0.2, "z", 0.2, "time", 0.5));
			//生命值为0
			if(currentLife<=0)
				dead();
			else{
				// A survivable hit gives a 1 s hit reaction and 2 s of invulnerability. Here
				// unmatchedSwitch is not set, so playerLogic ends the blinking.
				status = playerStatus.BeHit;//被攻击
				beHitTimer = 1.0f;//受到伤害计时器
				GameMainScript.main.SavePrefFloat("unmatchedTimer",2);
				unmatchedTimer = 2;
				unmatched = true;
				iTween.ColorTo(this.gameObject, iTween.Hash("name", "fadeout" , "a",0, "time", 0.1, "easetype", 
				iTween.EaseType.easeInOutQuad,   
				"looptype", iTween.LoopType.pingPong,
				"includechildren", false ));
			}
		}
	}

    //角色死亡
	public void dead () {
		//不受到碰撞伤害
		rigidbody2D.isKinematic = true;
		// Freezes the body and removes every active effect before any revive offer.
		collider2D.enabled = false;
		isShooting = false;//射击中
		flying = false;//飞行中
		line.enabled = false;
		animator.speed = 0f;
		shield_Disposable.SetActive(false);
		hasShield = false;
		shieldEff.SetActive(false);
		magnetEff.SetActive(false);
		//玩家死亡显示复活界面
		if(UIScript._uiScript.showPropsButton_end())
			return;

		// Reached only when showPropsButton_end returns false; when it returns true, the method
		// stops above without changing the game status.
		status = playerStatus.Dead;//死亡
		GameMainScript.main.gameStatus = GameStatus.stop;//游戏暂停

		this.transform.renderer.enabled = false;
		//添加角色死亡特效
		Instantiate(playerDieEff,this.transform.position,Quaternion.identity);

		GameMainScript.main.playSound(GameMainScript.main.sound_Game[7],false);
		//屏幕切换到最后一层时间
		StartCoroutine(showEnd());
	}
	
	IEnumerator showEnd(){
		// The end screen is requested 1.5 s after the death effect.
		yield return new WaitForSeconds(1.5f);
		GameManageScript.gameMain.gameStatus2Dead();
	}

    //获取场景道具
	void GetProps () {
		// With the magnet on, every props object not yet done whose screen position lies in the
		// same band as magnet gold is handed over with state 1, and its animation is frozen.
		if (EffectsProps_Magnet) {
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("Props");
			foreach (GameObject gameObject in gameObjects) {
				PropsScript ps = gameObject.GetComponent<PropsScript> ();
				if (ps == null) {
					continue;
				}
				if (ps.done == true) {
					continue;
				}

				Vector2 GameObjPos = Camera.main.WorldToScreenPoint( gameObject.transform.position);
				//屏幕范围内道具
				if(GameObjPos.x >0 && GameObjPos.x <Screen.width*0.9f && GameObjPos.y >Screen.height*-0.1f && GameObjPos.y <Screen.height*1.1f){
					ps.player = this.gameObject;
					ps.startPos = Camera.main.WorldToScreenPoint (gameObject.transform.position);
					ps.Timer = 0;
					ps.done = true;
					ps.state = 1f;
					gameObject.GetComponent<Animator> ().speed = 0f;
				}

				
			}
			return;
		}
		
		// Without the magnet, props are picked up within the same square as plain gold and handed
		// over with state 0.
		float PlusDistance = GameMainScript.main.LoadPref("DistanceLV")*1f;
		Collider2D[] colliders1 = Physics2D.OverlapAreaAll(
			new Vector2 (transform.position.x - 0.5f-PlusDistance, transform.position.y - 0.5f-PlusDistance), 
			new Vector2 (transform.position.x + 0.5f+PlusDistance, transform.position.y + 0.5f+PlusDistance), 1 << LayerMask.NameToLayer("Props"));
		foreach(Collider2D c in colliders1) { 
			PropsScript ps = c.gameObject.GetComponent<PropsScript> ();
			if (ps == null) {
				continue;
			}
			if (ps.done == true) {
				continue;
			}
            ps.player = this.gameObject;
			ps.startPos = Camera.main.WorldToScreenPoint (c.transform.position);
			ps.Timer = 0;
			ps.done = true;
			ps.state = 0f;
			c.gameObject.GetComponent<Animator> ().speed = 0f;
		}
	}

    //道具功能
	public void SetTheprops (int type,float SpurtTime=5) {
		// Type codes: 0 magnet, 1 heal, 2 shield, 3 spurt, 4 dead spurt, 5 one-hit shield, 6
		// substitute. SpurtTime is used only by type 3.
		switch (type) {
			//吸金效果
		case 0:
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[2],false);
			//Magnet
			GameMainScript.main.SavePrefFloat ("PropsTimer_Magnet",5);
			PropsTimer_Magnet = 5f;
			EffectsProps_Magnet = true;
			PropsSwitch_Magnet = true;
			//显示吸金效果
			magnetEff.SetActive(true);
			break;
			//奶瓶
		case 1:
			//已使用死亡冲刺效果
			if(PropsTimer_deadSpurt >0)
				return;
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[2],false);

			// Heals 30 up to the maximum of 100 + lifeLV*5; for example, 110 of 120 becomes 120.
			// The heal is ignored while the dead-spurt timer is positive.
			int currentLife = GameMainScript.main.LoadPref ("currentLife")+30;
			if(currentLife >100+ GameMainScript.main.LoadPref("lifeLV")*5){
				currentLife = 100+ GameMainScript.main.LoadPref("lifeLV")*5;
			}
			GameMainScript.main.SavePref ("currentLife",currentLife);
			this.currentLife = GameMainScript.main.LoadPref ("currentLife");
			break;
			//保护罩
		case 2:
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[2],false);
			GameMainScript.main.SavePrefFloat ("PropsTimer_shield",5);
			PropsTimer_shield = 5f;
			unmatched = true;
			PropsSwitch_shield = true;
			//显示护盾效果
			shieldEff.SetActive(true);
			break;
			//冲刺
		case 3:
			// Ignored once a dead spurt has finished.
			if(getPropsFlg)
				break;
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[3],false);
			GameObject go = Instantiate(sprintEff2) as GameObject;
			Destroy(go,SpurtTime);
			//Spurt
			if(PropsTimer_spurt < SpurtTime){
				GameMainScript.main.SavePrefFloat ("PropsTimer_spurt",SpurtTime);
				PropsTimer_spurt = SpurtTime;
			}
			if(PropsTimer_Magnet < SpurtTime){
				GameMainScript.main.SavePrefFloat ("PropsTimer_Magnet" , SpurtTime);
				PropsTimer_Magnet = SpurtTime;
			}
			PropsSwitch_spurt = true;
			PropsSwitch_Magnet = true;
			unmatched = true;
			
			
			
			EffectsProps_Magnet = true;
			// The spurt is a scripted run: no gravity, 20 units per second to the right, collider
			// and control off until EffectsProps ends it.
			rigidbody2D.gravityScale = 0;
			rigidbody2D.velocity = Vector2.right * 20;
			collider2D.enabled = false;
			//强制跑
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Play_Run")){
				animator.SetTrigger("ForcedRunning");
			}
			isGround = true;
			flying = false;//飞行中
			isShooting = false;//射击中
			line.enabled = false;
			control = false;
			sprintEff.SetActive(true);
			break;
			//死亡冲刺
		case 4:
			// The dead spurt lasts 5 s with the magnet, with no gravity, collider or control.
			GameObject go2 = Instantiate(sprintEff2) as GameObject;
			Destroy(go2,5);
			
			GameMainScript.main.SavePrefFloat ("PropsTimer_deadSpurt",5);
			PropsTimer_deadSpurt = 5f;
			GameMainScript.main.SavePrefFloat ("PropsTimer_Magnet" , 5f);
			PropsTimer_Magnet = 5f;
			PropsSwitch_deadSpurt = true;
			PropsSwitch_Magnet = true;
			unmatched = true;
			
			
			
			EffectsProps_Magnet = true;
			
			
			rigidbody2D.gravityScale = 0;
			collider2D.enabled = false;
			control = false;
			flying = false;//飞行中
			isShooting = false;//射击中
			line.enabled = false;
			shieldEff.SetActive(false);
			sprintEff.SetActive(false);
			//摄像机速度开始累加时间归零
			GameManageScript.gameMain.camMoveInPropsTmer = 0;
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Play_Run")){
				animator.SetTrigger("ForcedRunning");
			}
			animator.speed = 1f;
			//死亡冲刺特效
			isGround = true;
			// In a bottom rescue the player climbs at 20 while scrolling, and EffectsProps turns
			// that into the sprint near y 8. Otherwise the sprint starts at once.
			if(bottomDie){
				rigidbody2D.velocity = new Vector2(GameManageScript.gameMain.camSpeed,20);
			}else{
				GameMainScript.main.playSound(GameMainScript.main.sound_Game[3],false);
				rigidbody2D.velocity = Vector2.right * 20;
				sprintEff.SetActive(true);
			}
			break;
			//神盾
		case 5:
			// One-hit shield, used up by the next damaging hit in checkHit.
			shield_Disposable.SetActive(true);
			hasShield = true;
			break;
		case 6:
			GameMainScript.main.playSound(GameMainScript.main.sound_Game[6],false);
			// Leaves a decoy for 5 s and makes the player fully transparent.
			GameObject substituteObj2 = Instantiate(substituteObj,this.transform.position,Quaternion.identity) as GameObject;
			Destroy(substituteObj2,5f);
			usedSubstitute = true;
			this.renderer.material.color = new Color(1,1,1,0);
			magnetEff.SetActive(false);
			//人物平移到位置
			Vector3 targetPos =  Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*0.2f,Screen.height*0.7f));
			targetPos.z = 0;
			if(bottomDie){
				targetPos.y = 11f;
			}
			StartCoroutine(playerSmoothMove(targetPos));
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("play_down"))
				animator.SetTrigger("ForcedDown");
			//重置绳子
			line.enabled = false;
			animator.SetBool("isGround",false);
			animator.SetBool("shooting",false);
			animator.speed = 1f;
			//恢复最高生命
			GameMainScript.main.SavePref ("currentLife", 100+ GameMainScript.main.LoadPref("lifeLV")*5);
			this.currentLife = GameMainScript.main.LoadPref ("currentLife");
			// Fades the player back to opaque over 1 s after a 1 s delay.
			iTween.ColorTo(this.gameObject, iTween.Hash("a",1, "time", 1,"delay",1, "easetype", 
			                                      iTween.EaseType.easeInOutQuad,   
			                                      "includechildren", false ));
			//倒计时继续游戏
			StartCoroutine(playContinue());
			break;
		}
	}

	/// <summary>
	/// Lerps toward the target in steps of 0.03 every 0.025 s, or longer if frames are slow: 34
	/// steps, about 0.85 s.
	/// </summary>
	IEnumerator playerSmoothMove (Vector3 target) {
		float timer = 0f;
		Vector3 startPos = this.transform.position;
		while(timer <= 1F)
		{
			this.transform.position = Vector3.Lerp(startPos, target, timer);
			timer += 0.03f;
			yield return new WaitForSeconds(0.025f);
			
		}
		
	}

	IEnumerator playContinue(){
		//倒计时时间
		yield return new WaitForSeconds(2);
		// Two seconds after the substitute prop, play resumes.
		GameMainScript.main.gameStatus = GameStatus.Playing;
		if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Play_Run")){
			animator.SetTrigger("ForcedRunning");
		}
		GameMainScript.main.playSound(GameMainScript.main.sound_Game[3],false);
		
		
		
		
		//冲刺道具
		isShooting = false;//射击中
		flying = false;//飞行中
		animator.speed = 1f;
		bottomDie = false;
		bottomDieSoundSwitch = false;
		//强制跑
		isGround = true;
		// Ends with a 0.5 s spurt plus magnet. The spurt cleanup in EffectsProps then restores
		// physics, the collider and control.
		GameMainScript.main.SavePrefFloat ("PropsTimer_spurt",0.5f);
		PropsTimer_spurt = 0.5f;
		GameMainScript.main.SavePrefFloat ("PropsTimer_Magnet",0.5f);
		PropsTimer_Magnet = 0.5f;

		GameObject eff  = Instantiate(sprintEff2) as GameObject;
		Destroy(eff,0.5f);
		
		
		
		PropsSwitch_spurt = true;
		PropsSwitch_Magnet = true;
		unmatched = true;
		
		
		
		
		EffectsProps_Magnet = true;
		
		
		rigidbody2D.gravityScale = 0;
		rigidbody2D.velocity = Vector2.right * 20;
		collider2D.enabled = false;
		control = false;
		sprintEff.SetActive(true);
	}
	
	
	
}
