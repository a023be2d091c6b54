/*
 * Clears _flagPosition on zombie- or effect-tagged objects entering this trigger, so RandomZombie
 * or SwordEffect moves them back.
 */
using UnityEngine;

public class EventDestroy : MonoBehaviour {

	
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject.tag == "zombie"){
			other.GetComponent<Flag>()._flagPosition = false;
		}
		
		if(other.gameObject.tag == "effect"){
			other.GetComponent<Flag>()._flagPosition = false;
		}
	}
}
