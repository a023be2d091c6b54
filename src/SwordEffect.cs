using UnityEngine;

//Gap sword, coros trigerr va cham =>counter return Destroy
public class SwordEffect : MonoBehaviour {

	//Random sword effect
	public Transform _PosRandomEffect;
	
	private GameObject[] _Swordeffect;
	
	//Detail about timeDelay
	private float _timeDelay = 1F;
	
	private float _time;
	private float _timecounter;
	private int index;

    //Control player in effect
	public ControlPlayer _ControlPlayer;
	
	//Random x,y ,Z
	private float x_cur;
	private float y_cur;
	private float Z_cur;
	private float X_Width = -40.100006f;
	
	void Start () {

		//Start count of delaytime
		if(_timeDelay < 0.1){
			_timeDelay =0.1f;
		}
		//value of time.
		_time = 1/_timeDelay;
		//trn objs in array
		_Swordeffect = GameObject.FindGameObjectsWithTag("effect");
        //inti zero
		index =0;
	}
	
	void Update () {
		//Hien tai dang random toa do, neu dang choi gap trang thai run
		//Toa do x,y,Z (height,width,length)
		_timecounter +=1*Time.deltaTime;
		
		// X_Width is negative, so x is the base plus a value from about -0.1 up to 40.
		x_cur = _PosRandomEffect.gameObject.transform.position.x + (Random.value*X_Width+40f);
		y_cur = _PosRandomEffect.gameObject.transform.position.y;
		Z_cur =_PosRandomEffect.gameObject.transform.position.z;
		
		//random vat pham
		foreach(GameObject _sword in _Swordeffect){
			//Neu vat phan ko chay thi tu dong quay lui
			if(!_sword.GetComponent<Flag>()._flagPosition){
				_sword.transform.position = gameObject.transform.position;
				_sword.GetComponent<Flag>()._flagPosition = true;
				_sword.GetComponent<Flag>().isActive = false;
			}
		}
		//Dat vat pham hien tai vao vi tri random
		if(!_Swordeffect[index].GetComponent<Flag>().isActive){
			
			_Swordeffect[index].transform.position = new Vector3(x_cur , y_cur , Z_cur);
			_Swordeffect[index].GetComponent<Flag>().isActive = true;
		}

		//Execting index
		if(_timecounter >= _timeDelay){
			
			index++;
			if(index >=_Swordeffect.Length){
				index =0;
			}
			// At the 1 s default, _time is 1, so the counter drops back by one delay.
			_timecounter -= _time;
		}
		
		// The sword spawn point keeps pace with the player only while running, so it stops during
		// a pause.
		if(_ControlPlayer.isRun){
			
			_PosRandomEffect.gameObject.transform.Translate(Vector3.forward*_ControlPlayer.PlayerSpeed*Time.deltaTime);
		}
	}
}//end controller class
