/*
 * Moves the player character through three phases held in Phase: 1 waits, 2 plays and 3 ends the
 * run. Update reads the horizontal axis, where left asks for a turn and right asks for a jump, and
 * raycasts for ground below the body. FixedUpdate then moves the body along +z or +x at a speed
 * raised by the engine's difficulty, applies the scripted jump and emits the trail. Score goes to
 * GameController.instance.toy.addScore. ToyEngine.startGame enters phase 2 through setPhase, and
 * reaching phase 3 starts the engine's game-clear sequence.
 */
using System;
using UnityEngine;
using CnControls;
using Lanlara;
using DorroRix;

public class Ball : MonoSingletonBase<Ball> {
	public enum DIR { left, right }
	public DIR dir = DIR.left;
	public Color[] colors = new Color[2];
	public int Phase;
	public GUIStyle scor;
	public static int Score;
	bool _processingPayment=false;
	public Light dirlight;
	public TextMesh curScore;
	public TextMesh adonway;
	public TextMesh adonway1;
	public GameObject colorRef;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public Rigidbody rigidbody;
	bool auxSound;
	bool auxSoundHighScore;
	int colorchangeint;
	bool colorchangebool;
	public static float Tranzistor;
	public static Color CuloareNoua;
	bool inputReady=true;// varibila pentru a asigura dreapta stanga controls si nu dreapta dreapta

	public float velocity=6;

	bool switchdir;

	bool adsShowed;
	private bool _hasFriends;
	private bool _hasLeaderboardData;
	private bool _hasAchievementData;
	
	private int startedFlag;
	public bool putTrail;

	public Transform bodyTransform;

	float x;
	float z;
	float ttym;
	float ttym1;

	bool VerifyDeveloperPayload(string developerPayload){
		return true;

	}
	public override void Awake ()
	{
		base.Awake ();
		animator = GetComponent<Animator> ();
	}
	/// <summary>
	/// Resets the run: score zero, Phase 1 and a strong downward gravity of -100. The "Sound" pref
	/// picks the visible toggle: 0 shows SoundOn and 1 shows SoundOff, and any other value leaves
	/// both as they were.
	/// </summary>
	void Start () {
		adonway.gameObject.SetActive(false);
		times=0;
		// While no best score is stored, each Start flips RestoreAndRemove.activated.
		if(PlayerPrefs.GetInt("best")==0){
			if(!RestoreAndRemove.activated ){
				RestoreAndRemove.activated=true;
			}else if(RestoreAndRemove.activated){
				RestoreAndRemove.activated=false;
			}
		}

		startedFlag=1;
		curScore.GetComponent<Renderer>().enabled=false;
		Score=0;
		Physics.gravity = new Vector3(0, -100, 0);
		colorchangeint=50;
		Phase=1;
		Tranzistor=1f;
		CuloareNoua=colors[0];
		Time.timeScale=1; 
		auxSound=true;
		auxSoundHighScore=true;
		scor.fontSize=(int)(Screen.width*0.1f);
		colorchangebool=true;
		if(PlayerPrefs.GetInt("Sound")==0){
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Sound")==1){
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		rigidbody = GetComponent<Rigidbody>();
	}


	bool dont;

	RaycastHit hit;

	float times;

	float jumpTimer;

	public GameObject jumpWall;

	bool isGrounded;

	Animator animator;

	/// <summary>
	/// During phase 2 the position is sampled once a second into x and z. After 7 seconds, if the
	/// body is still within 0.3 of the last sample on both axes, the run ends; any movement
	/// restarts the 7-second wait.
	/// </summary>
	void Update () {
		ttym+=Time.deltaTime;
		ttym1+=Time.deltaTime;
		if(Phase==1){
			ttym=0;
			ttym1=0;
			dont=true;
			x=0;
			z=0;
		}
		if(ttym1>1 && Phase==2){
			x=transform.position.x;
			z=transform.position.z;
			ttym1=0;
		}
		if(ttym>7 && Phase==2){
			// Example: sample x 2.0, current x 2.2 is inside 1.7 to 2.3, so this axis counts as
			// not moved.
			if(!(transform.position.x<x+0.3) || !(transform.position.x>x-0.3)){
				dont=false;
			}
			if(!(transform.position.z<z+0.3) || !(transform.position.z>z-0.3)){
				dont=false;
			}
			if(dont==true){
				Phase=3;
			}else{
				ttym=0;
				dont=true; // the next check starts afresh
			}
		}

		if(Phase==2)
		{
			curScore.GetComponent<Renderer>().enabled=true;
			curScore.GetComponent<TextMesh>().text=""+Score;
			// A new press is taken only after the axis returns to exactly 0, so holding a
			// direction fires once.
			if (inputReady) {
				// A left press stops the body, scores 1 and asks FixedUpdate to turn.
				if (CnInputManager.GetAxis ("Horizontal") < 0) {
					switchdir = true;
					GetComponent<Rigidbody> ().velocity = Vector3.zero;
					inputReady = false;

					AudioController.Play("Subtle Jump with Voice");
					GameController.instance.toy.addScore(1);
				
				}
				if (CnInputManager.GetAxis ("Horizontal") > 0) {
					switchdir = false;
					print("jump");
					// FixedUpdate tests for exactly 0.1f to start the jump, so this value must
					// match that check.
					jumpTimer = 0.1f;
					inputReady = false;

					AudioController.Play("jump");
					AudioController.Play("Arcade Game Jump 21");
				}
			} else {
				if (CnInputManager.GetAxis ("Horizontal") == 0)
					inputReady = true;
			}

		
		}

		// player death trigger
		if(transform.position.y<-14 && Phase == 2){
			Phase = 3;
	
			AudioController.Play("Character Death Voice 11");
			AudioController.Play("Game Over Arcade 6");	
			AudioController.Play("vo_boss_enter_03_2");
		}

		// The ray starts 0.5 above the pivot and is 1 long, so ground counts only within 0.5 below
		// the pivot.
		if(Physics.Raycast(transform.position + Vector3.up * 0.5f,-Vector2.up , out hit, 1))
		{

			isGrounded = true;
			// A jump scores 1 only when it lands on a collider other than the one it left from.
			if(isJumped)
			{
				if(jumpWall != hit.collider.gameObject)
				{
					print("grounded ");
					isJumped = false;
					jumpWall = hit.collider.gameObject;
					GameController.instance.toy.addScore(1);
				}
			}



		}
		else
		{
			isGrounded = false;
		}

	
	}


	int randomcolor()
	{
		return UnityEngine.Random.Range(0, 20);
	}

	private float zumpHeight;
	private float elapsed;
	private bool isJumped;
	void FixedUpdate() {
		if(Phase==2)
		{

			if(switchdir)
			{
				// The turn happens only on the ground, but the request is dropped either way.
				if(isGrounded)
				{
					if(dir==DIR.left)
					{
						dir = DIR.right;
					}
					else if(dir == DIR.right)
					{
						dir = DIR.left;
					}
				}

				switchdir = false;
			}
			// Example: velocity 6 and difficulty 2 move the body 8 units a second along z.
			if(dir==DIR.left)
			{
				// move forward not physic 
				transform.position += new Vector3(0,0,(velocity + GameController.instance.toy.difficulty.currentVal) * Time.deltaTime);

				bodyTransform.rotation = Quaternion.Lerp(bodyTransform.rotation, Quaternion.identity, Time.deltaTime *18 );
			}
			else if(dir==DIR.right)
			{
				transform.position +=  new Vector3((velocity+ GameController.instance.toy.difficulty.currentVal) * Time.deltaTime,0,0);

				bodyTransform.rotation = Quaternion.Lerp(bodyTransform.rotation, Quaternion.Euler( new Vector3(0,90,0)), Time.deltaTime *18 );
			}

			//jump stops update
			if(jumpTimer == 0.1f)
			{
				animator.SetTrigger("jump");
				zumpHeight = transform.position.y;
				Debug.DrawRay(transform.position, -Vector2.up, Color.green);
				if(isGrounded)
				{
					jumpWall = hit.collider.gameObject;
				}
				else 
				{
					print("raycast hit false");
				}
				if(isGrounded)
				{
					print("start jump");
					isJumped = true;
				}
				else
				{
					print("cancel jump");
					jumpTimer = 0;
				}

			}
			if(jumpTimer>0)
			{

				rigidbody.useGravity = false;
				jumpTimer -= Time.deltaTime;
				// The body rises 1.1 above the take-off height over 0.1 s. Example: after one 0.02
				// s step the timer is 0.08, so the lift is 1.1 × 0.2 = 0.22. Gravity is off
				// meanwhile.
				float x = 1.1f * ((0.1f-jumpTimer)/0.1f);

				transform.position = new Vector3(transform.position.x, zumpHeight + x, transform.position.z);

				Debug.DrawRay(transform.position, -Vector2.up, Color.green);
				print("jump Timer:" + jumpTimer + " isGrounded:" + isGrounded);

				// Touching a new surface ends the lift early.
				if(isGrounded &&  hit.collider.gameObject != jumpWall)
				{
					jumpTimer = 0;
				}


			}
			else
			{
				rigidbody.useGravity = true;				
			}


		}

		elapsed += Time.deltaTime;
		if(Phase==3)
		{
			// doGameClear clears isGameRunning at once, so it starts only once per run.
			if(GameController.instance.toy.isGameRunning)
			{
				GameController.instance.toy.doGameClear();
			}
		}
		//emit trail 
		if(putTrail)
		{
			// The trail is emitted at most every 0.1 s and elapsed counts in every phase.
			if(elapsed > 0.1f)
			{

					elapsed = 0;
				OS_EffectManager.instance.genFx("fx_car_trail", transform.position, transform.rotation);

			}
		}
	}
	public void setPhase(int newPhase)
	{
		Phase = newPhase;
		if(newPhase == 2)
		{
			animator.SetTrigger("walk");
		}
	}

	void OnGUI(){
	
	}
}
