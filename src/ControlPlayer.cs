using UnityEngine;
using System.Collections;
public class ControlPlayer : MonoBehaviour {

	// Character Controller , you need to move.
	private CharacterController controller;
	
	public GameObject _isSword;
	public GameObject _PanelDialogFail;
	public GameObject _btnPause;
	public GameObject _clock;
	public RandomZombie rd;
	public GameObject blood;

	public float PlayerSpeed = 2f;

	private bool checkSword = false;
	
	public bool isRun;
	
    public bool isDirection;
    public bool isChangeDirection;
    //Khi game bat dau, gamePlaying=true
	private bool gamePlaying;

	private int changeDirection;
	private GameObject loading;
	
	public float PlayerJumpSpeed = 10f;
	
	public float gravity = 20f;

	private Vector3 PlayerMoveDirection = Vector3.zero;

	void Start() 
	{
        gamePlaying = false;//Game bat dau, chua play game
        isRun = false;//Nhan vat chua chay

		//Lay GameObject voi tag la "loading"
		loading = GameObject.FindWithTag("loading");
		//Tra ve Character Controller 
		controller = GetComponent<CharacterController>();
	}
	
	void FixedUpdate() 
	{
		
		// The run starts on the first physics step after no object tagged "loading" is found, and
		// gamePlaying makes this happen only once.
		if(!loading && !gamePlaying){
			
			_btnPause.SetActive (true);
			_clock.SetActive (true);
			isRun= true;
			gamePlaying = true;
		}
		
		
		if(isRun)
		{
            // Forward movement stops while the sword attack plays, so the player stands still
            // during a hit.
            if( !animation.IsPlaying("Attack")  ){
                //chay manh hon
                animation["run"].speed = 3f;
                animation.CrossFade("run");

                // changeDirection is -1, 0 or 1 and becomes the sideways part of a local direction
                // that always moves forward by 1.
                PlayerMoveDirection = new Vector3(changeDirection,0,1);
                //Chuyen huong di chuyen theo transform cua nhan vat
                PlayerMoveDirection = transform.TransformDirection(PlayerMoveDirection);

                //tanggas toc do di chuyen cua nhan vatj
                PlayerMoveDirection *= PlayerSpeed;

                //di chuyen nhan vat 
                controller.Move(PlayerMoveDirection * Time.deltaTime);

            }
            }
	}
	
    //Bat su kien button click sang phai
	public void OnRightButtonDown(){
		
		// Each button-up resets steering to zero, so releasing either button stops turning even
		// while the other is still held.
		changeDirection =1;
	}
	
	//Nguoc voi button right
	public void OnRightButtonUp(){
		
		changeDirection =0;
	}
	//Nguoc lai voi OnLeftButtonDown
	public void OnLeftButtonUp(){
		
		changeDirection =0;
	}
	//Bat su kien button click sang trai
	public void OnLeftButtonDown(){
		
		changeDirection =-1;
	}
	
	//void OntriggerEnter(){}: Ham duoc kich hoat voi vung trigger # collide
	void OnTriggerEnter(Collider other){

		//Neu gameobject cham voi tag = effect
		if(other.gameObject.tag =="effect"){

			// A pickup arms the sword for 7 zombie hits, and the pickup is flagged so its spawner
			// sends it back to the pool.
			_isSword.SetActive(true);//hien thi sword

			_isSword.GetComponent<FlagSword>()._statusSword  = true;			
            _isSword.GetComponent<FlagSword>().count = 7;
			other.GetComponent<Flag>()._flagPosition = false;
		}
		//Neu cham vao Zombie
		if(other.gameObject.tag == "zombie") {
			
            // Every zombie contact stops the run, and only the sword branch below sets isRun back
            // to true.
            isRun = false;//dung nhan vat
			
            animation.Stop("run");//stop animation run

			//animation zombie se bat dau chua an duoc nhan vat
			other.animation.CrossFade("attack1");
            //Neu nhan vat bi zombie danh trung
			animation.Play("Damage");

			// With no active sword, the zombie's attack leads to the dead animation, the fail
			// dialog, and a stop to zombie placement.
			if(other.animation.IsPlaying("attack1") && !_isSword.activeSelf ) {
				//Play animation Dead
				animation.Play("Dead");

				//Neu nhan vat chay animation dead
				if(animation.IsPlaying("Dead"))
				{
					_PanelDialogFail.SetActive(true);
					_btnPause.SetActive(false);
					rd.isRandom = false;
				}

			}

			//Neu co kiem va cham zombie.
			if(_isSword.activeSelf && _isSword.GetComponent<FlagSword>()._statusSword) {
				// The hit runs as a coroutine so the zombie's fall and recovery can wait on timers
				// without blocking this trigger.
				StartCoroutine(Damage(other.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Each sword hit uses one charge, restarts the run, and then knocks the zombie down after 0.5
	/// s.
	/// </summary>
	IEnumerator Damage(GameObject obj){
		//cham phai zombie
		obj.animation.CrossFade("attack1");

		if(obj.animation.IsPlaying("attack1")){
            //hien thi mau
			animation.Play("Damage");
			
			gameObject.animation.CrossFade("Attack");
			Instantiate(blood, obj.transform.position, obj.transform.rotation);
			
		}

		// The charge is used and the run restarts only if the Attack crossfade is reported as
		// playing in this same frame.
		if(animation.IsPlaying("Attack")){
			//Giam so luong cu gay
			_isSword.GetComponent<FlagSword>().count--;
			isRun= true;
            //continue to play with zombie
		}
		
        //realtime 0.5s
		yield return new WaitForSeconds(0.5f);

        //hien thi animation cham vao zombie
		obj.animation.CrossFade("fallToBack");

        //goi ham change motion
		StartCoroutine(Change(obj.gameObject));
	}
	
	/// <summary>
	/// 1.5 s after falling, the zombie switches to the funnyWalk animation.
	/// </summary>
	IEnumerator Change(GameObject obj)
	{
        //realtime 1.5s
        yield return new WaitForSeconds(1.5f);

        //loan can
        obj.animation.CrossFade("funnyWalk");
		
	}
}
