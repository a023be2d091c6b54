using UnityEngine;

//Flag for sword check go back right now
public class FlagSword : MonoBehaviour {

	public int count;
	public bool _statusSword;

	void Update () {

		// Once the charges reach zero, the sword object turns itself off, and _isSword.activeSelf
		// then reads false.
		if(count <= 0){
			_statusSword=false;
		}
		if(!_statusSword){
			gameObject.SetActive(false);
		}
	}
}
