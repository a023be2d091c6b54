using UnityEngine;

//Flag used to check zombie when random a new pos
public class Flag : MonoBehaviour {

	/// <summary>
	/// Marks whether the object is placed ahead as the current spawn.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// When false, a spawner moves the object back to the pool and sets this to true again.
	/// </summary>
	public bool _flagPosition;
	
	public bool _status;

	void Start () {

		_status =false;
		isActive = false;
		_flagPosition = false;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
