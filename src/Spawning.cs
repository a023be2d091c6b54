using UnityEngine;

public class Spawning : MonoBehaviour {

//script use for spawn zombie
	public GameObject _zombie;
	public Transform PointRun;
    //timecounter to countt zombie fromt player, distance is 607 far,275 at a post
    //velocity random fo this.
	private float _timeDelay = 1F;

	private float _time;
	private float _timecounter;


	public float x_Width = 607f;
	public float Z_Width = 275f;

	private float x_cur;
	private float y_cur;
	private float Z_cur;
	public float speed = 5f;
	
	void Start () {

		if(_timeDelay < 0.1){
			_timeDelay = 0.1f;
		}
		_time = 1/_timeDelay;
		}
	
	void Update () {
       
		
		// The x spread uses Z_Width, 275, so zombies appear within ±137.5 of PointRun; x_Width is
		// not used.
		x_cur = PointRun.transform.position.x + Random.value*Z_Width-Z_Width*0.5f;
		y_cur = PointRun.transform.position.y;
		Z_cur =PointRun.transform.position.z;

		_timecounter +=1*Time.deltaTime;
		// A new zombie is created each time the counter reaches the delay, and none of them are
		// pooled.
		if(_timecounter >= _timeDelay){
			Instantiate(_zombie,new Vector3(x_cur,y_cur,Z_cur), transform.rotation);
			_timecounter -= _time;
		}
	}
}
