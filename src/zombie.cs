/*
 * Each frame, loops the "shamble" animation and walks the object forward along its own facing at
 * PlayerSpeed units per second through its CharacterController.
 */
using UnityEngine;
using UnityEngine.UI;

public class zombie : MonoBehaviour {

	private CharacterController controller;
	public float PlayerSpeed = 2.0f;
	private Vector3 PlayerMoveDirection = Vector3.zero;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		animation["shamble"].speed = 1.0f;
		animation.CrossFade("shamble");
		PlayerMoveDirection = new Vector3(0, 0, 1);
		// Turns local forward into world space, so the walk follows the object's rotation.
		PlayerMoveDirection = transform.TransformDirection(PlayerMoveDirection);
		PlayerMoveDirection *= PlayerSpeed;
		// Scaling by Time.deltaTime makes speed per second, not per frame: at 2.0 and a
		// 0.02-second frame the step is 0.04 units.
		controller.Move(PlayerMoveDirection * Time.deltaTime);
	}
}
