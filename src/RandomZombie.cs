using UnityEngine;

//Random position zombie
public class RandomZombie : MonoBehaviour {

	public Transform _PosRandom;

	//Thoi gian solwn nhat cham be nhat;
	private float _timeDelay = 1F;

	private GameObject[] _ListZombie;
	
	private float _time;
	private float _timecounter;
	private int index;

	//Random position x,y,Z
	private float x_cur;
	private float y_cur;
	private float Z_cur;
	private float X_Width = 27.800003f;

	//Check Player running ?
	public ControlPlayer _ControlPlayer;
	public bool isRandom = true;
	
	void Start () {
		
		//Get value of timedelay?
		if(_timeDelay < 0.1){
			// The delay is held at 0.1 s or more so _time = 1/_timeDelay stays at 10 or less.
			_timeDelay =0.1f;
		}
		//Quantity of sapwn zombie in time
		_time = 1/_timeDelay;
		//Take position of gameObject with tag is zombie.

		_ListZombie = GameObject.FindGameObjectsWithTag("zombie");
		index =0;

	}

	void Update () {
		//Complete,add one for timecounter,and and deltatime to time counter.
		_timecounter +=1*Time.deltaTime;
		
		//If isRandom true, if value is true:
		if(isRandom){

			//Set x,y,z is positon value.
			x_cur = _PosRandom.gameObject.transform.position.x + Random.value*X_Width-X_Width*0.5f;
			y_cur = _PosRandom.gameObject.transform.position.y;
			Z_cur =_PosRandom.gameObject.transform.position.z;

			//Back to zombit when position-play run
			foreach(GameObject _zombie in _ListZombie){
				// Zombies flagged by a trigger go back to this object's position and become free
				// to be placed again.
				if(!_zombie.GetComponent<Flag>()._flagPosition){
					_zombie.transform.position = gameObject.transform.position;
					_zombie.GetComponent<Flag>()._flagPosition = true;
					_zombie.GetComponent<Flag>().isActive = false;
				}
			}
			//Active zombie
			if(!_ListZombie[index].GetComponent<Flag>().isActive){

				_ListZombie[index].transform.position = new Vector3(x_cur , y_cur , Z_cur);
				_ListZombie[index].GetComponent<Flag>().isActive = true;
			}

			//Chuyen sang zombie tiep theo
			if(_timecounter >= _timeDelay){
				index++;
				if(index >=_ListZombie.Length){
					index =0;
					
				}
				// _time is subtracted here, and it equals _timeDelay only at the 1 s default.
				_timecounter -= _time;
			}
		}
		//Include in update move zobie
		if(_ControlPlayer.isRun){
			// The spawn point moves forward at player speed, so spawns stay the same distance
			// ahead.
			_PosRandom.gameObject.transform.Translate(Vector3.forward*_ControlPlayer.PlayerSpeed*Time.deltaTime);
		}
	}
}
