using UnityEngine;

public class Finish : MonoBehaviour {

	public ControlPlayer _char;
	
	void Start () {	
	}
	
	void Update () {	
	}

	void OnTriggerEnter(Collider other){
		// This tag is "Zombie" with a capital Z, while other scripts test for "zombie".
		if(other.gameObject.tag == "Zombie") {
			Debug.Log("You lose");
			_char.isRun = false;
			_char.animation.Stop("run");
		}
	}
}
