/*
 * Stops the player's run and run animation when a zombie-tagged object enters this trigger.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

	public ControlPlayer _char;
	
	void Start () {	
	}
	
	void Update () {	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "zombie") {
			Debug.Log("You lose");
			_char.isRun = false;
			_char.animation.Stop("run");
		}
	}
}
